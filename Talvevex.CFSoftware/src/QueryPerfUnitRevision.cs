/*
 * Asks the ControlFire board on a named serial port for its firmware revision with one GET_REV
 * exchange. It reports whether the board answered with a usable revision. The revision text is
 * returned through the out parameter, and any failure text through Error. A failure, including an
 * empty port name, writes an operator log line naming the port.
 */
namespace Talvevex.CFSoftware
{
    using Talvevex.Communication;
    using System;

    public class QueryPerfUnitRevision
    {
        public const string Name = "Query ControlFire Board Firmware";
        string error = "";
        public QueryPerfUnitRevision()
        {
        }

        public string Error
        {
            get { return this.error; }
            private set { this.error = value; }
        }

        public bool Start(string portName, out string revision)
        {
            bool connected = false;
            // Defaults are reset on each call, so a stale revision or error never leaks into a new
            // query.
            revision = "0.0";
            Error = "";

            PerfUnitComPort port = null;

            if (!string.IsNullOrEmpty(portName))
            {
                try
                {
                    port = new PerfUnitComPort(portName);
                    // Automatic retries are turned off and ReadRetries is set to 100 for this
                    // query.
                    port.IsRetryEnabled = false;
                    port.ReadRetries = 100;
                    SequenceGenericEventArgs performArgs;
                    new SequenceGeneric(port, CommandId.GET_REV, out performArgs);
                    if (!performArgs.SequencePassed)
                    {
                        Error = performArgs.ErrorMessage;
                    }
                    // A reply is parsed even when the sequence failed, so revision can be filled
                    // while the result is still false.
                    if (performArgs.ReplyPacket != null)
                    {
                        CommandProtocolA reply = (CommandProtocolA)performArgs.ReplyPacket;
                        revision = TextFormatter.RevisionToString(reply.Revision);
                        // A revision beginning with '0' counts as not connected: "0.0" or "0.4"
                        // give false, "2.1" gives true if the sequence passed.
                        connected = performArgs.SequencePassed && revision[0] != '0';
                    }
                }
                catch (Exception ex)
                {
                    Error = ex.Message;
                    connected = false;
                }
                finally
                {
                    if (port != null)
                    {
                        // ForcedClose is used in every case, including after an exception.
                        port.ForcedClose();
                        port = null;
                    }
                }
            }

            if (!connected)
            {
                // An empty port name skips the query entirely and is logged as "<NoPortSelected>".
                string tempPortName = string.IsNullOrEmpty(portName) ? "<NoPortSelected>" : portName;
                Logger.WriteOperator(Name, TextFormatter.Format("ControlFire Board not responding on port {0}. {1}", tempPortName, Error));
            }
            return connected;
        }
    }
}
