/*
 * Shuts the WL supply down: it opens the output, turns the supply off, reads the remaining voltage
 * and puts K2 into log mode. The constructor attaches the reply handler and starts the exchange.
 * Each reply is logged and the next command sent until the fourth, after which the callback gets a
 * SequenceEventArgs with only the pass flag and error text.
 */
using System;
using System.Linq;

namespace Talvevex.Communication
{
    /// <summary>
    /// End event will make sure WL PS is disconnected from the tool.
    /// </summary>
    public class SequenceEnd : Sequence
    {
        public const string Name = "Sequence End";

        // Members
        private short m_Voltage = 0;
        /// <summary>
        /// The handler relies on this order: the voltage reading at index 2 comes after
        /// TurnWLPSOff.
        /// </summary>
        private static CommandId[] m_CmdSequence = { CommandId.SetOrToOpen, CommandId.TurnWLPSOff, CommandId.QueryWLVoltage, CommandId.SetK2ToLogMode };
        private event EventHandler<SequenceEventArgs> SequenceDone;

        public SequenceEnd(PerfUnitComPort serialPort, EventHandler<SequenceEventArgs> sequenceDone)
            : base(null, serialPort, m_CmdSequence)
        {
            PacketReceived += new EventHandler<PacketReceivedEventArgs>(SequenceEnd_PacketReceived);
            SequenceDone += sequenceDone;
            StartSequence();
        }

        internal override Command CreateCommand(int index)
        {
            CommandId id = m_CmdSequence[index];
            CommandProtocolA cmd = new CommandProtocolA(id);

            return cmd;
        }

        void SequenceEnd_PacketReceived(object sender, PacketReceivedEventArgs e)
        {
            string op = "";

            if (e.Packet != null)
            {
                CommandProtocolA receivedPacket = (CommandProtocolA)e.Packet;

                switch (e.SequenceIndex)
                {
                    case 0:
                        // SetOrToOpen
                        break;

                    case 1:
                        // TurnWLPSOff
                        break;

                    case 2:
                        // QueryWLVoltage
                        m_Voltage = receivedPacket.Data;
                        LogText = LogText + " V:" + m_Voltage;
                        break;

                    case 3:
                        //SetK2ToLogMode
                        break;
                }

                Logger.WritePortCommands(LogText);

                if (!String.IsNullOrEmpty(op))
                    Logger.WriteOperator(Name, op);
            }

            // Errors do not stop this sequence, so K2 is set to log mode even after a failed step.
            if (!e.IsLast)
                SendNextCmd();
            else
                SequenceDone(this, new SequenceEventArgs(SequencePassed, ErrorMessage));
        }
    }
}
