using System;
using System.Collections.Generic;
using System.Globalization;

namespace Talvevex.Communication
{
    /// <summary>
    /// Kinds of fault the virtual board can simulate in its tool string.
    /// </summary>
    public enum ErrorType
    {
        None,
        Open,
        Short
    }

    /// <summary>
    /// The tool string of the virtual Perf board. Power enters at the top tool, which is the one
    /// that answers; hibernating it passes the power on to the next tool down. A fault sits at a
    /// fault point: 0 is above the top tool and n is below tool n - 1.
    /// </summary>
    public class DemoToolString
    {
        /// <summary>
        /// Revision reported by every switch. The reply halves it, so 42 reads as "2.1".
        /// </summary>
        private const short SwitchRevision = 42;

        /// <summary>
        /// Current, in mA, drawn by the board with no tool powered.
        /// </summary>
        private const short IdleCurrent = 5;

        private List<byte> m_UnitIds = new List<byte>();
        private List<ToolNode> m_Tools = new List<ToolNode>();
        private List<short> m_CurrentNow = new List<short>();
        private Random m_Random = new Random();
        private int m_Position;
        private ErrorType m_ErrorType = ErrorType.None;
        private int m_ErrorIndex;

        /// <summary>
        /// Makes a string of gun switches with unit ids 1 to switches.
        /// </summary>
        public void Create(int switches)
        {
            m_UnitIds.Clear();
            m_Tools.Clear();
            for (int i = 0; i < switches; i++)
            {
                m_UnitIds.Add((byte)(i + 1));
                m_Tools.Add(new GunNode());
            }

            SeekTopTool();
            BuildListCurrentNow();
        }

        /// <summary>
        /// Copies the unit ids of a job's string and keeps its tools, whose types it reports and
        /// of which one fired later stops answering. A tool whose id is not a hex byte never answers.
        /// </summary>
        public void Open(ToolString toolString)
        {
            m_UnitIds.Clear();
            m_Tools = new List<ToolNode>(toolString);
            foreach (ToolNode node in toolString)
            {
                byte unitId;
                byte.TryParse(node.Id, NumberStyles.HexNumber, TextFormatter.TextFormat, out unitId);
                m_UnitIds.Add(unitId);
            }

            SeekTopTool();
            BuildListCurrentNow();
        }

        /// <summary>
        /// Whether the power has reached a simulated short.
        /// </summary>
        public bool IsShortDetected
        {
            get { return m_ErrorType == ErrorType.Short && m_Position >= m_ErrorIndex; }
        }

        /// <summary>
        /// The current drawn by the tools the power reaches.
        /// </summary>
        public short CurrentNow
        {
            get
            {
                int powered = Math.Min(m_Position + 1, m_UnitIds.Count);
                if (m_ErrorType == ErrorType.Open)
                    powered = Math.Min(powered, m_ErrorIndex);
                return m_CurrentNow[powered];
            }
        }

        /// <summary>
        /// Each tool adds 8 to 12 mA, so the step from one tool to the next stays below every
        /// delta current limit.
        /// </summary>
        public void BuildListCurrentNow()
        {
            m_CurrentNow.Clear();
            m_CurrentNow.Add(IdleCurrent);
            for (int i = 0; i < m_UnitIds.Count; i++)
                m_CurrentNow.Add((short)(m_CurrentNow[i] + m_Random.Next(8, 13)));
        }

        /// <summary>
        /// The unit id of the tool that answers, or 0 when none does.
        /// </summary>
        public byte ProtBShortMsgStatus30ma()
        {
            return IsAnswering ? m_UnitIds[m_Position] : (byte)0;
        }

        public short ProtBQueryRevision()
        {
            return SwitchRevision;
        }

        /// <summary>
        /// Hibernates the tool that answers, so the next one down answers.
        /// </summary>
        public void ProtBWLOnHibernate()
        {
            if (IsAnswering)
                m_Position++;
        }

        /// <summary>
        /// Whether the string holds a tool of exactly this type.
        /// </summary>
        public bool IsTypeFound(Type toolType)
        {
            return m_Tools.Exists(node => node.GetType() == toolType);
        }

        public void SeekTopTool()
        {
            m_Position = 0;
        }

        public void SetError(ErrorType errorType, int index)
        {
            m_ErrorType = errorType;
            m_ErrorIndex = index;
        }

        public void ResetError()
        {
            m_ErrorType = ErrorType.None;
        }

        /// <summary>
        /// A tool answers when it exists, has not been fired and no open circuit lies above it.
        /// </summary>
        private bool IsAnswering
        {
            get { return m_Position < m_UnitIds.Count && !m_Tools[m_Position].IsFired && !(m_ErrorType == ErrorType.Open && m_Position >= m_ErrorIndex); }
        }
    }
}
