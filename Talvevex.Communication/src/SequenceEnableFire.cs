/*
 * Prepares and fires a gun. It sets the WL current limit and voltage, reads both back, sends the
 * protocol B fire command for the target gun, opens the output and reads current and voltage
 * again. The constructor rejects non-gun targets, picks the 12- or 30-second fire command for this
 * instance, stores the settings and starts the exchange. CreateCommand builds each outgoing packet
 * from the per-instance command list. The reply handler checks echoes and the responding unit id,
 * stops at the first error, and reports a PSEventArgs through the callback.
 */
using System;

namespace Talvevex.Communication
{
    public class SequenceEnableFire : Sequence
    {
        // Members
        private short m_Voltage = 0;
        private short m_FireCurrentLimit = 0;
        private byte m_ToolStateId = 0;

        /// <summary>
        /// This array is static and shared by all instances; each instance copies it, and the
        /// constructor overwrites index 4 of its copy with the fire command for the target gun.
        /// </summary>
        private static CommandId[] m_CmdSequence = { CommandId.SetWLCurrent, CommandId.SetWLVoltage, CommandId.QueryWLCurrentNow, CommandId.QueryWLVoltage, CommandId.ProtBFire12Sec, CommandId.SetOrToOpen, CommandId.QueryWLCurrentNow, CommandId.QueryWLVoltage };
        /// <summary>
        /// Field initialisers run before the constructor body, so this copy exists when the body
        /// replaces index 4.
        /// </summary>
        private CommandId[] m_Commands = (CommandId[])m_CmdSequence.Clone();

        /// <summary>
        /// Exposed through Name and used as the heading of operator log lines, so it must match the
        /// fire command chosen for this instance.
        /// </summary>
        private string m_SequenceFireName = "Sequence Gun FIRE 12 sec";
        public string Name
        {
            get { return m_SequenceFireName; }
        }

        // Events
        private event EventHandler<PSEventArgs> SequenceDone;

        public SequenceEnableFire(ToolNode targetTool, PerfUnitComPort serialPort, short voltage, short fireCurrentLimit, byte stateId, EventHandler<PSEventArgs> sequenceDone)
            : base(targetTool, serialPort, m_CmdSequence)
        {
            // Only a GunNode can be fired; any other tool is rejected before the command or name
            // is chosen.
            GunNode gunNode = targetTool as GunNode;
            if (gunNode == null)
                throw new InvalidOperationException("The target tool cannot be fired.");

            // The chosen command and name belong to this instance only.
            if (gunNode.IsDetoWin30Sec) // ProtBFire30Sec
            {
                // A 30-second gun gets ProtBFire30Sec and the matching name, so its success line
                // is logged under "Sequence Gun FIRE 30 sec".
                m_Commands[4] = CommandId.ProtBFire30Sec;
                m_SequenceFireName = "Sequence Gun FIRE 30 sec";
            }
            else  // ProtBFire12Sec
            {
                m_Commands[4] = CommandId.ProtBFire12Sec;
                m_SequenceFireName = "Sequence Gun FIRE 12 sec";
            }

            m_Voltage = voltage;
            m_FireCurrentLimit = fireCurrentLimit;
            m_ToolStateId = stateId;

            PacketReceived += new EventHandler<PacketReceivedEventArgs>(SequenceFire_PacketReceived);
            SequenceDone += sequenceDone;
            StartSequence();
        }

        internal override Command CreateCommand(int index)
        {
            Command cmd = null;
            // Reads from the instance copy, so index 4 yields the fire command chosen in the
            // constructor.
            CommandId id = m_Commands[index];

            // Resolve Packet type
            if (Command.CheckIfProtocolB(id))
            {
                // Protocol B packets carry the tool state id given to the constructor.
                cmd = new CommandProtocolB(id);
                ((CommandProtocolB)cmd).StateId = m_ToolStateId;
            }
            else
                cmd = new CommandProtocolA(id);

            switch (id)
            {
                // The limit is sent here at index 0, before replies at indexes 2 and 6 overwrite
                // the field with measured current.
                case CommandId.SetWLCurrent:
                    ((CommandProtocolA)cmd).Data = m_FireCurrentLimit;
                    break;

                case CommandId.SetWLVoltage:
                    ((CommandProtocolA)cmd).Data = m_Voltage;
                    break;
            }

            return cmd;
        }

        void SequenceFire_PacketReceived(object sender, PacketReceivedEventArgs e)
        {
            string logText = "";

            if (e.Packet != null)
            {
                CommandProtocolA receivedPacket = null;
                CommandProtocolB protBPacket = null;
                string toolUnitId;

                // Only one of the two locals is set; case 4 reads the protocol B packet and every
                // other case reads the protocol A one.
                if (e.Packet.IsProtocolB)
                    protBPacket = (CommandProtocolB)e.Packet;
                else
                    receivedPacket = (CommandProtocolA)e.Packet;

                switch (e.SequenceIndex)
                {
                    case 0:
                        // SetWLCurrent
                        LogText = LogText + ":" + receivedPacket.Data + " mA";

                        // The supply echoes the accepted limit; a mismatch fails the sequence,
                        // which stops it before the fire command is sent.
                        if (receivedPacket.Data != m_FireCurrentLimit)
                            SetError("SequenceGunFire_PacketReceived", "SetWLCurrent - Sent = " + m_FireCurrentLimit + " mA, Received = " + receivedPacket.Data + " mA");
                        break;

                    case 1:
                        // SetWLVoltage
                        LogText = LogText + " V: " + receivedPacket.Data;
                        break;

                    case 2:
                        // QueryWLCurrentNow
                        m_FireCurrentLimit = receivedPacket.Data;
                        LogText = LogText + " mA: " + m_FireCurrentLimit;
                        break;

                    case 3:
                        // QueryWLVoltage
                        m_Voltage = receivedPacket.Data;
                        LogText = LogText + " V: " + m_Voltage;
                        break;

                    case 4:
                        //ProtBFire12Sec && ProtBFire30Sec
                        toolUnitId = TextFormatter.UnitIdToString(protBPacket.ToolUnitId);
                        // The fire reply must come from the target gun; the unit id is turned into
                        // text to compare with TargetTool.Id.
                        if (TargetTool.Id == toolUnitId)
                            logText = "Switch: " + TargetTool.ToString() + " - Fireable";
                        else
                            SetError("SequenceGunFire_PacketReceived", "Fire received an invalid Unit Id. Expected = " + TargetTool.Id + ", Received = " + toolUnitId);

                        break;
                    case 5:
                        //SetOrToOpen
                        break;

                    case 6:
                        //QueryWLCurrent
                        m_FireCurrentLimit = receivedPacket.Data;
                        LogText = LogText + " mA: " + m_FireCurrentLimit;
                        break;

                    case 7:
                        //QueryWLVoltage
                        m_Voltage = receivedPacket.Data;
                        LogText = LogText + " V: " + m_Voltage;
                        break;
                }

                Logger.WritePortCommands(LogText);

                // logText is only set on a matching fire reply, so the operator sees a success
                // line only for index 4 while the sequence is still passing.
                if (SequencePassed && !String.IsNullOrEmpty(logText))
                    // Log Fire Success message to user
                    Logger.WriteOperator(m_SequenceFireName, logText);
            }

            // An error ends the exchange early. The result gives the last measured current as
            // CurrentNow, or the supplied limit if no read-back was reached, and 0 for CurrentMax
            // and DeltaCurrent.
            if (!e.IsLast && SequencePassed)
                SendNextCmd();
            else
                SequenceDone(this, new PSEventArgs(SequencePassed, ErrorMessage, m_FireCurrentLimit, 0, m_Voltage, 0));
        }
    }
}
