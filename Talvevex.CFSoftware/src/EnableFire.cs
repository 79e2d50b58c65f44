/*
 * Runs the enable-fire sequence on one gun of the tool string over a freshly opened perforating
 * unit port and reports the result by event. Start opens the port and runs the main sequence. That
 * sequence creates a SequenceEnableFire with the configured voltage and current limit, then polls
 * until FireDone stores its result. Exceptions and thread aborts become a failed result. The
 * finally block raises DisableAbort, closes the port, then raises the done event exactly once if a
 * handler is attached.
 */
namespace Talvevex.CFSoftware
{
    using Talvevex.Communication;
    using System;
    using System.Threading;

    public class EnableFire
    {
        public const string Name = "Enable Fire";
        /// <summary>
        /// Records that an abort was already received; only the first ThreadAbortException is
        /// cancelled.
        /// </summary>
        private bool abort;
        /// <summary>
        /// Raised first in Start's finally block, before the port closes and before the result
        /// event.
        /// </summary>
        public event EventHandler<EventArgs> DisableAbort;
        private bool isDone;

        private byte fireArmedStateId;
        private int gunCheckCount;
        private ToolString toolString;
        private AppSettings appSettings;
        private WirelineSettingCollection wlSettings;
        private PSEventArgs fireArgs;
        private PerfUnitComPort port;
        private event EventHandler<PSEventArgs> sequenceDone;


        public EnableFire(int gunCheckCount, AppSettings appSettings, WirelineSettingCollection wlSettings, ToolString toolString, byte armedStateId,
            EventHandler<PSEventArgs> fireDone)
        {
            this.gunCheckCount = gunCheckCount;
            this.appSettings = appSettings;
            this.wlSettings = wlSettings;
            this.toolString = toolString;
            this.fireArmedStateId = armedStateId;
            this.sequenceDone += fireDone;
        }

        public void Start()
        {
            string message = "";
            // Cleared so a result from an earlier run is never reported if this run fails before
            // FireDone.
            fireArgs = null;
            try
            {
                Logger.WriteOperatorSequenceStart(Name);
                port = new PerfUnitComPort(this.appSettings.ComPort);
                this.EnableFireMainSequenceA();
            }
            catch (ThreadAbortException)
            {
                // The first abort is cancelled with ResetAbort so the thread survives and the
                // failure is reported; a later abort, with the flag already set, is left to
                // propagate.
                if (!this.abort)
                {
                    Thread.ResetAbort();
                }
                this.abort = true;
                message = "Abort received.";
            }
            catch (Exception ex)
            {
                message = ex.Message;
            }
            finally
            {
                if (this.DisableAbort != null)
                {
                    this.DisableAbort(this, new EventArgs());
                }

                if (port != null)
                {
                    port.Close();
                    port = null;
                }

                if (sequenceDone != null)
                {
                    if (fireArgs == null)
                    {
                        // A null fireArgs means FireDone never ran, so a failed result is built
                        // with zero values and the captured message, e.g. "Enable Fire failed.
                        // Abort received.".
                        fireArgs = new PSEventArgs(false, "Enable Fire failed. " + message, 0, 0, 0, 0);
                    }
                    sequenceDone(this, fireArgs);
                }
            }
        }

        private void EnableFireMainSequenceA()
        {
            this.isDone = false;
            // gunCheckCount is one-based: a count of 3 selects toolString[2].
            new SequenceEnableFire(toolString[gunCheckCount - 1], port, wlSettings.Voltage, wlSettings.FireCurrentLimit,
                fireArmedStateId, FireDone);

            while (this.isDone == false)
            {
                Thread.Sleep(5);
            }
        }

        private void FireDone(object sender, PSEventArgs e)
        {
            // The callback's args are reported unchanged as the sequence result.
            fireArgs = e;
            this.isDone = true;
        }
    }
}
