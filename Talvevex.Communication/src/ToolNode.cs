using System.Xml.Serialization;

namespace Talvevex.Communication
{
    /// <summary>
    /// State of a tool as the tool-string display shows it. The value is the index of the image
    /// shown: 0 off, 1 shot, 3 hibernated, 5 fire, 7 on, 8 ok.
    /// </summary>
    public enum ToolState
    {
        Disabled = 0,
        Error = 1,
        Verified = 3,
        EnablingFire = 5,
        QueryRangeStatus = 7,
        Complete = 8
    }

    /// <summary>
    /// State of an electronic release tool.
    /// </summary>
    public enum ERTState
    {
        Open,
        Closed,
        Armed,
        Unknown,
        Detached,
        Invalid,
        Ready
    }

    /// <summary>
    /// One tool of the tool string. Every node type is listed so that the .gsi file keeps the type
    /// of each node.
    /// </summary>
    [XmlInclude(typeof(GunNode)), XmlInclude(typeof(PlugNode)), XmlInclude(typeof(H1PlugNode)), XmlInclude(typeof(EFIGunNode)),
     XmlInclude(typeof(ReleaseToolBallisticNode)), XmlInclude(typeof(SafetySubNode)), XmlInclude(typeof(MotorizedReleaseToolNode))]
    public abstract class ToolNode
    {
        protected ToolNode()
        {
            Id = "";
            Position = "";
            Status = "";
            DeltaCurrentLimit = DefaultDeltaCurrentLimit;
        }

        /// <summary>
        /// The unit id of the tool's switch, as TextFormatter.UnitIdToString writes it.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// The place in the string, "T0" for the top tool.
        /// </summary>
        public string Position { get; set; }

        public abstract string Name { get; }

        /// <summary>
        /// The lowest delta current limit, in mA, that suits this kind of tool.
        /// </summary>
        public virtual int DefaultDeltaCurrentLimit
        {
            get { return 20; }
        }

        public int DeltaCurrentLimit { get; set; }

        public ToolState NodeState { get; set; }

        public bool IsSkipped { get; set; }

        /// <summary>
        /// A fired tool is out of the string: the shot destroyed its switch.
        /// </summary>
        public bool IsFired { get; set; }

        public string Status { get; set; }

        /// <summary>
        /// Depths and offset, in inches.
        /// </summary>
        public float ShotDepth { get; set; }

        public float StopDepth { get; set; }

        public float CclGrOffset { get; set; }

        public override string ToString()
        {
            return Position;
        }
    }

    public class GunNode : ToolNode
    {
        public GunNode()
        {
        }

        public GunNode(string unitId, string revision)
        {
            Id = unitId;
            Revision = revision;
        }

        public override string Name
        {
            get { return "Gun"; }
        }

        /// <summary>
        /// The switch firmware revision.
        /// </summary>
        public string Revision { get; set; }

        /// <summary>
        /// Whether the detonator window is 30 seconds rather than 12.
        /// </summary>
        public bool IsDetoWin30Sec { get; set; }

        public void SetFired()
        {
            IsFired = true;
        }
    }

    public class PlugNode : GunNode
    {
        public override string Name
        {
            get { return "Plug"; }
        }
    }

    public class H1PlugNode : GunNode
    {
        public override string Name
        {
            get { return "H1 Plug"; }
        }
    }

    public class EFIGunNode : GunNode
    {
        public override string Name
        {
            get { return "EFI Gun"; }
        }
    }

    public class ReleaseToolBallisticNode : GunNode
    {
        public override string Name
        {
            get { return "Talvevex Release Tool - Ballistic"; }
        }

        public override int DefaultDeltaCurrentLimit
        {
            get { return 30; }
        }
    }

    public class SafetySubNode : ToolNode
    {
        public override string Name
        {
            get { return "Safety Sub"; }
        }

        public override int DefaultDeltaCurrentLimit
        {
            get { return 30; }
        }
    }

    public class MotorizedReleaseToolNode : ToolNode
    {
        public override string Name
        {
            get { return "Talvevex Release Tool - Electronic"; }
        }

        public ERTState ReleaseState { get; set; }
    }
}
