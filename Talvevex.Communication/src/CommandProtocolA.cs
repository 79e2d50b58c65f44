/*
 * Gives a Protocol A view of a seven-byte command packet. The constructors reject ids above 127,
 * and CheckPacket compares the reply's status bits with the state its command should produce. The
 * properties read and write the payload in bytes 3 to 5, and each overlays those bytes
 * differently, so which one applies depends on the command. Every setter here recomputes the CRC,
 * so the packet stays valid after an edit.
 */
using System;

namespace Talvevex.Communication
{
    /// <summary>
    /// This class implements the functionality of a Protocol A command.
    /// </summary>
    public class CommandProtocolA : Command
    {
        // Construct the command using command id
        public CommandProtocolA(CommandId command)
            : base(command)
        {
            // The base constructor has already built the packet and computed its CRC, so a
            // Protocol B id such as 0x80 is only rejected afterwards.
            if (this.IsProtocolB == true)
                throw new ArgumentException("Attempting to create a Protocol A packet with a Protocol B command", "command");
        }

        /// <summary>
        /// Constructs the command from an existing raw packet.
        /// </summary>
        /// <param name="packet">In raw format, expected to be 7 bytes.</param>
        /// <exception cref="ArgumentException" />
        public CommandProtocolA(byte[] packet)
            : base(packet)
        {
            // Reached only after the base has checked for length seven and a valid CRC, so a
            // packet with a good CRC and an id above 127 still throws here.
            if (this.IsProtocolB == true)
                throw new ArgumentException("Attempting to create a Protocol A packet with a Protocol B command", "packet");
        }

        /// <summary>
        /// Checks the packet for errors.
        /// </summary>
        /// <returns>A description of the errors found.  String length zero if no error.</returns>
        public override string CheckPacket()
        {
            string retVal = base.CheckPacket();

            // Command-specific checks run only when the base found no CRC, invalid-command,
            // overvoltage or overcurrent error, so any of those errors hides relay or supply
            // mismatches.
            if (retVal.Length == 0)
            {
                // Each case checks that the reply confirms its command's effect; for example, a
                // TurnWLPSOn reply with bit 0 of byte 1 clear yields "Not WLPowerSupplyOn. ".
                switch (this.Id)
                {
                    case CommandId.QueryPerfUnitStatus:
                        #region
                        if (this.ShootingPSVoltNegDetected == true)
                            retVal += "ShootingPSVoltNegDetected. ";
                        if (this.ShootingPSVoltPosDetected == true)
                            retVal += "ShootingPSVoltPosDetected. ";
                        #endregion
                        break;
                    case CommandId.TurnWLPSOff:
                        #region
                        // retVal is empty at this point, so assigning rather than appending gives
                        // the same result.
                        if (this.WLPowerSupplyOn == true)
                            retVal = "WLPowerSupplyOn";
                        #endregion
                        break;
                    case CommandId.TurnWLPSOn:
                        #region
                        if (this.WLPowerSupplyOn != true)
                            retVal += "Not WLPowerSupplyOn. ";
                        #endregion
                        break;
                    case CommandId.SetBiasAuto:
                        #region
                        if (this.BiasManual == true)
                            retVal += "BiasManual. ";
                        #endregion
                        break;
                    case CommandId.SetBiasManual:
                        #region
                        if (this.BiasManual != true)
                            retVal += "Not BiasManual. ";
                        #endregion
                        break;
                    case CommandId.SetORToClose:
                        #region
                        // Closing the OR relay also reports any shooting supply voltage flag in
                        // byte 2.
                        if (this.DiodeORRelayClosed != true)
                            retVal += "Not DiodeORRelayClosed. ";
                        if (this.ShootingPSVoltNegDetected == true)
                            retVal += "ShootingPSVoltNegDetected. ";
                        if (this.ShootingPSVoltPosDetected == true)
                            retVal += "ShootingPSVoltPosDetected. ";
                        #endregion
                        break;
                    case CommandId.SetOrToOpen:
                        #region
                        if (this.DiodeORRelayClosed == true)
                            retVal += "DiodeORRelayClosed. ";
                        #endregion
                        break;
                    case CommandId.SetK1ToLogMode:
                        #region
                        if (this.K1RelaySetToPerfMode == true)
                            retVal += "K1RelaySetToPerfMode. ";
                        #endregion
                        break;
                    case CommandId.SetK1ToPerfMode:
                        #region
                        if (this.K1RelaySetToPerfMode != true)
                            retVal += "Not K1RelaySetToPerfMode. ";
                        #endregion
                        break;
                    case CommandId.SetK2ToLogMode:
                        #region
                        if (this.K2RelaySetToPerfMode == true)
                            retVal += "K2RelaySetToPerfMode. ";
                        #endregion
                        break;
                    case CommandId.SetK2ToPerfMode:
                        #region
                        if (this.K2RelaySetToPerfMode != true)
                            retVal += "Not K2RelaySetToPerfMode. ";
                        #endregion
                        break;
                    case CommandId.SpsControl1On:
                        #region
                        if (this.SpsControl1On != true)
                            retVal += "Not SpsControl1On. ";
                        #endregion
                        break;
                    case CommandId.SpsControl1Off:
                        #region
                        if (this.SpsControl1On == true)
                            retVal += "SpsControl1On. ";
                        #endregion
                        break;
                    case CommandId.SpsControl2On:
                        #region
                        if (this.SpsControl2On != true)
                            retVal += "Not SpsControl2On. ";
                        #endregion
                        break;
                    case CommandId.SpsControl2Off:
                        #region
                        if (this.SpsControl2On == true)
                            retVal += "SpsControl2On.";
                        #endregion
                        break;
                    // Ids without a case, such as SetWLCurrent or QueryWL, get no extra checks and
                    // return the empty string.
                    default:
                        break;
                }
            }

            // Several messages can be joined, each ending in a space.
            return retVal;
        }

        /// <summary>
        /// 12 bits, MSB << 4 | LSB
        /// </summary>
        public short DataAD2
        {
            get
            {
                // Bits 3..0 come from the high nibble of byte 4; e.g. byte 3 0xAB and byte 4 0xC5
                // give 0xC, then 0xAB0 | 0xC = 0xABC, in the range 0 to 4095.
                short retVal = (short)(RawPacket[4] & 0xF0);
                retVal >>= 4;

                short msb = RawPacket[3];
                msb <<= 4;

                retVal |= msb;
                return retVal;
            }
            set
            {
                // Bits 11..4 go to byte 3 and bits 3..0 to the high nibble of byte 4; anything
                // above bit 11 is dropped, so 0x1ABC is stored as 0xABC.
                var upper = (short)(value & 0x0FF0);
                byte msb = (byte)(upper >> 4);
                byte lsb = (byte)(value & 0x000F);
                RawPacket[3] = msb;
                // Only the high nibble of byte 4 is replaced; its low nibble belongs to Data.
                RawPacket[4] = (byte)((RawPacket[4] & 0x0F) | (lsb << 4));
                this.ComputeCrc();
            }
        }

        /// <summary>
        /// 12 bits, indicates the data for a give command.
        /// </summary>
        public short Data
        {
            get
            {
                // Byte 5 holds the low eight bits and the low nibble of byte 4 holds bits 11..8;
                // with byte 4 0xC5 and byte 5 0x7E the value is 0x57E.
                short retVal = RawPacket[5];
                short high = (short)(RawPacket[4] & 0x0F);
                high <<= 8;

                retVal |= high;
                return retVal;
            }
            set
            {
                // Bits above 11 are dropped; 0x57E stores 0x7E in byte 5 and 5 in the low nibble
                // of byte 4.
                RawPacket[5] = (byte)(value & 0x00FF);
                // Only the low nibble of byte 4 is replaced; its high nibble belongs to DataAD2.
                RawPacket[4] = (byte)((RawPacket[4] & 0xF0) | ((value & 0x0F00) >> 8));
                this.ComputeCrc();
            }
        }

        /// <summary>
        /// The revision byte.
        /// </summary>
        public byte Revision
        {
            get
            {
                // Shares byte 5 with the low eight bits of Data and with
                // ShootingVISampleRateMillisec.
                return RawPacket[5];
            }
            set
            {
                this.RawPacket[5] = value;
                this.ComputeCrc();
            }
        }

        /// <summary>
        /// The length of time to sample the shooting power supply.
        /// </summary>
        public byte ShootingVIDurationSec
        {
            get
            {
                // Uses all of byte 4, so setting it overwrites both the DataAD2 and Data nibbles.
                return RawPacket[4];
            }
            set
            {
                this.RawPacket[4] = value;
                this.ComputeCrc();
            }
        }

        /// <summary>
        /// The sample rate of the shooting power supply.
        /// </summary>
        public byte ShootingVISampleRateMillisec
        {
            get
            {
                // Same byte 5 as Revision, so a packet can carry only one of the two.
                return RawPacket[5];
            }
            set
            {
                this.RawPacket[5] = value;
                this.ComputeCrc();
            }
        }
    }
}
