/*
 * Opens the electronic release tool by sending three steps over a freshly opened port. The first
 * two steps run synchronously, and their results replace sendArgs in turn. The voltage step
 * reports back through Cpulse_Done, which copies its pass flag and sets isDone, while Start polls
 * that flag. Start then closes the port and reports sendArgs through SequenceDone.
 */
namespace Talvevex.CFSoftware
{
    using Talvevex.Communication;
    using System;
    using System.Threading;

    /// <summary>
    /// Runs the open sequence for the electronic release tool; it mirrors CloseERT except that the
    /// first command is SET_RELEASETOOL_DISARM.
    /// </summary>
    public class OpenERT
    {
        public const string SequenceName = "Open Talvevex Release Tool - Electronic";
        private byte armedSwitchStateId;
        private ToolNode node;
        private AppSettings appSettings;
        private WirelineSettingCollection wlSettings;
        private SequenceGenericEventArgs sendArgs;
        /// <summary>
        /// Set only by Cpulse_Done and read by the polling loop in Start.
        /// </summary>
        private bool isDone;
        private event EventHandler<SequenceGenericEventArgs> SequenceDone;

        public OpenERT(ToolNode node, byte armedSwitchStateId, AppSettings appSettings, WirelineSettingCollection wlSettings,
            EventHandler<SequenceGenericEventArgs> sequenceDone)
        {
            this.armedSwitchStateId = armedSwitchStateId;
            this.node = node;
            this.appSettings = appSettings;
            this.wlSettings = wlSettings;
            this.SequenceDone += sequenceDone;
        }

        /// <summary>
        /// Blocks the calling thread until all steps finish, so it belongs on a worker thread.
        /// </summary>
        public void Start()
        {
            PerfUnitComPort port = null;
            Logger.WriteOperatorSequenceStart(SequenceName);
            try
            {
                port = new PerfUnitComPort(appSettings.ComPort);
                //Send Setting Command to HRT-E
                new SequenceGeneric(node, port, CommandId.SET_RELEASETOOL_DISARM, armedSwitchStateId, out sendArgs);
                if (sendArgs.SequencePassed)
                {
                    // Runs only if the first command passed; its result replaces sendArgs, so the
                    // reported message is that of the last step run.
                    new SequenceGeneric(port, CommandId.GET_EXTRADREGS, out sendArgs);
                    if (sendArgs.SequencePassed)
                    {
                        new SequenceSetVoltage(port, appSettings.ReleaseToolElectronicVoltage, Cpulse_Done);
                        // Blocks until Cpulse_Done sets isDone; there is no timeout.
                        while (isDone == false)
                        {
                            Thread.Sleep(10);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception becomes a failed result carrying the exception text.
                sendArgs = new SequenceGenericEventArgs(false, ex.Message, null);
            }
            finally
            {
                if (port != null)
                {
                    port.Close();
                }
                // SequenceDone is raised exactly once per Start, from finally, whether the steps
                // passed, failed or threw.
                if (SequenceDone != null)
                {
                    this.SequenceDone(this, sendArgs);
                }
            }
        }

        private void Cpulse_Done(object sender, PSEventArgs e)
        {
            // Copies only the voltage step's pass flag into the result sent by Start.
            sendArgs.SequencePassed = e.SequencePassed;
            isDone = true;
        }
    }
}
