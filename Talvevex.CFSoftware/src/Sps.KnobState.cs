namespace Talvevex.CFSoftware
{
    /// <summary>
    /// Arm knob position: the index of the lowest set bit among bits 0-4 of packet byte 1, or Log
    /// with none set (SPSPanelData.GetArmState). ArmRemote is the ARM CF position.
    /// </summary>
    public enum ArmKnobState
    {
        Arm = 0,
        ArmCF = 1,
        ArmRemote = ArmCF,
        Unknown = 2,
        Log = 5,
    }

    /// <summary>
    /// Drum knob position from bits 3 and 4 of packet byte 2 (SPSPanelData.GetKnobState).
    /// </summary>
    public enum DrumKnobState
    {
        Safe,
        Drum1,
        Drum2,
        CF2,
    }
}
