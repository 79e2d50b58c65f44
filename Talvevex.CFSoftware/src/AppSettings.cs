/*
 * Holds the program's user settings as an XML-serializable class, and reads and writes them
 * through AppSettingsFile. The AppSettings constructor sets every default, and XmlSerializer runs
 * it before applying the elements it finds, so a property with no element in the file keeps its
 * default. AppSettingsFile loads the file as soon as it is constructed and keeps the result in one
 * Data object, which other classes keep and change in place.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Talvevex.Communication;

namespace Talvevex.CFSoftware
{
    [Serializable]
    public class AppSettings
    {
        private string m_WarriorLibraryFileName = "";
        public AppSettings()
        {
            IsArmTimerExtended = true;
            CheckPerfUnitFirmware = true;
            IsTemperatureInCelsius = false;
            SpsMaxVolts = 400;
            SpsMaxAmps = 5;
            IsSpsRecordingEnabled = true;
            ReleaseToolElectronicVoltage = 50;
            // The three delta current defaults come from the DefaultDeltaCurrentLimit of a freshly
            // built node of each type, so they follow whatever those classes report.
            ReleaseToolBallisticDeltaCurrent = new ReleaseToolBallisticNode().DefaultDeltaCurrentLimit;
            ControlFireSafetySubDeltaCurrent = new SafetySubNode().DefaultDeltaCurrentLimit;
            JobFolderPath = "";
            RegularSwitchesDeltaCurrent = new GunNode().DefaultDeltaCurrentLimit;
            TcpPort = 12000;
            ComPort = "";
            // Version 0 ranks below any assembly version in FileManager.Install, so a settings
            // file without a stored version triggers the upgrade step there.
            Version = 0;
            IsDepthInFeet = true;
            IsWarriorDepthEnabled = false;
            IsWarriorStopDepthEnabled = false;
            WarriorLibraryFileName = "";
            DeltaWarriorDepthInInches = 72;
            IsGunControlAutomated = false;
        }
        public string ComPort
        {
            get;
            set;
        }
        public decimal Version
        {
            get;
            set;
        }
        public string JobFolderPath
        {
            get;
            set;
        }
        public bool IsArmTimerExtended
        {
            get;
            set;
        }
        public bool CheckPerfUnitFirmware
        {
            get;
            set;
        }
        public bool IsTemperatureInCelsius
        {
            get;
            set;
        }
        public double SpsMaxVolts
        {
            get;
            set;
        }
        public double SpsMaxAmps
        {
            get;
            set;
        }
        public bool IsSpsRecordingEnabled
        {
            get;
            set;
        }
        public short ReleaseToolElectronicVoltage
        {
            get;
            set;
        }
        public int ReleaseToolBallisticDeltaCurrent
        {
            get;
            set;
        }
        public int ControlFireSafetySubDeltaCurrent
        {
            get;
            set;
        }
        public int RegularSwitchesDeltaCurrent
        {
            get;
            set;
        }
        public int TcpPort
        {
            get;
            set;
        }
        public bool IsDepthInFeet
        {
            get;
            set;
        }

        public bool IsWarriorDepthEnabled
        {
            get;
            set;
        }
        public bool IsWarriorStopDepthEnabled
        {
            get;
            set;
        }
        public int DeltaWarriorDepthInInches
        {
            get;
            set;
        }
        public bool IsGunControlAutomated
        {
            get;
            set;
        }

        /// <summary>
        /// An empty or null value is looked up in the registry on each read until the lookup yields
        /// something. XmlSerializer reads this getter while saving, so Save also triggers the
        /// lookup and writes any name it finds into the file.
        /// </summary>
        public string WarriorLibraryFileName
        {
            get
            {
                if (string.IsNullOrEmpty(m_WarriorLibraryFileName))
                {
                    WarriorDepth.GetLibraryFileNameFromRegistry(out m_WarriorLibraryFileName);
                }
                return m_WarriorLibraryFileName;
            }
            set
            {
                m_WarriorLibraryFileName = value;
            }
        }

        /// <summary>
        /// Derived from IsDepthInFeet at every read and kept out of the XML.
        /// </summary>
        [XmlIgnore]
        public string DepthUnit
        {
            get
            {
                return IsDepthInFeet ? "feet" : "meters";
            }
        }
    }

    public class AppSettingsFile
    {
        private AppSettings data = new AppSettings();
        public AppSettingsFile()
        {
            // Demo version folder
            FileName = Path.Combine(FileManager.TitanDataPath, "AppSettings.xml");
            // When constructed from ControlFire this runs before FileManager.Install creates the
            // data folder, so on a first run the file is missing, Open returns false and the
            // constructor defaults stay.
            Open();
        }

        public AppSettings Data
        {
            get
            {
                return data;
            }
        }

        public string FileName
        {
            get;
            private set;
        }

        /// <summary>
        /// Uses whichever unit the settings select at call time, so the same inches give a
        /// different number after IsDepthInFeet changes.
        /// </summary>
        public float ConvertInchesToUnit(int inches)
        {
            float v =  Data.IsDepthInFeet ? DepthConverter.InchesToFeet(inches) : DepthConverter.InchesToMeters(inches);
            return v;
        }

        /// <summary>
        /// Writes the current Data over the file; any failure, including a missing folder or a
        /// serialization error, is caught and reported only as false.
        /// </summary>
        public bool Save()
        {
            bool result = true;
            try
            {
                XmlSerializer xs = new XmlSerializer(data.GetType());
                using (StreamWriter sw = new StreamWriter(FileName))
                {
                    xs.Serialize(sw, data);
                }
            }
            catch
            {
                result = false;
            }
            return result;
        }

        public bool Open()
        {
            bool result = false;
            try
            {
                if (File.Exists(FileName))
                {
                    XmlSerializer xs = new XmlSerializer(data.GetType());
                    using (StreamReader sr = new StreamReader(FileName))
                    {
                        using (XmlTextReader xtr = new XmlTextReader(sr))
                        {
                            // With no resolver, external entities and DTD references in the file
                            // are not fetched while reading.
                            xtr.XmlResolver = null;
                            // CanDeserialize checks that the root element matches AppSettings; a
                            // file with another root leaves data unchanged, and Open returns
                            // false.
                            if (xs.CanDeserialize(xtr))
                            {
                                // Replaces the Data object rather than updating it, so anyone
                                // holding the earlier reference, such as an ActiveToolString,
                                // keeps the old instance.
                                data = (AppSettings)xs.Deserialize(xtr);
                                result = (null != data);
                            }
                        }
                    }
                }
            }
            catch
            {
                result = false;
            }
            return result;
        }
    }
}
