/*
 * Drives a fixed six-command exchange over the serial port. It opens the output, puts K2 into log
 * mode, reads the WL supply's maximum current and voltage, sets the WL current and turns the WL
 * supply off. The constructor attaches the reply handler and callback, then starts the exchange at
 * once, so a caller only supplies the current to set. Each reply arrives through PacketReceived,
 * where the handler stores readings in fields and LogText. It then asks the base class for the
 * next command or, after the last reply, raises the callback with an AbortDoneEventArgs holding
 * the results.
 */
using System;
using System.Linq;

namespace Talvevex.Communication
{
    /// <summary>
    /// Abort event will make sure WL PS is disconnected from the tool.
    /// </summary>
    public class SequenceAbort : Sequence
    {
        public const string Name = "Sequence Abort";

        // Members
        private short m_ShortVoltage = 0;
        private short m_ShortCurrent = 0;
        private short m_ShortCurrentMax = 0;

        /// <summary>
        /// The order here fixes what SequenceIndex means in the reply handler: index 2 is the
        /// max-current query, 3 the voltage query and 4 the current set, so reordering entries
        /// means changing the switch cases too.
        /// </summary>
        private static CommandId[] m_CmdSequence = { CommandId.SetOrToOpen, CommandId.SetK2ToLogMode, CommandId.QueryWLCurrentMax, CommandId.QueryWLVoltage, CommandId.SetWLCurrent, CommandId.TurnWLPSOff };

        // Events
        private event EventHandler<AbortDoneEventArgs> SequenceDone;

        public SequenceAbort(PerfUnitComPort serialPort, short current, EventHandler<AbortDoneEventArgs> sequenceDone)
            : base(null, serialPort, m_CmdSequence)
        {
            // Used both as the value sent with SetWLCurrent and, once its reply arrives, as the
            // current reported back to the caller.
            m_ShortCurrent = current;

            PacketReceived += new EventHandler<PacketReceivedEventArgs>(SequenceAbort_PacketReceived);
            SequenceDone += sequenceDone;
            // Called as the last constructor step, after the handler and callback are attached, so
            // both are in place before the first command goes out.
            StartSequence();
        }

        internal override Command CreateCommand(int index)
        {
            CommandId id = m_CmdSequence[index];
            CommandProtocolA cmd = new CommandProtocolA(id);

            // Only SetWLCurrent carries a payload; every other command in this sequence is sent
            // without data.
            if (id == CommandId.SetWLCurrent)
                cmd.Data = m_ShortCurrent;

            return cmd;
        }

        void SequenceAbort_PacketReceived(object sender, PacketReceivedEventArgs e)
        {
            // A null packet skips parsing and logging but still advances the sequence below.
            if (e.Packet != null)
            {
                CommandProtocolA receivedPacket = (CommandProtocolA)e.Packet;

                switch (e.SequenceIndex)
                {
                    case 0:
                        // SetOrToOpen
                        break;

                    case 1:
                        //SetK2ToLogMode
                        break;

                    case 2:
                        // QueryWLCurrentMax
                        m_ShortCurrentMax = receivedPacket.Data;
                        LogText = LogText + " mA: " + m_ShortCurrentMax;
                        break;

                    case 3:
                        // QueryWLVoltage
                        m_ShortVoltage = receivedPacket.Data;
                        LogText = LogText + " V: " + m_ShortVoltage;
                        break;

                    case 4:
                        // SetWLCurrent
                        LogText = LogText + ":" + receivedPacket.Data + " mA";

                        // The reply carries the current the supply accepted; a mismatch marks the
                        // sequence failed, but the remaining commands are still sent.
                        if (receivedPacket.Data != m_ShortCurrent)
                            SetError("SequenceAbort_PacketReceived", "SetWLCurrent - Sent = " + m_ShortCurrent + " mA, Received = " + receivedPacket.Data + " mA");

                        // Keeps the supply's reported value, so CurrentNow in the result is what
                        // was accepted, e.g. sent 50 and echoed 48 gives an error and CurrentNow
                        // 48.
                        m_ShortCurrent = receivedPacket.Data;
                        break;

                    case 5:
                        //TurnWLPSOff
                        break;
                }

                Logger.WritePortCommands(LogText);
            }

            // SequencePassed is not checked here, so all six commands go out after an error and
            // TurnWLPSOff at index 5 is still sent.
            if (!e.IsLast)
                SendNextCmd();
            else
                SequenceDone(this, new AbortDoneEventArgs(SequencePassed, ErrorMessage, m_ShortCurrent, m_ShortCurrentMax, m_ShortVoltage));
        }
    }

    /// <summary>
    /// Base result for sequence callbacks: a pass flag plus error text, with the detection flags
    /// below derived by searching that text for keywords.
    /// </summary>
    public class SequenceEventArgs : EventArgs
    {
        private bool m_SequencePassed;
        private string m_ErrorMessage;

        // Constructor
        public SequenceEventArgs(bool passed, string error)
        {
            SequencePassed = passed;
            ErrorMessage = error;
        }

        public bool SequencePassed
        {
            get { return m_SequencePassed; }
            set { m_SequencePassed = value; }
        }

        public string ErrorMessage
        {
            get { return m_ErrorMessage; }
            set { m_ErrorMessage = value; }
        }

        /// <summary>
        /// True when the error text signals a timeout or a short; e.g. an error containing
        /// "overcurrent" makes OvercurrentDetected, ShortDetected and this property all true.
        /// </summary>
        public bool EndOfStringDetected
        {
            get { return TimeoutDetected || ShortDetected; }
        }

        public bool TimeoutDetected
        {
            get { return TextFormatter.Contains(ErrorMessage, "timeout"); }
        }


        public bool ShortDetected
        {
            get { return DetoShortedDetected || OvercurrentDetected; }
        }

        public bool OvercurrentDetected
        {
            get { return TextFormatter.Contains(ErrorMessage, "overcurrent"); }
        }

        public bool DetoShortedDetected
        {
            get { return TextFormatter.Contains(ErrorMessage, "detoshorted"); }
        }

        public bool DeltaCurrentExceedsLimit
        {
            get { return TextFormatter.Contains(ErrorMessage, "delta current"); }
        }
    }

    /// <summary>
    /// Adds the three readings the abort sequence collects; they are fixed at construction and only
    /// readable afterwards.
    /// </summary>
    public class AbortDoneEventArgs : SequenceEventArgs
    {
        public AbortDoneEventArgs(bool sequencePassed, string errorMessage, short currentNow, short currentMax, short voltage) :
            base(sequencePassed, errorMessage)
        {
            m_CurrentNow = currentNow;
            m_CurrentMax = currentMax;
            m_Voltage = voltage;
        }

        #region Properties

        private short m_Voltage = 0;
        public short CurrentNow
        {
            get { return m_CurrentNow; }
        }
        private short m_CurrentNow = 0;
        public short CurrentMax
        {
            get { return m_CurrentMax; }
        }
        private short m_CurrentMax = 0;
        public short Voltage
        {
            get { return m_Voltage; }
        }
        #endregion
    }
}
