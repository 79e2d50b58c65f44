using System;
using System.IO;
using System.Xml.Serialization;
using System.Xml;
using System.Reflection;
using System.Diagnostics.CodeAnalysis;

namespace Talvevex.Communication
{
    /// <summary>
    /// Reads and writes the settings file.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling"), SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1650:ElementDocumentationMustBeSpelledCorrectly")]
    public class DemoSettingsFile
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DemoSettingsFile"/> class.
        /// </summary>
        public DemoSettingsFile()
        {
            // The file sits in a fixed folder under the root of the drive that holds the executing
            // assembly, not next to the assembly itself.
            FileName = Path.Combine(DemoDataFolder, "DemoSettings.xml");
            // When the file is missing or cannot be read, the defaults in a new DemoSettings are
            // written out, so later runs find a file.
            if (!Open())
            {
                Save();
            }
        }

        /// <summary>
        /// Static and computed once per process, so the folder follows the drive the assembly ran
        /// from at first use.
        /// </summary>
        private static readonly string DemoDataFolder = Path.Combine(DriveFolder, "DemoTitanData\\");

        /// <summary>
        /// Gets settings read by the file
        /// </summary>
        public DemoSettings Data => _data;

        /// <summary>
        /// Gets Name of the settings file
        /// </summary>
        public string FileName { get; private set; }

        private DemoSettings _data = new DemoSettings();

        private static string AsmFolder
        {
            get
            {
                string folder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                // Adds a trailing separator so that Path.GetPathRoot sees a directory and
                // DemoDataFolder composes the same way every time.
                if (!folder.EndsWith(@"\", StringComparison.OrdinalIgnoreCase))
                {
                    folder += "\\";
                }

                return folder;
            }
        }

        private static string DriveFolder
        {
            get
            {
                string folder = Path.GetPathRoot(AsmFolder);
                // The root ends with the platform's separator, C:\ or /; a backslash added to / would
                // make a UNC-like path under Mono.
                if (!folder.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.OrdinalIgnoreCase))
                {
                    folder += Path.DirectorySeparatorChar;
                }

                return folder;
            }
        }

        /// <summary>
        /// Writes settings data to file
        /// </summary>
        /// <returns>True if saved to file</returns>
        public bool Save()
        {
            bool saved = true;
            try
            {
                // Any failure, such as a missing folder or a locked file, is reported as false and
                // no exception is thrown.
                XmlSerializer serializer = new XmlSerializer(_data.GetType());
                using (StreamWriter writer = new StreamWriter(FileName))
                {
                    serializer.Serialize(writer, _data);
                }
            }
            catch
            {
                saved = false;
            }

            return saved;
        }

        /// <summary>
        /// Reads the settings data from file.
        /// </summary>
        /// <returns>True if data found and could be set</returns>
        public bool Open()
        {
            bool found = false;
            try
            {
                // A missing file gives false without an exception, which makes the constructor
                // write the defaults.
                if (File.Exists(FileName))
                {
                    XmlSerializer serializer = new XmlSerializer(_data.GetType());
                    using (StreamReader reader = new StreamReader(FileName))
                    {
                        using (XmlTextReader xmlReader = new XmlTextReader(reader))
                        {
                            // External resolution is switched off, so the settings file cannot
                            // pull in external entities or DTDs.
                            xmlReader.XmlResolver = null;
                            // A root element that does not match DemoSettings leaves the current
                            // defaults in place and returns false.
                            if (serializer.CanDeserialize(xmlReader))
                            {
                                _data = (DemoSettings)serializer.Deserialize(xmlReader);
                                found = _data != null;
                            }
                        }
                    }
                }
            }
            catch
            {
                found = false;
            }

            return found;
        }
    }
}
