/*
 * Wraps one ToolString and passes most calls straight through to it, adding a link to the shared
 * AppSettings. Open and the Save that takes a file name copy the string's job folder into the
 * settings after a successful call, and Open also reapplies the settings' delta current limits to
 * every loaded node. The settings object is held by reference, so later edits to it are seen here.
 * Limits already set on nodes change only when UpdateDeltaCurrents runs again.
 */
using System;
using Talvevex.Communication;

namespace Talvevex.CFSoftware
{
    public class ActiveToolString
    {
        /// <summary>
        /// Created once and never replaced; Tools, Items, the indexer and every pass-through use
        /// this same instance.
        /// </summary>
        private ToolString m_ToolString = new ToolString();
        private AppSettings m_AppSettings;

        public ActiveToolString(AppSettings appSettings)
        {
            m_AppSettings = appSettings;
        }

        public ToolString Tools
        {
            get
            {
                return m_ToolString;
            }
        }

        public string JobFolderPath
        {
            get
            {
                return Tools.JobFolderPath;
            }
        }
        public int Count
        {
            get
            {
                return Tools.Count;
            }
        }
        public ToolString Items
        {
            get
            {
                return Tools;
            }
        }
        public int FirstIndexOf(Type toolType)
        {
            return Tools.FirstIndexOf(toolType);
        }
        public int AvailableTools
        {
            get
            {
                return Tools.AvailableTools;
            }
        }
        /// <summary>
        /// Relies on FirstIndexOf returning -1 when no node of the type is present.
        /// </summary>
        public bool IsToolFound(Type toolType)
        {
            return (Tools.FirstIndexOf(toolType) != -1);
        }
        public string Name
        {
            get
            {
                return Tools.Name;
            }
            set
            {
                Tools.Name = value;
            }
        }
        public bool DetoWindow30Sec
        {
            get
            {
                return Tools.DetoWindow30Sec;
            }
            set
            {
                Tools.DetoWindow30Sec = value;
            }
        }

        public bool GetCsvFileName(int index, out string fileName)
        {
            return Tools.GetCsvFileName(index, out fileName);
        }

        public bool GetCsvFileName(string rootName, out string fileName)
        {
            return Tools.GetCsvFileName(rootName, out fileName);
        }

        public WellInfo WellHeaderInfo
        {
            get
            {
                return m_ToolString.WellHeaderInfo;
            }
            set
            {
                m_ToolString.WellHeaderInfo = value;
            }
        }

        public ToolNode this[int i]
        {
            get
            {
                return m_ToolString[i];
            }
            set
            {
                m_ToolString[i] = value;
            }
        }

        public void Clear()
        {
            Tools.Clear();
        }

        /// <summary>
        /// A failed open leaves the string and the settings untouched and returns false; on success
        /// the delta limits are reapplied first so the loaded tools use the current settings rather
        /// than the values stored in the file.
        /// </summary>
        public bool Open(string fileName)
        {
            if (Tools.Open(fileName))
            {
                UpdateDeltaCurrents();
                // Read after the open so the settings record the folder of the string just loaded.
                m_AppSettings.JobFolderPath = JobFolderPath;
                return true;
            }
            return false;
        }

        public bool Save(string fileName)
        {
            bool result = Tools.Save(fileName);
            if (result)
            {
                m_AppSettings.JobFolderPath = JobFolderPath;
            }
            return result;
        }

        public bool Save()
        {
            // Unlike Save(fileName), this overload leaves the settings' job folder as it is.
            return Tools.Save();
        }

        public void RemoveAt(int index)
        {
            Tools.RemoveAt(index);
        }

        public void UpdateToolsPositions()
        {
            Tools.UpdateToolsPositions();
        }

        /// <summary>
        /// Assigns each node a limit by type, testing in the order shown, so a node that matches
        /// several tests gets the first match. Nodes added, or settings changed, after Open get
        /// these values only if this is called again.
        /// </summary>
        public void UpdateDeltaCurrents()
        {
            foreach (ToolNode toolNode in Tools)
            {
                if (toolNode is SafetySubNode)
                {
                    toolNode.DeltaCurrentLimit = m_AppSettings.ControlFireSafetySubDeltaCurrent;
                }
                else if (toolNode is ReleaseToolBallisticNode)
                {
                    toolNode.DeltaCurrentLimit = m_AppSettings.ReleaseToolBallisticDeltaCurrent;
                }
                else if (toolNode is MotorizedReleaseToolNode)
                {
                    // The motorized release tool takes a fixed 150 instead of a value from the
                    // settings, so changing the settings has no effect on it.
                    toolNode.DeltaCurrentLimit = 150;
                }
                else
                {
                    // Any other node type falls through to the regular-switch limit.
                    toolNode.DeltaCurrentLimit = m_AppSettings.RegularSwitchesDeltaCurrent;
                }
            }
        }

        public override string ToString()
        {
            return m_ToolString.ToString();
        }
    }
}
