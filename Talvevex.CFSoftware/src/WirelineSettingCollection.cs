using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Talvevex.Communication;

namespace Talvevex.CFSoftware
{
    /// <summary>
    /// One W/L power supply setting of WscSettings.xml: its limits and its initial value, as
    /// invariant-culture text.
    /// </summary>
    [Serializable]
    public class WscSetting
    {
        [XmlAttribute]
        public string Key { get; set; }
        [XmlAttribute]
        public string Max { get; set; }
        [XmlAttribute]
        public string Min { get; set; }
        [XmlAttribute]
        public string Init { get; set; }
    }

    /// <summary>
    /// The W/L power supply settings of a job folder (WscSettings.xml), looked up by the key each
    /// slider holds in its Tag. Voltage, CurrentLimit and FireCurrentLimit are the Init values the
    /// sequences use, 0 while the key is not loaded.
    /// </summary>
    public class WirelineSettingCollection
    {
        private static readonly XmlSerializer m_Serializer = new XmlSerializer(typeof(List<WscSetting>), new XmlRootAttribute("WscSettings"));
        private List<WscSetting> m_Settings = new List<WscSetting>();

        public int Count
        {
            get
            {
                return m_Settings.Count;
            }
        }

        /// <summary>
        /// Null for a key the file does not hold.
        /// </summary>
        public WscSetting this[string key]
        {
            get
            {
                return m_Settings.Find(s => s.Key == key);
            }
        }

        public short Voltage
        {
            get
            {
                return GetInit("PS Volt Setting");
            }
        }

        public short CurrentLimit
        {
            get
            {
                return GetInit("PS ma Setting");
            }
        }

        public short FireCurrentLimit
        {
            get
            {
                return GetInit("Fire ma Setting");
            }
        }

        /// <summary>
        /// A missing or unreadable file returns false and keeps the settings already loaded.
        /// </summary>
        public bool Open(string fileName)
        {
            bool result = false;
            try
            {
                if (File.Exists(fileName))
                {
                    using (XmlTextReader xtr = new XmlTextReader(fileName))
                    {
                        xtr.XmlResolver = null;
                        m_Settings = (List<WscSetting>)m_Serializer.Deserialize(xtr);
                        result = true;
                    }
                }
            }
            catch
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Errors reach the caller, which reports them.
        /// </summary>
        public void Save(string fileName)
        {
            using (StreamWriter sw = new StreamWriter(fileName))
            {
                m_Serializer.Serialize(sw, m_Settings);
            }
        }

        private short GetInit(string key)
        {
            WscSetting setting = this[key];
            return setting == null ? (short)0 : (short)float.Parse(setting.Init, TextFormatter.TextFormat);
        }
    }
}
