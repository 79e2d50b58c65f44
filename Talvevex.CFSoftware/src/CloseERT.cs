/*
 * Closes the electronic release tool in three steps through the perforating unit port. It sends a
 * release-tool state command to the tool node, reads the extra registers, then applies the
 * configured release voltage. Each step runs only if the one before passed. Start blocks until the
 * voltage step calls back. It reports the outcome through one event: pass, step failure or
 * exception.
 */
namespace Talvevex.CFSoftware
{
    using Talvevex.Communication;
    using System;
    using System.Threading;

    public class CloseERT
    {
        public const string SequenceName = "Close Talvevex Release Tool - Electronic";
        private byte armedSwitchStateId;
        private ToolNode node;
        private AppSettings appSettings;
        private WirelineSettingCollection wlSettings;
        private SequenceGenericEventArgs sendArgs;
        private bool isDone;
        /// <summary>
        /// Private, so the only subscriber is the handler given to the constructor; it receives the
        /// final sendArgs once Start ends.
        /// </summary>
        private event EventHandler<SequenceGenericEventArgs> SequenceDone;

        public CloseERT(ToolNode node, byte armedSwitchStateId, AppSettings appSettings, WirelineSettingCollection wlSettings,
            EventHandler<SequenceGenericEventArgs> sequenceDone)
        {
            this.node = node;
            this.armedSwitchStateId = armedSwitchStateId;
            this.appSettings = appSettings;
            this.wlSettings = wlSettings;
            this.SequenceDone += sequenceDone;
        }

        public void Start()
        {
            PerfUnitComPort port = null;
            Logger.WriteOperatorSequenceStart(SequenceName);
            try
            {
                port = new PerfUnitComPort(appSettings.ComPort);

                //Send Setting Command to HRT-E
                new SequenceGeneric(node, port, CommandId.SET_RELEASETOOL_STATE, armedSwitchStateId, out sendArgs);
                // A failed step skips the rest, and its own args become the reported result.
                if (sendArgs.SequencePassed)
                {
                    new SequenceGeneric(port, CommandId.GET_EXTRADREGS, out sendArgs);
                    if (sendArgs.SequencePassed)
                    {
                        // Cpulse_Done is the completion callback; it sets isDone, which releases
                        // the wait loop below.
                        new SequenceSetVoltage(port, appSettings.ReleaseToolElectronicVoltage, Cpulse_Done);
                        // Blocks the calling thread until Cpulse_Done sets isDone; if the
                        // voltage sequence never calls back, this loop does not end.
                        while (isDone == false)
                        {
                            Thread.Sleep(10);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception replaces the args with a failed result that carries the exception
                // message and no reply packet.
                sendArgs = new SequenceGenericEventArgs(false, ex.Message, null);
            }
            finally
            {
                // port is still null if the port constructor itself threw, so there is nothing to
                // close.
                if (port != null)
                {
                    port.Close();
                }
                if (SequenceDone != null)
                {
                    // This is in finally, so the result is raised on every path out of the try,
                    // including exceptions.
                    this.SequenceDone(this, sendArgs);
                }
            }
        }

        private void Cpulse_Done(object sender, PSEventArgs e)
        {
            // Only the pass flag is copied, so sendArgs keeps the error message and reply from the
            // register-read step.
            sendArgs.SequencePassed = e.SequencePassed;
            isDone = true;
        }
   }
}
