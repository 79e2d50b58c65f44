/*
 * Checks one switch and then sends it into hibernation, as a fixed five-command sequence that the
 * base Sequence drives. The constructor attaches the handlers and starts the sequence. The base
 * calls CreateCommand for each index and raises PacketReceived for each reply. The handler parses
 * each reply by its index into the fields, logs it, and then either sends the next command or
 * raises SequenceDone once with the values it collected. The state id from reply 0 is stamped into
 * the later Protocol B command, so the order of the array must be kept.
 */
using System;

namespace Talvevex.Communication
{
    /// <summary>
    /// Checks that the tool at the target position answers with the expected unit id, reads the WL
    /// voltage and currents, then hibernates the switch so that the next tool down answers. Used on
    /// every switch above the one to be armed.
    /// </summary>
    public class SequenceVerifyHibernate : Sequence
    {
        public const String Name = "Sequence Verify Hibernate";

        /// <summary>
        /// The status reply at index 0 gives the state id that the hibernate command at index 4
        /// sends.
        /// </summary>
        private static CommandId[] sequenceCommandId = new CommandId[]
        {
            CommandId.ProtBShortMsgStatus30ma,          // 0
            CommandId.QueryWLVoltage,                   // 1
            CommandId.QueryWLCurrentMax,                // 2
            CommandId.QueryWLCurrentNow,                // 3
            CommandId.ProtBWLOnHibernate,               // 4
        };

        private event EventHandler<SwitchAndPSEventArgs> SequenceDone;

        /// <summary>
        /// Stays zero until reply 0 arrives, so the first command is built with state id 0.
        /// </summary>
        private Byte stateId_ = 0;
        private Byte unitId_ = 0;
        private Int16 voltage_ = 0;
        private Int16 currentMax_ = 0;
        private Int16 currentNow_ = 0;

        public SequenceVerifyHibernate(ToolNode targetTool, PerfUnitComPort serialPort,
            EventHandler<SwitchAndPSEventArgs> sequenceDone)
            : base(targetTool, serialPort, sequenceCommandId)
        {
            this.PacketReceived += new EventHandler<PacketReceivedEventArgs>(SequenceVerifyHibernate_PacketReceived);
            this.SequenceDone += sequenceDone;
            // Called after both handlers are attached, so the first reply has a listener.
            StartSequence();
        }

        internal override Command CreateCommand(Int32 sequenceIndex)
        {
            CommandId commandId = sequenceCommandId[sequenceIndex];
            Command cmd = null;

            // Indexes 0 and 4 (0x80 and 0x81) are built as Protocol B; indexes 1 to 3 are built as
            // Protocol A.
            if (Command.CheckIfProtocolB(commandId))
            {
                cmd = new CommandProtocolB(commandId);
                ((CommandProtocolB)cmd).StateId = stateId_;
            }
            else
                cmd = new CommandProtocolA(commandId);

            return cmd;
        }

        private void SequenceVerifyHibernate_PacketReceived(object sender, PacketReceivedEventArgs e)
        {
            String operatorLog = "";

            if (e.Packet != null)
            {
                CommandProtocolA packetA = null;
                CommandProtocolB packetB = null;
                // The cases below use packetB for index 0 and packetA for indexes 1 to 3, so each
                // reply must come back in the protocol of the command sent.
                if (e.Packet.IsProtocolB) packetB = (CommandProtocolB)e.Packet;
                else packetA = (CommandProtocolA)e.Packet;

                switch (e.SequenceIndex)
                {
                    case 0:
                        stateId_ = packetB.StateId;
                        unitId_ = packetB.ToolUnitId;
                        string unitIdString = TextFormatter.UnitIdToString(unitId_);

                        // Compared as strings; on a mismatch SetError is called, and the check at
                        // the end goes on only while SequencePassed is true.
                        if (unitIdString == TargetTool.Id)
                            operatorLog = "Switch: " + TargetTool.ToString() + " - Found";
                        else
                            SetError("SequenceVerifyHibernate_PacketReceived",
                                "Sequence Verify received an invalid Unit Id. Expected = " + TargetTool.Id +
                                ", Received = " + unitIdString);
                        break;

                    case 1:
                        voltage_ = packetA.Data;
                        // LogText grows with each reading; for example, a reply with Data 120 adds
                        // " V: 120".
                        LogText = LogText + " V: " + voltage_;
                        break;

                    case 2:
                        currentMax_ = packetA.Data;
                        LogText = LogText + " mA: " + currentMax_;
                        break;

                    case 3:
                        currentNow_ = packetA.Data;
                        LogText = LogText + " mA: " + currentNow_;
                        break;

                    case 4:
                        operatorLog = "Switch: " + TargetTool.ToString() + " - Hibernated";
                        break;
                }

                // The port log is written for every reply, including indexes 0 and 4, which leave
                // LogText unchanged here.
                Logger.WritePortCommands(LogText);

                if (!String.IsNullOrEmpty(operatorLog))
                    Logger.WriteOperator(Name, operatorLog);
            }

            // A null packet skips parsing but still arrives here; the sequence goes on only when
            // this is not the last reply and everything has passed so far.
            if (!e.IsLast && SequencePassed)
                SendNextCmd();
            else
                SequenceDone(this, new SwitchAndPSEventArgs(SequencePassed, ErrorMessage,
                    unitId_, currentNow_, currentMax_, voltage_, 0));
        }
    }
}
