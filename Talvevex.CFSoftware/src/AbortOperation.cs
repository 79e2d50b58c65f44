/*
 * Runs one abort sequence on a port opened from the configured COM port and reports the outcome
 * through the handler given at construction. Start blocks by polling a flag that sa_done sets.
 * sa_done forwards the sequence's own result. Start's finally block closes the port and raises a
 * failure result only when that callback never ran.
 */
using System;
using Talvevex.Communication;
using System.Threading;

namespace Talvevex.CFSoftware
{
    public class AbortOperation
    {
        private PerfUnitComPort _port;
        private AppSettings _appSettings;
        private WirelineSettingCollection _wireline;
        private EventHandler<AbortDoneEventArgs> _endDone;
        private bool _done;
        private bool _passed;

        public AbortOperation(AppSettings appSettings, WirelineSettingCollection wlSettings,
            EventHandler<AbortDoneEventArgs> abortDone)
        {
            _appSettings = appSettings;
            _wireline = wlSettings;

            _endDone += abortDone;
        }

        public void Start()
        {
            _passed = false;

            string errorMsg = "";

            Logger.WriteOperatorSequenceStart("Sequence Abort");

            try
            {
                _port = new PerfUnitComPort(_appSettings.ComPort);

                runSequenceAbort();
            }
            catch (Exception ex)
            {
                errorMsg = ex.Message;
            }
            finally
            {
                if (_port != null)
                {
                    _port.Close();
                    _port = null;
                }

                // If opening the port or the sequence throws before the callback, _passed stays
                // false and one failure result is raised, carrying the exception message and zero
                // values.
                if (!_passed)
                {
                    if (_endDone != null)
                        _endDone(this, new AbortDoneEventArgs(false, "Sequence Abort failed. " + errorMsg, 0,0,0));
                }
            }
        }

        private void runSequenceAbort()
        {
            _done = false;

            new SequenceAbort(_port, _wireline.CurrentLimit, sa_done);

            while (!_done)
            {
                Thread.Sleep(10);
            }
        }

        private void sa_done(object sender, AbortDoneEventArgs e)
        {
            _passed = true;

            if (_endDone != null)
                _endDone(this, e);
            // Set after forwarding, so the wait loop exits only once the result has been passed
            // on.
            _done = true;
        }
    }
}
