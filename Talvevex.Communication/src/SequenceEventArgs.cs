/*
 * Defines the result objects passed to sequence callbacks, each adding readings to the pass flag
 * and error text of SequenceEventArgs. Values are set once in the constructors and exposed for
 * reading only. PSEventArgs is the common base for power-supply results, SwitchAndPSEventArgs adds
 * a unit id and AllSwitchesEventArgs further adds safety-sub readings.
 */
namespace Talvevex.Communication
{
    public class PSEventArgs : SequenceEventArgs
    {
        // Constructor
        public PSEventArgs(bool passed, string error, short currentNow, short currentMax, short voltage, short deltaCurrent)
            : base(passed, error)
        {
            CurrentNow = currentNow;
            CurrentMax = currentMax;
            Voltage = voltage;
            DeltaCurrent = deltaCurrent;
        }

        // Properties
        private short m_CurrentNow;
        /// <summary>
        /// Latest current reading; results from SequenceEnableFire hold the configured limit here
        /// if no read-back was reached.
        /// </summary>
        public short CurrentNow
        {
            get { return m_CurrentNow; }
            private set { m_CurrentNow = value; }
        }

        private short m_Voltage;
        public short Voltage
        {
            get { return m_Voltage; }
            private set { m_Voltage = value; }
        }

        private short m_CurrentMax;
        public short CurrentMax
        {
            get { return m_CurrentMax; }
            private set { m_CurrentMax = value; }
        }

        private short m_DeltaCurrent;
        /// <summary>
        /// Change in current between two readings, passed as 0 by sequences that do not compute
        /// one.
        /// </summary>
        public short DeltaCurrent
        {
            get { return m_DeltaCurrent; }
            private set { m_DeltaCurrent = value; }
        }
    }

    /// <summary>
    /// Custom event Arguments for gun fire event
    /// </summary>
    public class SwitchAndPSEventArgs : PSEventArgs
    {
        public SwitchAndPSEventArgs(bool passed, string error, byte unitId, short currentNow, short currentMax, short voltage, short deltaCurrent)
            : base(passed, error, currentNow, currentMax, voltage, deltaCurrent)
        {
            m_UnitId = unitId;
        }

        private byte m_UnitId;
        public byte UnitId
        {
            get { return m_UnitId; }
        }
    }

    public class SequenceGenericEventArgs : SequenceEventArgs
    {
        /// <summary>
        /// Raw reply packet, for callers that interpret it themselves.
        /// </summary>
        Command m_ReplyPacket;
        public SequenceGenericEventArgs(bool passed, string error, Command reply)
            : base(passed, error)
        {
            m_ReplyPacket = reply;
        }

        public Command ReplyPacket
        {
            get { return m_ReplyPacket; }
        }
    }

    public class SafetySubEventArgs : SequenceEventArgs
    {
        public SafetySubEventArgs(bool passed, string error, double safetySubVoltage, double safetySubTemperature)
            : base(passed, error)
        {
            SafetySubVoltage = safetySubVoltage;
            SafetySubTemperature = safetySubTemperature;
        }

        // Properties
        public double SafetySubVoltage { get; private set; }
        public double SafetySubTemperature { get; private set; }
    }

    public class AllSwitchesEventArgs : SwitchAndPSEventArgs
    {
        /// <summary>
        /// The ERT state is cast to short and passed in the DeltaCurrent slot, so DeltaCurrent on
        /// this type holds that state's numeric value.
        /// </summary>
        public AllSwitchesEventArgs(bool passed, string error, byte unitId, short currentNow, short currentMax, short voltage, ERTState ertState,
            double safetySubVoltage, double safetySubTemperature)
            : base(passed, error, unitId, currentNow, currentMax, voltage, (short)ertState)
        {
            // Safety-sub readings are declared again here because this type derives from
            // SwitchAndPSEventArgs, not from SafetySubEventArgs.
            SafetySubVoltage = safetySubVoltage;
            SafetySubTemperature = safetySubTemperature;
        }

        // Properties
        public double SafetySubVoltage { get; private set; }
        public double SafetySubTemperature { get; private set; }
    }
}
