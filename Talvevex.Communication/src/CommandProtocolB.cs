/*
 * Gives a Protocol B view of a seven-byte packet. The constructors accept only ids above 127, and
 * CheckPacket turns the reply's flag bits into a text list of problems. Byte 3 holds five status
 * flags in its top bits and the W/L switch, fire-enable and armed bits in its low three. Byte 4
 * holds shorted, run and 30 mA bits at the top and a state id in its low nibble, and Data and
 * Revision read bytes 3 and 4 as one 12-bit number, so they overlap those flags. The flag setters
 * and the StateId and Data setters recompute the CRC after each change.
 */
using System;

namespace Talvevex.Communication
{
    /// <summary>
    /// This class implements the functionality of a Protocol B command.
    /// </summary>
    public class CommandProtocolB : Command
    {
        #region
        // Construct the command using command id
        public CommandProtocolB(CommandId command)
            : base(command)
        {
            // The id check runs after the base constructor has filled the packet and computed its
            // CRC; ids 0 to 127 throw.
            if (this.IsProtocolB != true)
                throw new ArgumentException("Attempting to create a Protocol B packet with a protocol A command", "command");
        }

        /// <summary>
        /// Constructs the command from an existing raw packet.
        /// </summary>
        /// <param name="packet">In raw format, expected to be 7 bytes.</param>
        /// <exception cref="ArgumentException" />
        public CommandProtocolB(byte[] packet)
            : base(packet)
        {
            // The base has already checked size and CRC, so this only adds the id check.
            if (this.IsProtocolB != true)
                throw new ArgumentException("Attempting to create a Protocol B packet with a Protocol A command", "packet");
        }

        /// <summary>
        /// Checks for errors in the reply.
        /// </summary>
        public override string CheckPacket()
        {
            // The base reads bits of bytes 1 and 2 only; the tool CRC and timeout bits of byte 1
            // are checked below.
            string retVal = base.CheckPacket();

            // As in Protocol A, every check below is skipped once the base reports a CRC,
            // invalid-command, overvoltage or overcurrent error.
            if (retVal.Length == 0)
            {
                // Byte 3 is also the top of the 12-bit Revision and Data values, so for the
                // revision, temperature and voltage requests its top five bits are not read as
                // error flags.
                if (this.Id != CommandId.ProtBQueryRevision && this.Id != CommandId.ProtBSafetySubRequestTemperature && this.Id != CommandId.ProtBSafetySubRequestVoltage)
                {
                    #region
                    if (this.ExecutionBlocked == true)
                        retVal += "ExecutionBlocked. ";
                    if (this.FskFrequencyOutOfRange == true)
                        retVal += "FskFrequencyOutOfRange. ";
                    if (this.CmdCannotExecuteFromPresentState == true)
                        retVal += "CmdCannotExecuteFromPresentState. ";
                    if (this.RXDoesNotMatchPresentState == true)
                        retVal += "RXDoesNotMatchPresentState. ";
                    if (this.PerfUnitToToolCrcError == true)
                        retVal += ">>> CRC ERROR (Perf Unit to Tool) <<< ";
                    #endregion
                }

                // These byte 1 bits are checked for every id, including the three requests skipped
                // above.
                if (this.ToolToPerfUnitCrcError == true)
                    retVal += ">>> CRC ERROR (Tool to Perf Unit) <<< ";
                if (this.ToolTimeoutNoResponse == true)
                    retVal += "Switch Timeout (No Response). ";

                // Each case compares the low bits of byte 3 and the top bits of byte 4 with the
                // state the command should leave; e.g. an Arm reply with byte 3 0x01 and RunMode
                // set adds nothing, while byte 3 0x00 adds "Not DetoArmed. ".
                switch (this.Id)
                {
                    case CommandId.ProtBShortMsgStatus30ma:
                        #region
                        // A 30 mA short status reply expects uplink at 30 mA and run mode, with
                        // armed, fire-enable and W/L switch all clear.
                        if (this.UplinkTX30ma != true)
                            retVal += "Not UplinkTX30ma. ";
                        if (this.RunMode != true)
                            retVal += "Not RunMode. ";
                        if (this.DetoArmed == true)
                            retVal += "DetoArmed. ";
                        if (this.EnableFire == true)
                            retVal += "EnableFire. ";
                        if (this.WLSwitchOn == true)
                            retVal += "WLSwitchOn. ";
                        #endregion
                        break;
                    case CommandId.ProtBWLOnHibernate:
                        #region
                        // After W/L on hibernate only the W/L switch should be set; fire-enable,
                        // run mode and armed are each reported if present.
                        if (this.EnableFire == true)
                            retVal += "EnableFire. ";
                        if (this.WLSwitchOn != true)
                            retVal += "Not WLSwitchOn. ";
                        if (this.RunMode == true)
                            retVal += "RunMode. ";
                        if (this.DetoArmed == true)
                            retVal += "DetoArmed. ";
                        #endregion
                        break;
                    case CommandId.ProtBArm:
                        #region
                        if (this.DetoArmed != true)
                            retVal += "Not DetoArmed. ";
                        if (this.EnableFire == true)
                            retVal += "EnableFire. ";
                        if (this.WLSwitchOn == true)
                            retVal += "WLSwitchOn. ";
                        if (this.RunMode != true)
                            retVal += "Not RunMode. ";
                        #endregion
                        break;
                    case CommandId.ProtBFire12Sec:
                    // Both fire durations share one check: fire enabled, armed and in run mode.
                    case CommandId.ProtBFire30Sec:
                        #region
                        if (this.EnableFire != true)
                            retVal += "Not EnableFire. ";
                        if (this.DetoArmed != true)
                            retVal += "Not DetoArmed. ";
                        if (this.RunMode != true)
                            retVal += "Not RunMode. ";
                        #endregion
                        break;
                    // Cases with no body add nothing, the same as default.
                    case CommandId.ProtBLongMsgStatus:
                        #region
                        #endregion
                        break;
                    case CommandId.ProtBQueryRevision:
                        #region
                        #endregion
                        break;
                    case CommandId.ProtBSafetySubRequestTemperature:
                        #region
                        #endregion
                        break;
                    case CommandId.ProtBSafetySubRequestVoltage:
                        #region
                        #endregion
                        break;
                    case CommandId.ProtBMotorizedReleaseToolStatus:
                        #region
                        // For this id a clear bit 1 of byte 3 is reported as a UART communication
                        // error rather than as EnableFire.
                        if (this.EnableFire != true)
                            retVal += "UART Communication Error. ";
                        #endregion
                        break;
                    case CommandId.ProtBSafetySubWLFet1On:
                        #region
                        #endregion
                        break;
                    case CommandId.ProtBSafetySubWLFet1Off:
                        #region
                        #endregion
                        break;
                    case CommandId.ProtBSafetySubWLFet2On:
                        #region
                        #endregion
                        break;
                    case CommandId.ProtBSafetySubWLFet2Off:
                        #region
                        #endregion
                        break;
                    default:
                        break;
                }
            }

            // Returns the empty string when no problem is found.
            return retVal;
        }



        /// <summary>
        /// Gets the state id.
        /// </summary>
        public byte StateId
        {
            // The state id is the low nibble of byte 4, from 0 to 15.
            get { return (byte)(RawPacket[4] & 0x0F); }
            // Values above 15 lose their high bits, e.g. 0x12 stores 2.
            set
            {
                // Only the low nibble is replaced; the high nibble keeps Data and the flags.
                RawPacket[4] = (byte)((RawPacket[4] & 0xF0) | (value & 0x0F));
                this.ComputeCrc();
            }
        }

        /// <summary>
        /// Gets or sets the ToolUnitId
        /// </summary>
        public byte ToolUnitId
        {
            // Reads all of byte 5, which neither Data nor the flags touch.
            get { return RawPacket[5]; }
            set { RawPacket[5] = value; }
        }

        /// <summary>
        /// Gets the revision number as formatted string.
        /// </summary>
        public string Revision
        {
            get
            {
                string result;
                // Byte 3 supplies bits 11..4 and the high nibble of byte 4 supplies bits 3..0,
                // then the value is halved with integer division; e.g. byte 3 0x01 and byte 4 0x40
                // give 0x14 = 20, then 10.
                short revision = RawPacket[3];

                revision = (short)(revision << 4);
                revision = (short)(revision | (RawPacket[4] >> 4));

                revision /= 2;

                // How the halved number is formatted is left to TextFormatter.
                result = TextFormatter.RevisionToString(revision);

                return result;
            }
        }

        /// <summary>
        /// Gets or sets the data.
        /// </summary>
        public short Data
        {
            get
            {
                // Same 12-bit assembly as Revision without the halving, in the range 0 to 4095; in
                // a status reply the value mixes in the byte 3 flags and the DetoShorted, RunMode
                // and UplinkTX30ma bits.
                short retVal = RawPacket[3];
                retVal <<= 4;
                retVal |= (short)(RawPacket[4] >> 4);
                return retVal;
            }
            set
            {
                // Bits above 11 are dropped, and bits 11..4 overwrite all of byte 3, replacing
                // every byte 3 flag.
                var upper = (short)(value & 0x0FF0);
                byte msb = (byte)(upper >> 4);
                byte lsb = (byte)(value & 0x000F);

                RawPacket[3] = msb;

                // The nibble replaces the top of byte 4, which also holds DetoShorted, RunMode
                // and UplinkTX30ma; the state id in the low nibble is kept.
                RawPacket[4] = (byte)((RawPacket[4] & 0x0F) | (lsb << 4));
                this.ComputeCrc();

            }
        }

        /// <summary>
        /// Whether execution is blocked.
        /// </summary>
        public bool ExecutionBlocked
        {
            // Bits 7..3 of byte 3 are read-only status flags, and CheckPacket reports each one
            // that is set.
            get
            {
                bool retVal = false;
                if ((RawPacket[3] & 0x80) > 0)
                    retVal = true;
                return retVal;
            }
        }

        /// <summary>
        /// Whether the FSK frequency is out of range.
        /// </summary>
        public bool FskFrequencyOutOfRange
        {
            get
            {
                bool retVal = false;
                if ((RawPacket[3] & 0x40) > 0)
                    retVal = true;
                return retVal;
            }
        }

        /// <summary>
        /// Whether the command cannot execute from this Tool's present state.
        /// </summary>
        public bool CmdCannotExecuteFromPresentState
        {
            get
            {
                bool retVal = false;
                if ((RawPacket[3] & 0x20) > 0)
                    retVal = true;
                return retVal;
            }
        }

        /// <summary>
        /// Whether the received command does not match the Tool's present state.
        /// </summary>
        public bool RXDoesNotMatchPresentState
        {
            get
            {
                bool retVal = false;
                if ((RawPacket[3] & 0x10) > 0)
                    retVal = true;
                return retVal;
            }
        }

        /// <summary>
        /// Whether a CRC error exists between the Perf Unit and Tool.
        /// </summary>
        public bool PerfUnitToToolCrcError
        {
            get
            {
                bool retVal = false;
                if ((RawPacket[3] & 0x08) > 0)
                    retVal = true;
                return retVal;
            }
        }

        /// <summary>
        /// Whether the W/L switch is on.
        /// </summary>
        public bool WLSwitchOn
        {
            get
            {
                bool retVal = false;
                if ((RawPacket[3] & 0x04) > 0)
                    retVal = true;
                return retVal;
            }
            set
            {
                // Flag setters clear their bit, OR in the new value so that false clears a set
                // flag, and then refresh the CRC; bits 2..0 are the only writable flags in byte 3.
                var bit = (byte)(Convert.ToByte(value) << 2);
                this.RawPacket[3] = (byte)((this.RawPacket[3] & ~0x04) | bit);
                this.ComputeCrc();
            }
        }

        /// <summary>
        /// Whether firing is enabled.
        /// </summary>
        public bool EnableFire
        {
            get
            {
                bool retVal = false;
                if ((RawPacket[3] & 0x02) > 0)
                    retVal = true;
                return retVal;
            }
            set
            {
                var bit = (byte)(Convert.ToByte(value) << 1);
                this.RawPacket[3] = (byte)((this.RawPacket[3] & ~0x02) | bit);
                this.ComputeCrc();
            }
        }

        /// <summary>
        /// Whether the detonator is armed.
        /// </summary>
        public bool DetoArmed
        {
            get
            {
                bool retVal = false;
                if ((RawPacket[3] & 0x01) > 0)
                    retVal = true;
                return retVal;
            }
            set
            {
                // Convert.ToByte gives 1 or 0, which lands directly on bit 0 without a shift.
                var bit = Convert.ToByte(value);
                this.RawPacket[3] = (byte)((this.RawPacket[3] & ~0x01) | bit);
                this.ComputeCrc();
            }
        }

        /// <summary>
        /// Whether detonator is shorted.
        /// </summary>
        public bool DetoShorted
        {
            get
            {
                bool retVal = false;
                // Bits 7..5 of byte 4 are flags, bit 4 has no flag property, and the low nibble is
                // StateId.
                if ((RawPacket[4] & 0x80) > 0)
                    retVal = true;
                return retVal;
            }
            set
            {
                var bit = (byte)(Convert.ToByte(value) << 7);
                this.RawPacket[4] = (byte)((this.RawPacket[4] & ~0x80) | bit);
                this.ComputeCrc();
            }
        }

        /// <summary>
        /// Whether in Run mode.
        /// </summary>
        public bool RunMode
        {
            get
            {
                bool retVal = false;
                if ((RawPacket[4] & 0x40) > 0)
                    retVal = true;
                return retVal;
            }
            set
            {
                var bit = (byte)(Convert.ToByte(value) << 6);
                this.RawPacket[4] = (byte)((this.RawPacket[4] & ~0x40) | bit);
                this.ComputeCrc();
            }
        }

        /// <summary>
        /// Whether Uplink Tx at 30 mA per Safety Sub command.
        /// </summary>
        public bool UplinkTX30ma
        {
            get
            {
                bool retVal = false;
                if ((RawPacket[4] & 0x20) > 0)
                    retVal = true;
                return retVal;
            }
            // Setting this flag leaves StateId and the other high flags as they are.
            set
            {
                var bit = (byte)(Convert.ToByte(value) << 5);
                this.RawPacket[4] = (byte)((this.RawPacket[4] & ~0x20) | bit);
                this.ComputeCrc();
            }
        }

        #endregion
    }
}
