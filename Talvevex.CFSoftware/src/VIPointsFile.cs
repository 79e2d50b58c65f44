using System;
using System.Diagnostics;
using System.IO;
using Talvevex.Communication;

namespace Talvevex.CFSoftware
{
    /// <summary>
    /// Collects the panel's V/I points of one firing, timed from the first point, and saves them
    /// in the VIPointCollection CSV format in the data folder's VIPlots; a save starts an empty
    /// list. The depth column is written while Warrior depth is enabled.
    /// </summary>
    public class VIPointsFile
    {
        private VIPointCollection m_Points = new VIPointCollection();
        private Stopwatch m_Stopwatch = new Stopwatch();
        private AppSettings m_AppSettings;
        private WarriorDepth m_WarriorDepth;

        public VIPointsFile(AppSettings appSettings, WarriorDepth warriorDepth)
        {
            m_AppSettings = appSettings;
            m_WarriorDepth = warriorDepth;
        }

        public int Count
        {
            get
            {
                return m_Points.Count;
            }
        }

        public void Add(float voltage, float currentMilliamps)
        {
            if (m_Points.Count == 0)
            {
                m_Stopwatch.Restart();
            }
            float time = m_Stopwatch.ElapsedMilliseconds / 1000f;
            m_Points.Add(new VIPoint(time, voltage, currentMilliamps, m_WarriorDepth.DepthInInches));
        }

        /// <summary>
        /// The file is named by the time of the save, e.g. VIPlots\SPS_20240131_142501.csv.
        /// </summary>
        public bool Save()
        {
            string fileName = Path.Combine(FileManager.TitanDataPath + FileManager.VIPlotsFolder,
                TextFormatter.Format("SPS_{0:yyyyMMdd_HHmmss}.csv", DateTime.Now));
            m_Points.IsDepthEnabled = m_AppSettings.IsWarriorDepthEnabled;
            bool saved = m_Points.Save(fileName);
            m_Points.Clear();
            return saved;
        }
    }
}
