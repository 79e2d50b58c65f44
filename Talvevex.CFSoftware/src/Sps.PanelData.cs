/*
 * Decodes one raw panel report into knob positions, fire flags, firmware revision, voltage and
 * current, and lets such snapshots be copied and compared. The byte constructor and Update(byte[])
 * parse a report. The copy constructor and Update(SPSPanelData) copy all nine fields, giving the
 * logger a snapshot it owns, and the equality operators compare those same nine fields.
 * ActualVoltage derives the signed voltage, and ToString renders the fields as one space-separated
 * line.
 */
using System;

using Talvevex.Communication;


namespace Talvevex.CFSoftware
{
    public class SPSPanelData
    {
        int m_majorRevision;
        int m_minorRevision;

        float m_amps;
        float m_voltage;
        bool m_isPositive;
        bool m_isFireEnabled;
        bool m_isDumpFireEnabled;

        ArmKnobState m_armKnobState;
        DrumKnobState m_drumKnobState;


        #region Public Properties

        public int MajorRevision { get { return m_majorRevision; } private set { m_majorRevision = value; } }

        public int MinorRevision { get { return m_minorRevision; } private set { m_minorRevision = value; } }

        public float Amps { get { return m_amps; } private set { m_amps = value; } }

        public float Voltage { get { return m_voltage; } private set { m_voltage = value; } }

        public bool IsPositive { get { return m_isPositive; } private set { m_isPositive = value; } }

        public bool IsFireEnabled { get { return m_isFireEnabled; } set { m_isFireEnabled = value; } }

        public bool IsDumpFireEnabled { get { return m_isDumpFireEnabled; } private set { m_isDumpFireEnabled = value; } }

        public ArmKnobState ArmKnobState { get { return m_armKnobState; } set { m_armKnobState = value; } }

        public DrumKnobState DrumKnobState { get { return m_drumKnobState; } set { m_drumKnobState = value; } }

        public float ActualVoltage
        {
            get
            {
                // Negated when the polarity bit is clear or the arm knob is at ArmCF. A Voltage of
                // 300 with IsPositive false gives -300; with both conditions true it is still
                // -300, not negated twice.
                float actualVoltage = (!IsPositive || ArmKnobState == ArmKnobState.ArmCF) ? -Voltage : Voltage;
                return actualVoltage;
            }
        }

        #endregion

        public SPSPanelData(byte[] data) 
        {
            Update(data);
        }

        public SPSPanelData(SPSPanelData data)
        {
            Update(data);
        }

        #region Public Methods

        /// <summary>
        /// Expects at least 9 bytes, since it reads up to index 8; a shorter array throws at
        /// data[7]. Revision is read first and arm state before fire state, because
        /// GetTransmitFireState depends on both.
        /// </summary>
        public void Update(byte[] data)
        {
            if (data != null)
            {
                MajorRevision = data[7];
                MinorRevision = data[8];

                GetArmState(data[1]);
                GetKnobState(data[2]);
                GetTransmitFireState(data[2]);

                IsPositive = GetBit(data[2], 0); //  Bit index 0.
                IsDumpFireEnabled = GetBit(data[2], 1);

                // Voltage and current are 16-bit big-endian values at offsets 3 and 5. The raw
                // current is scaled by 0.026, so a raw value of 100 gives 2.6.
                Voltage = GetInt16(data, 3, true);
                Amps = GetInt16(data, 5, true) * 0.026f;
            }
        }

        public void Update(SPSPanelData data)
        {
            if (data != null)
            {
                MajorRevision = data.MajorRevision;
                MinorRevision = data.MinorRevision;
                ArmKnobState = data.ArmKnobState;
                DrumKnobState = data.DrumKnobState;
                IsFireEnabled = data.IsFireEnabled;
                IsPositive = data.IsPositive;
                IsDumpFireEnabled = data.IsDumpFireEnabled;
                Voltage = data.Voltage;
                Amps = data.Amps;
            }
        }

        #endregion

        #region Operator Overloads

        public static bool operator == (SPSPanelData a, SPSPanelData b)
        {
            bool isEqual = false;

            // ReferenceEquals covers the case where both are null, and the casts to object keep
            // this operator from calling itself. Float fields are compared exactly.
            if (System.Object.ReferenceEquals(a, b))
            {
                isEqual = true;
            }
            else if (((object)a == null || (object)b == null))
            {
                isEqual = false;
            }
            else
            { 
                isEqual = (a.MajorRevision == b.MajorRevision)
                     && (a.MinorRevision == b.MinorRevision)
                     && (a.ArmKnobState == b.ArmKnobState)
                     && (a.DrumKnobState == b.DrumKnobState)
                     && (a.IsFireEnabled == b.IsFireEnabled)
                     && (a.IsPositive == b.IsPositive)
                     && (a.IsDumpFireEnabled == b.IsDumpFireEnabled)
                     && (a.Voltage == b.Voltage)
                     && (a.Amps == b.Amps);
            }
            return isEqual;
        }

        public static bool operator != (SPSPanelData a, SPSPanelData b)
        {
            return !(a == b);
        }

        #endregion

        #region Static Methods

        static bool GetBit(byte data, int ndx)
        {
            // True when bit ndx is set: GetBit(0x05, 2) is true and GetBit(0x05, 1) is false.
            bool bit = ((data & (1 << ndx)) != 0);
            return bit;
        }

        void GetTransmitFireState(byte data)
        {
            if (this.ArmKnobState == ArmKnobState.Arm || this.ArmKnobState == ArmKnobState.ArmCF)
            {
                // Firmware newer than 1.20 (for example 1.21 or 2.0) reports fire enabled with bit
                // 2 set; 1.20 and older report it with bit 2 clear.
                if (MajorRevision > 1 || (MajorRevision == 1 && MinorRevision > 20))
                {
                    IsFireEnabled = GetBit(data, 2);
                }
                else
                {
                    IsFireEnabled = !GetBit(data, 2);
                }
            }
            else
            {
                // Any other arm position forces fire off, whatever bit 2 says.
                IsFireEnabled = false;
            }
        }

        void GetKnobState(byte data)
        {
            m_drumKnobState = DrumKnobState.Safe;
            // Bit 3 wins over bit 4; with neither bit set the knob is Safe.
            if (Convert.ToBoolean(data & 8))
            {
                m_drumKnobState = DrumKnobState.Drum1;
            }
            else if (Convert.ToBoolean(data & 0x10))
            {
                m_drumKnobState = DrumKnobState.Drum2;
            }
        }

        void GetArmState(byte data)
        {
            m_armKnobState = ArmKnobState.Log;

            // The lowest set bit among bits 0 to 4 picks the enum value by its index. For 0x06 the
            // lowest set bit is bit 1, giving (ArmKnobState)1; if no bit is set, the state stays
            // Log.
            for(int _index =0; _index < 5; _index++)
            {
                if (Convert.ToBoolean(data & (1 << _index)))
                {
                    m_armKnobState = (ArmKnobState)_index; 
                    return;
                }
            }
        }

        public static short GetInt16(byte[] data, int index, bool isDataReversed)
        {
            short value = 0;
            // Returns 0 when data is null or the two bytes at index do not both exist; a negative
            // index throws inside the try and also yields 0.
            if (data != null && (index + 1) < data.Length)
            {
                try
                {
                    byte[] dataBytes = { data[index],
                                       data[index + 1]};

                    if (isDataReversed)
                    {
                        // On a little-endian machine, reversing makes the first byte the high
                        // byte: the bytes 0x01, 0x2C become 300.
                        Array.Reverse(dataBytes, 0, 2);
                    }

                    value = BitConverter.ToInt16(dataBytes, 0);
                }
                catch
                {
                    value = 0;
                }
            }
            return value;
        }

        #endregion

        public override string ToString()
        {
            // Enum values appear as integers and flags as 1 or 0, in the same order as the fields
            // compared for equality.
            string result = TextFormatter.Format("{0}.{1} {2} {3} {4} {5} {6} {7} {8}",
                                                 MajorRevision,
                                                 MinorRevision,
                                                 (int)this.ArmKnobState,
                                                 (int)this.DrumKnobState,
                                                 IsFireEnabled ? "1" : "0",
                                                 IsPositive ? "1" : "0",
                                                 IsDumpFireEnabled ? "1" : "0",
                                                 (Voltage),
                                                 (Amps));
            return result;
        }
    };
}
