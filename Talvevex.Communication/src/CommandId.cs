/*
 * Gives every packet command its byte value, kept as one enum so that both protocols and both
 * naming schemes resolve to the same bytes on the wire.
 */
namespace Talvevex.Communication
{
    /// <summary>
    /// Command ids, sent in byte 0 of every packet. Ids below 0x80 are Protocol A and ids from 0x80
    /// up are Protocol B (see Command.CheckIfProtocolB). Names that share a value are the same
    /// command under the name another part of the program uses for it.
    /// </summary>
    public enum CommandId : byte
    {
        /// <summary>
        /// Zero is the default of any unset CommandId field.
        /// </summary>
        None = 0x00,
        /// <summary>
        /// This value and None lie outside both regions but are below 0x80, so they count as
        /// Protocol A.
        /// </summary>
        NULLCOMM = 0x01,

        #region // ProtoA
        /// <summary>
        /// This region holds the Protocol A ids, all of them below 0x80.
        /// </summary>
        LoggingTransmit = 0x40,
        RESISTANCE = 0x41,
        POWERSETTING = 0x42,
        GET_EXTRADREGS = 0x43,

        SetWLCurrent = 0x50,
        QueryWL = 0x51,
        /// <summary>
        /// An alias has the same value as its target, so a switch on CommandId cannot have separate
        /// cases for QueryWL and QueryWLVoltage.
        /// </summary>
        QueryWLVoltage = QueryWL,
        QueryWLCurrentMax = 0x52,
        QueryWLCurrentLimit = 0x53,
        SetWL = 0x54,
        SetWLVoltage = SetWL,
        TurnWLPSOff = 0x55,
        /// <summary>
        /// Aliases compare equal, so a check against either name matches a packet built with the
        /// other.
        /// </summary>
        WL_OFF = TurnWLPSOff,
        TurnWLPSOn = 0x56,
        QueryWLCurrent = 0x57,
        QueryWLCurrentNow = QueryWLCurrent,
        SetBiasAuto = 0x58,
        SetBiasManual = 0x59,
        GetBiasValue = 0x5A,
        QueryBiasValue = GetBiasValue,
        QueryPerfUnitRevision = 0x5B,
        QueryPerfUnitRev = QueryPerfUnitRevision,
        GET_REV = QueryPerfUnitRevision,
        QueryPerfUnitStatus = 0x5C,
        QueryShootingPSVoltCurrent = 0x5D,
        SetORToClose = 0x5E,
        SetOrToOpen = 0x5F,
        SetK1ToLogMode = 0x60,
        SetK1ToPerfMode = 0x61,
        QueryShootingPSVoltage = 0x62,
        QueryShootingPSVINow = QueryShootingPSVoltage,
        StartShootingPSVoltAcq = 0x63,
        StartShootingPSVICapture = StartShootingPSVoltAcq,
        StopShootingPSVoltAcq = 0x64,
        StopShootingPSVICapture = StopShootingPSVoltAcq,
        ResetValuesToPowerUp = 0x65,
        Initialize = ResetValuesToPowerUp,
        SetK2ToLogMode = 0x66,
        SetK2ToPerfMode = 0x67,
        SpsControl1On = 0x68,
        SpsControl1Off = 0x69,
        SpsControl2On = 0x6A,
        SpsControl2Off = 0x6B,
        #endregion

        #region // ProtB
        /// <summary>
        /// 0x80 is the first Protocol B id; everything from here up is built as CommandProtocolB.
        /// </summary>
        ProtBQuerySwitchId = 0x80,
        ProtBShortMsgStatus30ma = ProtBQuerySwitchId,
        GET_UNITID = ProtBQuerySwitchId,
        /// <summary>
        /// Four names share this value, and Enum.ToString may return any one of them, so logged
        /// names need not match the name used in code.
        /// </summary>
        Search = ProtBQuerySwitchId,
        ProtBWLOnHibernate = 0x81,
        Hibernate = ProtBWLOnHibernate,
        Reset = ProtBWLOnHibernate,
        /// <summary>
        /// Query, Reset and Hibernate all send the same byte as ProtBWLOnHibernate.
        /// </summary>
        Query = ProtBWLOnHibernate,
        ProtBArm = 0x82,
        ProtBLongMsgStatus = 0x84,
        ProtBFire12Sec = 0x88,
        ProtBFire30Sec = 0x89,
        ProtBQueryRevision = 0x8A,
        ProtBSafetySubRequestTemperature = 0x8B,
        ProtBSafetySubRequestVoltage = 0x8D,
        VOLTAGE = ProtBSafetySubRequestVoltage,
        ProtBMotorizedReleaseToolOpen = 0x90,
        /// <summary>
        /// This is the command that OpenERT sends first.
        /// </summary>
        SET_RELEASETOOL_DISARM = ProtBMotorizedReleaseToolOpen,
        ProtBMotorizedReleaseToolClose = 0x91,
        SET_RELEASETOOL_STATE = ProtBMotorizedReleaseToolClose,
        ProtBMotorizedReleaseToolStatus = 0x92,
        GET_RELEASETOOL_STATE = ProtBMotorizedReleaseToolStatus,
        ProtBSafetySubWLFet1On = 0x93,
        ProtBSafetySubWLFet1Off = 0x94,
        ProtBSafetySubWLFet2On = 0x95,
        ProtBSafetySubWLFet2Off = 0x96,
        /// <summary>
        /// These two ids have no alias, so they always print under their own names.
        /// </summary>
        LATERAL = 0x97,
        TIME = 0x98,
        #endregion
    }
}
