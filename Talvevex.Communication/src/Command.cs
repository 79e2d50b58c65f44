using System;
using System.Collections.Generic;

namespace Talvevex.Communication
{
    /// <summary>
    /// This is a base class for the derived Command classes.
    /// </summary>
    public class Command
    {
        public const int PacketSize = 7;

        // The packet in raw format
        byte[] rawPacket;

        // Construct the command using the command id
        public Command(CommandId command)
        {
            // Byte 0 holds the command id, bytes 1 to 5 the status and data fields, and byte 6 the
            // checksum.
            this.rawPacket = new byte[PacketSize];
            this.rawPacket[0] = (byte)command;
            this.rawPacket[1] = 0;
            this.rawPacket[2] = 0;
            this.rawPacket[3] = 0;
            this.rawPacket[4] = 0;
            this.rawPacket[5] = 0;
            // The checksum must be recomputed after every change to bytes 0 to 5, or IsCrcValid
            // fails on the receiving side.
            this.ComputeCrc();
        }

        /// <summary>
        /// Constructs the command from an existing raw packet.
        /// </summary>
        /// <param name="packet">In raw format, expected to be 7 bytes.</param>
        /// <exception cref="ArgumentException" />
        public Command(byte[] packet)
        {
            // Size is checked before the checksum because MakeCrc throws on any length other than
            // seven.
            if (packet == null || packet.Length != PacketSize)
                throw new ArgumentException("Invalid packet size", "packet");

            // The caller's array is kept, not copied, so later changes through the setters also
            // modify the caller's buffer.
            this.rawPacket = packet;

            // A packet passed in here is treated as a reply from the unit, which is why the
            // message names that direction.
            if (!CommandCrc.IsCrcValid(rawPacket))
                throw new ArgumentException(">>> CRC ERROR (Perf Unit to Host) <<<", "packet");
        }

        /// <summary>
        /// Checks the packet for errors.
        /// </summary>
        /// <returns>A description of the errors found.  String length zero if no error.</returns>
        public virtual string CheckPacket()
        {
            // The first message is assigned rather than appended, so it always starts the string;
            // an empty string means no error was found.
            string retVal = "";
            if (this.HostToPerfUnitCrcError == true)
                retVal = ">>> CRC ERROR (Host to Perf Unit) <<< ";
            if (this.InvalidCommandHostToPerfUnit == true)
                retVal += "InvalidCommandHostToPerfUnit. ";
            if (this.ShootingPSOvervoltageDetected == true)
                retVal += "ShootingPSOvervoltageDetected. ";
            if (this.OvercurrentDetected == true)
                retVal += "OvercurrentDetected (Short). ";
            return retVal;
        }

        /// <summary>
        /// Get packet description by dictionary.
        /// </summary>
        public static string GetDescription(CommandId command)
        {
            // Ids missing from the dictionary, including ones a setter or raw packet produced,
            // give "UNKNOWN" rather than throwing.
            string description;
            if (!CMD2DESCRIPTION.TryGetValue(command, out description))
                description = "UNKNOWN";
            return description;
        }

        #region // Dictionary
        /// <summary>
        /// Ids below 0x80 are Protocol A and ids from 0x80 up are Protocol B, matching
        /// CheckIfProtocolB.
        /// </summary>
        private static readonly Dictionary<CommandId, string> CMD2DESCRIPTION = new Dictionary<CommandId, string>()
        {
            #region // ProtoA
            { CommandId.SetWLCurrent, "Set W/L Current" },                  // 0x50  -  80
            { CommandId.QueryWL, "Query W/L" },                             // 0x51  -  81
            { CommandId.QueryWLCurrentMax, "Query W/L Current max" },       // 0x52  -  82
            { CommandId.QueryWLCurrentLimit, "Query W/L Current Limit" },   // 0x53  -  83
            { CommandId.SetWL, "Set W/L" },                                 // 0x54  -  84
            { CommandId.TurnWLPSOff, "Turn W/L PS OFF" },                   // 0x55  -  85
            { CommandId.TurnWLPSOn, "W/L PS on" },                          // 0x56  -  86
            { CommandId.QueryWLCurrent, "Query W/L" },                      // 0x57  -  87
            { CommandId.SetBiasAuto, "Set Bias Automatically" },            // 0x58  -  88
            { CommandId.SetBiasManual, "Set Bias Manually" },               // 0x59  -  89
            { CommandId.GetBiasValue, "Get Bias Value" },                   // 0x5A  -  90
            { CommandId.QueryPerfUnitRevision, "Query Perf Unit Revision #" }, // 0x5B  -  91
            { CommandId.QueryPerfUnitStatus, "Get Perf Unit Status" },      // 0x5C  -  92
            { CommandId.SetORToClose, "Set OR Relay to CLOSE (communicate)" }, // 0x5E  -  94
            { CommandId.SetOrToOpen, "Set OR Relay to OPEN (shooting PS)" }, // 0x5F  -  95
            { CommandId.SetK1ToLogMode, "Set K1 Log Mode" },                // 0x60  -  96
            { CommandId.SetK1ToPerfMode, "Set K1 Perf Mode" },              // 0x61  -  97
            { CommandId.QueryShootingPSVoltage, "Query S/PS" },             // 0x62  -  98
            { CommandId.StartShootingPSVoltAcq, "Start Shooting PS VI Capture" }, // 0x63  -  99
            { CommandId.StopShootingPSVoltAcq, "Stop Shooting PS VI Capture" }, // 0x64  -  100
            { CommandId.ResetValuesToPowerUp, "Reset Values to PowerUp" },  // 0x65  -  101
            { CommandId.SetK2ToLogMode, "Set K2 Log Mode" },                // 0x66  -  102
            { CommandId.SetK2ToPerfMode, "Set K2 Perf Mode" },              // 0x67  -  103
            #endregion
            #region // ProtB
            { CommandId.ProtBQuerySwitchId, "Query Switch Status" },                // 0x80  -  128
            { CommandId.ProtBWLOnHibernate, "W/L ON Hibernate" },                    // 0x81  -  129
            { CommandId.ProtBArm, "Switch ARM" },                                    // 0x82  -  130
            { CommandId.ProtBLongMsgStatus, "Long Message (Status)" },               // 0x84  -  132
            { CommandId.ProtBFire12Sec, "Switch FIRE (12sec)" },                     // 0x88  -  136
            { CommandId.ProtBFire30Sec, "Switch FIRE (30sec)" },                     // 0x89  -  137
            { CommandId.ProtBQueryRevision, "Request Switch Rev #" },                // 0x8A  -  138
            { CommandId.ProtBSafetySubRequestTemperature, "Request Temperature" },   // 0x8B  -  139
            { CommandId.ProtBSafetySubRequestVoltage, "Request Tool Voltage" },      // 0x8D  -  141
            { CommandId.ProtBMotorizedReleaseToolStatus, "Open Talvevex Release Tool - Electronic" },           // 0x92  -  146
            { CommandId.ProtBSafetySubWLFet1On, "Close Talvevex Release Tool - Electronic" },                // 0x93  -  147
            { CommandId.ProtBSafetySubWLFet1Off, "Query Talvevex Release Tool - Electronic" },               // 0x94  -  148
            #endregion
        }
        ;
        #endregion

        /// <summary>
        /// Copies the raw packet and returns it.
        /// </summary>
        public byte[] GetRawPacketCopy()
        {
            // A clone, so callers can send or change the bytes without altering this packet or its
            // checksum.
            byte[] dest = (byte[])rawPacket.Clone();
            return dest;
        }

        public void ComputeCrc()
        {
            CommandCrc.MakeCrc(this.rawPacket);
        }


        /// <summary>
        /// Gets the command Id.
        /// </summary>
        public CommandId Id
        {
            get { return (CommandId)rawPacket[0]; }
            set
            {
                // The setter does not change the object's type, so setting an id from the other
                // protocol leaves a CommandProtocolA holding a Protocol B id, or the reverse.
                this.rawPacket[0] = (byte)value;
                this.ComputeCrc();
            }
        }

        /// <summary>
        /// Check if Protocol B command.
        /// </summary>
        /// <remarks>
        /// Protocol B command ids are above 127.
        /// </remarks>
        public static bool CheckIfProtocolB(CommandId command)
        {
            // The cast keeps only the low byte; for example 0x82 gives 130 and is Protocol B,
            // while 0x5C gives 92 and is Protocol A.
            return (byte)command > 127;
        }

        /// <summary>
        /// Checks whether this command is from Protocol B or not.
        /// </summary>
        public bool IsProtocolB
        {
            get { return (CheckIfProtocolB(Id) == true); }
        }

        /// <summary>
        /// Gets the raw packet.
        /// </summary>
        protected byte[] RawPacket
        {
            get { return rawPacket; }
        }


        /// <summary>
        /// Gets the CRC that resides in the rawPacket.
        /// </summary>
        public byte Crc
        {
            // The checksum is always the last of the seven bytes.
            get { return rawPacket[PacketSize - 1]; }
        }

        /// <summary>
        /// Whether an error has been detected at the Perf Unit.
        /// </summary>
        public bool HostToPerfUnitCrcError
        {
            get
            {
                var result = false;
                if ((rawPacket[1] & 0x80) > 0)
                    result = true;
                return result;
            }
            set
            {
                // Every flag setter clears its bit and then ORs the new value in, so false clears
                // a flag that was set.
                var b = (byte)(Convert.ToByte(value) << 7);
                this.rawPacket[1] = (byte)((this.rawPacket[1] & ~0x80) | b);
                this.ComputeCrc();
            }
        }

        /// <summary>
        /// Whether invalid command from host.
        /// </summary>
        public bool InvalidCommandHostToPerfUnit
        {
            get
            {
                bool retVal = false;
                if ((rawPacket[1] & 0x40) > 0)
                    retVal = true;
                return retVal;
            }
            set
            {
                var b = (byte)(Convert.ToByte(value) << 6);
                this.rawPacket[1] = (byte)((this.rawPacket[1] & ~0x40) | b);
                this.ComputeCrc();
            }
        }

        /// <summary>
        /// Whether an overcurrent was detected.
        /// </summary>
        public bool OvercurrentDetected
        {
            get
            {
                bool retVal = false;
                if ((rawPacket[1] & 0x20) > 0)
                    retVal = true;
                return retVal;
            }
            set
            {
                var b = (byte)(Convert.ToByte(value) << 5);
                this.rawPacket[1] = (byte)((this.rawPacket[1] & ~0x20) | b);
                this.ComputeCrc();
            }
        }

        /// <summary>
        /// Whether an error has been detected at the Switch Tool.
        /// </summary>
        public bool ToolTimeoutNoResponse
        {
            get
            {
                bool retVal = false;
                if ((rawPacket[1] & 0x10) > 0)
                    retVal = true;
                return retVal;
            }
            set
            {
                var b = (byte)(Convert.ToByte(value) << 4);
                this.rawPacket[1] = (byte)((this.rawPacket[1] & ~0x10) | b);
                this.ComputeCrc();
            }
        }

        /// <summary>
        /// Whether an error has been detected at the Switch Tool.
        /// </summary>
        public bool ToolToPerfUnitCrcError
        {
            get
            {
                bool retVal = false;
                if ((rawPacket[1] & 0x08) > 0)
                    retVal = true;
                return retVal;
            }
            set
            {
                var b = (byte)(Convert.ToByte(value) << 3);
                this.rawPacket[1] = (byte)((this.rawPacket[1] & ~0x08) | b);
                this.ComputeCrc();
            }
        }

        /// <summary>
        /// Whether the diode OR relay is closed.
        /// </summary>
        public bool DiodeORRelayClosed
        {
            get
            {
                bool retVal = false;
                if ((this.rawPacket[1] & 0x04) > 0)
                    retVal = true;
                return retVal;
            }
            set
            {
                var b = (byte)(Convert.ToByte(value) << 2);
                this.rawPacket[1] = (byte)((this.rawPacket[1] & ~0x04) | b);
                this.ComputeCrc();
            }
        }

        /// <summary>
        /// Whether the K1 Relay is closed.
        /// </summary>
        public bool K1RelaySetToPerfMode
        {
            get
            {
                bool retVal = false;
                if ((this.rawPacket[1] & 0x02) > 0)
                    retVal = true;
                return retVal;
            }
            set
            {
                var b = (byte)(Convert.ToByte(value) << 1);
                this.rawPacket[1] = (byte)((this.rawPacket[1] & ~0x02) | b);
                this.ComputeCrc();
            }
        }

        /// <summary>
        /// Whether the W/L power supply is turned on.
        /// </summary>
        public bool WLPowerSupplyOn
        {
            get
            {
                bool retVal = false;
                if ((this.rawPacket[1] & 0x01) > 0)
                    retVal = true;
                return retVal;
            }
            set
            {
                // Bit 0 needs no shift; Convert.ToByte yields 0 or 1.
                this.rawPacket[1] = (byte)((this.rawPacket[1] & ~0x01) | Convert.ToByte(value));
                this.ComputeCrc();
            }
        }

        /// <summary>
        /// Whether the manual bias mode is selected.
        /// </summary>
        public bool BiasManual
        {
            get
            {
                bool retVal = false;
                // Byte 2 holds a second set of flags; bit 0x08 is not mapped to any property here.
                if ((this.rawPacket[2] & 0x80) > 0)
                    retVal = true;
                return retVal;
            }
            set
            {
                var b = (byte)(Convert.ToByte(value) << 7);
                this.rawPacket[2] = (byte)((this.rawPacket[2] & ~0x80) | b);
                this.ComputeCrc();
            }
        }

        /// <summary>
        /// Whether the K2 Relay is closed.
        /// </summary>
        public bool K2RelaySetToPerfMode
        {
            get
            {
                bool retVal = false;
                if ((this.rawPacket[2] & 0x40) > 0)
                    retVal = true;
                return retVal;
            }
            set
            {
                var b = (byte)(Convert.ToByte(value) << 6);
                this.rawPacket[2] = (byte)((this.rawPacket[2] & ~0x40) | b);
                this.ComputeCrc();
            }
        }

        /// <summary>
        /// Whether the shooting power supply has too negative of a voltage.
        /// </summary>
        public bool ShootingPSVoltNegDetected
        {
            get
            {
                bool retVal = false;
                if ((this.rawPacket[2] & 0x20) > 0)
                    retVal = true;
                return retVal;
            }
            set
            {
                var b = (byte)(Convert.ToByte(value) << 5);
                this.rawPacket[2] = (byte)((this.rawPacket[2] & ~0x20) | b);
                this.ComputeCrc();
            }
        }

        /// <summary>
        /// Whether the shooting power supply has too positive of a voltage.
        /// </summary>
        public bool ShootingPSVoltPosDetected
        {
            get
            {
                bool retVal = false;
                if ((this.rawPacket[2] & 0x10) > 0)
                    retVal = true;
                return retVal;
            }
            set
            {
                var b = (byte)(Convert.ToByte(value) << 4);
                this.rawPacket[2] = (byte)((this.rawPacket[2] & ~0x10) | b);
                this.ComputeCrc();
            }
        }

        /// <summary>
        /// Whether an overvoltage was detected.
        /// </summary>
        public bool ShootingPSOvervoltageDetected
        {
            get
            {
                bool retVal = false;
                if ((this.rawPacket[2] & 0x04) > 0)
                    retVal = true;
                return retVal;
            }
            set
            {
                var b = (byte)(Convert.ToByte(value) << 2);
                this.rawPacket[2] = (byte)((this.rawPacket[2] & ~0x04) | b);
                this.ComputeCrc();
            }
        }

        /// <summary>
        /// Whether SpsControl2 On.
        /// </summary>
        public bool SpsControl2On
        {
            get
            {
                bool retVal = false;
                if ((this.rawPacket[2] & 0x02) > 0)
                    retVal = true;
                return retVal;
            }
            set
            {
                var b = (byte)(Convert.ToByte(value) << 1);
                this.rawPacket[2] = (byte)((this.rawPacket[2] & ~0x02) | b);
                this.ComputeCrc();
            }
        }

        /// <summary>
        /// Whether SpsControl1 On.
        /// </summary>
        public bool SpsControl1On
        {
            get
            {
                bool retVal = false;
                if ((this.rawPacket[2] & 0x01) > 0)
                    retVal = true;
                return retVal;
            }
            set
            {
                this.rawPacket[2] = (byte)((this.rawPacket[2] & ~0x01) | Convert.ToByte(value));
                this.ComputeCrc();
            }
        }
    }
}
