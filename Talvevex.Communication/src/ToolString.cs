using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Talvevex.Communication
{
    /// <summary>
    /// The well header of a job.
    /// </summary>
    [Serializable]
    public class WellInfo
    {
    }

    /// <summary>
    /// What a .gsi file holds.
    /// </summary>
    [Serializable]
    public class ToolStringData
    {
        public bool DetoWindow30Sec;
        public WellInfo WellHeaderInfo;
        public List<ToolNode> Tools = new List<ToolNode>();
    }

    /// <summary>
    /// The tools of a job, top tool first. The job is kept in the file &lt;Name&gt;.gsi in
    /// JobFolderPath.
    /// </summary>
    public class ToolString : List<ToolNode>
    {
        /// <summary>
        /// The most V/I plots kept for one tool.
        /// </summary>
        private const int MaxPlots = 99;

        private bool m_DetoWindow30Sec;

        public ToolString()
        {
            Name = "";
            JobFolderPath = "";
        }

        public string Name { get; set; }

        public string JobFolderPath { get; private set; }

        public WellInfo WellHeaderInfo { get; set; }

        /// <summary>
        /// Setting it sets the detonator window of every gun in the string.
        /// </summary>
        public bool DetoWindow30Sec
        {
            get { return m_DetoWindow30Sec; }
            set
            {
                m_DetoWindow30Sec = value;
                foreach (ToolNode node in this)
                {
                    if (node is GunNode)
                        ((GunNode)node).IsDetoWin30Sec = value;
                }
            }
        }

        /// <summary>
        /// The number of tools above the first skipped or fired one.
        /// </summary>
        public int AvailableTools
        {
            get
            {
                int count = 0;
                while (count < Count && !this[count].IsSkipped && !this[count].IsFired)
                    count++;
                return count;
            }
        }

        /// <summary>
        /// Index of the first node of exactly this type, or -1.
        /// </summary>
        public int FirstIndexOf(Type toolType)
        {
            return FindIndex(node => node.GetType() == toolType);
        }

        public bool GetCsvFileName(int index, out string fileName)
        {
            return GetCsvFileName(Name + "_" + this[index], out fileName);
        }

        /// <summary>
        /// Gives the first free name &lt;rootName&gt;_01.csv to _99.csv in the job folder; false when
        /// all are taken.
        /// </summary>
        public bool GetCsvFileName(string rootName, out string fileName)
        {
            for (int plot = 1; plot <= MaxPlots; plot++)
            {
                fileName = Path.Combine(JobFolderPath, rootName + "_" + plot.ToString("00", TextFormatter.TextFormat) + ".csv");
                if (!File.Exists(fileName))
                    return true;
            }

            fileName = "";
            return false;
        }

        public bool Open(string fileName)
        {
            bool opened = false;
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(ToolStringData));
                ToolStringData data;
                using (StreamReader reader = new StreamReader(fileName))
                {
                    data = (ToolStringData)serializer.Deserialize(reader);
                }

                Clear();
                AddRange(data.Tools);
                WellHeaderInfo = data.WellHeaderInfo;
                DetoWindow30Sec = data.DetoWindow30Sec;
                SetFileName(fileName);
                opened = true;
            }
            catch
            {
                opened = false;
            }

            return opened;
        }

        /// <summary>
        /// Saves the string and keeps the previous file as .gsi.old.
        /// </summary>
        public bool Save(string fileName)
        {
            bool saved = true;
            try
            {
                UpdateToolsPositions();
                ToolStringData data = new ToolStringData();
                data.DetoWindow30Sec = DetoWindow30Sec;
                data.WellHeaderInfo = WellHeaderInfo;
                data.Tools.AddRange(this);

                if (File.Exists(fileName))
                    File.Copy(fileName, fileName + ".old", true);

                XmlSerializer serializer = new XmlSerializer(typeof(ToolStringData));
                using (StreamWriter writer = new StreamWriter(fileName))
                {
                    serializer.Serialize(writer, data);
                }

                SetFileName(fileName);
            }
            catch
            {
                saved = false;
            }

            return saved;
        }

        public bool Save()
        {
            return Save(Path.Combine(JobFolderPath, Name + ".gsi"));
        }

        public void UpdateToolsPositions()
        {
            for (int i = 0; i < Count; i++)
                this[i].Position = "T" + i.ToString(TextFormatter.TextFormat);
        }

        public override string ToString()
        {
            List<string> tools = new List<string>();
            foreach (ToolNode node in this)
                tools.Add(node + "(" + node.Id + ") " + node.Name);
            return Name + ": " + string.Join(", ", tools.ToArray());
        }

        /// <summary>
        /// The string opened or saved last is the active job, whose logs the Logger writes.
        /// </summary>
        private void SetFileName(string fileName)
        {
            Name = Path.GetFileNameWithoutExtension(fileName);
            JobFolderPath = Path.GetDirectoryName(Path.GetFullPath(fileName));
            Logger.JobFileName = Path.Combine(JobFolderPath, Name);
        }
    }
}
