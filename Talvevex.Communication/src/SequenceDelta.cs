/*
 * Reads the WL supply's voltage, maximum current and present current, then compares the present
 * current with the caller's previous reading to get a delta. The constructor stores the check
 * options and starts the three-command exchange. Each reply goes to the handler, which logs
 * readings, optionally checks the delta against DeltaCurrentLimit, and either sends the next
 * command or reports a PSEventArgs through the callback. The result's CurrentNow carries the
 * latest current reading.
 */
using System;

namespace Talvevex.Communication
{
    public class SequenceDelta : Sequence
    {
        public const string Name = "Sequence Delta";

        // Members
        private short m_Voltage = 0;
        private short m_CurrentLast = 0;
        private short m_CurrentMax = 0;
        /// <summary>
        /// When false, the delta is still computed and logged with a "(not checked)" note, and any
        /// pending error is written to the operator log and cleared.
        /// </summary>
        private bool m_isDeltaChecked = true;
        private bool m_IsDeltaLogged;

        private static CommandId[] m_CmdSequence = { CommandId.QueryWLVoltage, CommandId.QueryWLCurrentMax, CommandId.QueryWLCurrentNow };

        // Events
        private event EventHandler<PSEventArgs> SequenceDone;

        public SequenceDelta(PerfUnitComPort serialPort, bool isDeltaChecked, int delta, short lastCurrent, EventHandler<PSEventArgs> sequenceDone, bool isDeltaLogged = true)
            : base(null, serialPort, m_CmdSequence)
        {
            m_isDeltaChecked = isDeltaChecked;
            m_IsDeltaLogged = isDeltaLogged;
            DeltaCurrentLimit = delta;
            m_CurrentLast = lastCurrent;

            PacketReceived += new EventHandler<PacketReceivedEventArgs>(SequenceDelta_PacketReceived);
            SequenceDone += sequenceDone;
            StartSequence();
        }

        internal override Command CreateCommand(int index)
        {
            CommandId id = m_CmdSequence[index];
            Command cmd = new CommandProtocolA(id);

            return cmd;
        }

        void SequenceDelta_PacketReceived(object sender, PacketReceivedEventArgs e)
        {
            short deltaCurrent = 0;
            string logText = "";

            if (e.Packet != null)
            {
                CommandProtocolA receivedPacket = (CommandProtocolA)e.Packet;

                switch (e.SequenceIndex)
                {
                    case 0:
                        // QueryWLVoltage
                        m_Voltage = receivedPacket.Data;
                        LogText = LogText + " V: " + m_Voltage;
                        break;

                    case 1:
                        // QueryWLCurrentMax
                        m_CurrentMax = receivedPacket.Data;
                        LogText = LogText + " mA: " + m_CurrentMax;
                        break;

                    case 2:
                        // QueryWLCurrentNow
                        LogText = LogText + " mA: " + receivedPacket.Data;
                        // Absolute change since the previous reading, e.g. last 120 mA and now 150
                        // mA gives 30; now 100 mA gives 20.
                        deltaCurrent = Math.Abs((short)(receivedPacket.Data - m_CurrentLast));
                        // The new reading replaces the stored one and is returned as CurrentNow.
                        m_CurrentLast = receivedPacket.Data;

                        logText = "Delta Current is " + deltaCurrent + " mA. D limit is " + DeltaCurrentLimit + " mA";

                        if (!m_isDeltaChecked)
                            logText += " (not checked)";
                        break;
                }

                Logger.WritePortCommands(LogText);

                if (!SequencePassed && !m_isDeltaChecked)
                {
                    // This section of code has meaning only if one of checkboxes for cable and/ or candle,
                    // on Firing Panel is unchecked.
                    if (!String.IsNullOrEmpty(ErrorMessage))
                        Logger.WriteOperator("Gun Delta", ErrorMessage);

                    ResetError();
                }

                if (m_IsDeltaLogged && !String.IsNullOrEmpty(logText))
                    Logger.WriteOperator("Gun Delta", logText);

                // The limit check runs only on the current-now reply and only when checking is
                // enabled, after the delta line has been logged.
                if (e.SequenceIndex == 2 && m_isDeltaChecked)
                    CheckDeltaCurrent(deltaCurrent);
            }

            // Once SequencePassed is false the remaining commands are skipped; the callback gets
            // the readings collected so far, with DeltaCurrent 0 unless index 2 was handled.
            if (!e.IsLast && SequencePassed)
                SendNextCmd();
            else
                SequenceDone(this, new PSEventArgs(SequencePassed, ErrorMessage, m_CurrentLast, m_CurrentMax, m_Voltage, deltaCurrent));
        }
    }
}
