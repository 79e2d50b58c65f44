/*
 * Sets up and maintains the program's data folder on the drive that holds the executable, and
 * offers small file helpers. Install creates the data, default job and plot folders, and makes
 * sure the job folder and its wireline settings file exist. It copies the license, manuals and
 * firmware images from the executable's folder over any older copies. On a version upgrade it
 * refreshes the default wireline settings and raises low delta current limits. It changes only the
 * in-memory AppSettings passed in, leaving saving to the caller. Errors appear as message boxes
 * rather than exceptions, and the copy and rename helpers report failure as false.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Reflection;
using System.Diagnostics;
using Talvevex.Communication;

namespace Talvevex.CFSoftware
{
    public class FileManager
    {
        public const string LicenseFileName = "TitanSoftwareLicenseAgreement.htm";
        public const string TroubleshootingFileName = "Controlfire_Troubleshooting_Guide.pdf";
        public const string UserManualFileName = "ControlFire_User_Manual.pdf";
        /// <summary>
        /// Set by hand next to PerfFirmwareFileName, whose name carries the same version; nothing
        /// here derives one from the other.
        /// </summary>
        public const float PerfFirmwareVersion = 6.2f;
        public const string PerfFirmwareFileName = "ControlFire Board Firmware v.6.2.hex";
        public const string SPSFirmwareFileName = "Shooting PS Board Firmware v.1.21.hex";
        public const string WLSettingsFileName = "WscSettings.xml";
        /// <summary>
        /// Static fields initialize in declaration order, so Version is ready before AppGuiVersion
        /// reads it.
        /// </summary>
        public static readonly string Version = "Demo ControlFire Software v. " + AssemblyVersion;
        public static readonly string AppGuiVersion = Version + " - GUI";
        /// <summary>
        /// Computed once from the executable's location, and ends with a separator, which the
        /// string concatenations below depend on.
        /// </summary>
        public static readonly string TitanDataPath = Path.Combine(AssemblyDrive, "DemoTitanData\\");
        
        public const string DefaultFolder = "Default";
        public const string VIPlotsFolder = "VIPlots";
        
        internal static void Install(AppSettings appSettings)
        {
            try
            {
                bool newWscSettings = false;
                string defaultPath = Path.Combine(TitanDataPath, DefaultFolder);
                string defaultWscSettings = Path.Combine(defaultPath, WLSettingsFileName);
                string plotPath = TitanDataPath + VIPlotsFolder;
                if (!Directory.Exists(TitanDataPath))
                {
                    Directory.CreateDirectory(TitanDataPath);
                }
                if (!Directory.Exists(defaultPath))
                {
                    Directory.CreateDirectory(defaultPath);
                }
                if (!Directory.Exists(plotPath))
                {
                    Directory.CreateDirectory(plotPath);
                }

                // Copied only when missing, so edits to the default settings survive restarts
                // until a version upgrade overwrites them below.
                if (!File.Exists(defaultWscSettings))
                {
                    File.Copy(AssemblyPath + WLSettingsFileName, defaultWscSettings);
                    newWscSettings = true;
                }
                // An empty job folder falls back to the default folder; a different folder that
                // exists is kept, and one that is missing is reset with a message.
                if (string.IsNullOrEmpty(appSettings.JobFolderPath))
                {
                    appSettings.JobFolderPath = defaultPath;
                }
                else if (appSettings.JobFolderPath != defaultPath)
                {
                    if (!Directory.Exists(appSettings.JobFolderPath))
                    {
                        string message = TextFormatter.Format("The Job Folder {0} does not exist. The software will default to {1}.", appSettings.JobFolderPath, defaultPath);
                        // Builds the same string as defaultPath.
                        appSettings.JobFolderPath = TitanDataPath + DefaultFolder;
                        MessageBox.Show(message, "Job Folder Settings", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        string wscSettings = appSettings.JobFolderPath + "\\" + WLSettingsFileName;
                        if (!File.Exists(wscSettings))
                        {
                            string message = TextFormatter.Format("The Job Folder {0} is missing the settings file. The software will use the default settings.", appSettings.JobFolderPath);
                            MessageBox.Show(message, "Job Folder Settings", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            // Copies the shipped settings from the executable's folder into the
                            // job folder, after the message box closes.
                            File.Copy(AssemblyPath + WLSettingsFileName, wscSettings);
                        }
                    }
                }
                // license file
                string srcName = AssemblyPath + LicenseFileName;
                string dstName = TitanDataPath + LicenseFileName;

                // Each of these copies overwrites the destination. A missing source file throws,
                // which skips every later step of Install, including the version check and
                // Logger.DefaultPath.
                File.Copy(srcName, dstName, true);

                // user manual file
                srcName = AssemblyPath + UserManualFileName;
                dstName = TitanDataPath + UserManualFileName;
                File.Copy(srcName, dstName, true);
                // troubleshooting manual file
                srcName = AssemblyPath + TroubleshootingFileName;
                dstName = TitanDataPath + TroubleshootingFileName;
                File.Copy(srcName, dstName, true);
                // firmware file
                srcName = AssemblyPath + PerfFirmwareFileName;
                dstName = TitanDataPath + PerfFirmwareFileName;
                File.Copy(srcName, dstName, true);

                // SPS firmware file
                srcName = AssemblyPath + SPSFirmwareFileName;
                dstName = TitanDataPath + SPSFirmwareFileName;
                File.Copy(srcName, dstName, true);
                bool overwriteWscSettings = false;
                decimal temp;
                // The version is stored as a decimal that keeps its digits ("1.10" stays 1.10),
                // but is compared part by part as major.minor, so "1.10" ranks above "1.9"; a
                // whole number such as the default 0 is read as minor 0.
                if (decimal.TryParse(AssemblyVersion, System.Globalization.NumberStyles.Number, TextFormatter.TextFormat, out temp))
                {
                    string storedVersion = appSettings.Version.ToString(TextFormatter.TextFormat);
                    // For example, a stored 0 becomes "0.0", which is below an assembly "3.4", so
                    // the upgrade runs and Version becomes 3.4; on the next start "3.4" is not
                    // below "3.4" and nothing is overwritten.
                    overwriteWscSettings = (new Version(storedVersion.Contains(".") ? storedVersion : storedVersion + ".0") < new Version(AssemblyVersion));
                    if (overwriteWscSettings)
                    {
                        appSettings.Version = temp;
                        // Skipped when the default settings file was just copied this run, since
                        // that copy is already the shipped one.
                        if (!newWscSettings)
                        {
                            srcName = AssemblyPath + WLSettingsFileName;
                            dstName = TitanDataPath + "Default\\" + WLSettingsFileName;
                            File.Copy(srcName, dstName, true);
                        }
                        int minRegSwitchDeltaCurrent = new GunNode().DefaultDeltaCurrentLimit;
                        int minReleaseToolDeltaCurrent = new ReleaseToolBallisticNode().DefaultDeltaCurrentLimit;
                        // Raises limits that are below the node defaults and leaves higher ones
                        // alone; this happens only on an upgrade, not at every start.
                        if (appSettings.RegularSwitchesDeltaCurrent < minRegSwitchDeltaCurrent)
                        {
                            appSettings.RegularSwitchesDeltaCurrent = minRegSwitchDeltaCurrent;
                        }
                        if (appSettings.ReleaseToolBallisticDeltaCurrent < minReleaseToolDeltaCurrent)
                        {
                            appSettings.ReleaseToolBallisticDeltaCurrent = minReleaseToolDeltaCurrent;
                        }
                    }
                }
                // Reached only when every step above succeeded.
                Logger.DefaultPath = defaultPath;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Job Folder Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Copies then deletes instead of moving, so an existing destination is overwritten. If the
        /// delete fails the result is false, although the copy is already in place.
        /// </summary>
        public static bool RenameFile(string sourceFileName, string destFileName)
        {
            bool result = true;
            try
            {
                File.Copy(sourceFileName, destFileName, true);
                File.Delete(sourceFileName);
            }
            catch
            {
                result = false;
            }
            return result;
        }

        public static bool CopyJobHistory(string gsiName, string sourceFolder, string destFolder)
        {
            bool result = true;
            try
            {
                string srcPath = Path.Combine(sourceFolder, gsiName);
                string desPath = Path.Combine(destFolder, gsiName);
                // The .gsi file is required; if it is missing the copy throws and the method
                // returns false. The .old, .txt and .log files are copied only when present.
                File.Copy(srcPath + ".gsi", desPath + ".gsi", true);
                if (File.Exists(srcPath + ".gsi.old"))
                {
                    File.Copy(srcPath + ".gsi.old", desPath + ".gsi.old", true);
                }
                if (File.Exists(srcPath + ".txt"))
                {
                    File.Copy(srcPath + ".txt", desPath + ".txt", true);
                }
                if (File.Exists(srcPath + ".log"))
                {
                    File.Copy(srcPath + ".log", desPath + ".log", true);
                }
                DirectoryInfo directoryInfo = new DirectoryInfo(sourceFolder);
                // Plot files are named <job>_<tool>_<plot>.csv (ToolString.GetCsvFileName); the
                // underscore keeps other jobs whose names start with the same text out.
                FileInfo[] fileInfoCollection = directoryInfo.GetFiles(gsiName + "_*.csv");
                foreach (FileInfo f in fileInfoCollection)
                {
                    f.CopyTo(destFolder + "\\" + f.Name, true);
                }
            }
            catch
            {
                // Files copied before a failure stay in the destination folder.
                result = false;
            }
            return result;
        }
        public static void OpenFile(string fileName)
        {
            try
            {
                // Process.Start with a file name opens it in the application the shell associates
                // with its type; a failure becomes a message box rather than an exception.
                System.Diagnostics.Process.Start(fileName);
            }
            catch (Exception e)
            {
                string msg = TextFormatter.Format("Cannot open file {0}.\n{1}", fileName, e.Message);
                MessageBox.Show(msg, "Open File Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public static string AssemblyVersion
        {
            get
            {
                System.Version version = Assembly.GetExecutingAssembly().GetName().Version;
                string ver = TextFormatter.Format("{0}.{1}", version.Major, version.Minor);
                return ver;
            }
        }

        public static string AssemblyPath
        {
            get
            {
                string path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                // Guarantees a trailing backslash so file names can be appended directly.
                if (!path.EndsWith("\\", StringComparison.OrdinalIgnoreCase))
                {
                    path += "\\";
                }
                return path;
            }
        }

        public static string AssemblyDrive
        {
            get
            {
                string drive = Path.GetPathRoot(AssemblyPath);
                // The root ends with the platform's separator, C:\ or /; a backslash added to /
                // would make a UNC-like path under Mono.
                if (!drive.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.OrdinalIgnoreCase))
                {
                    drive += Path.DirectorySeparatorChar;
                }
                return drive;
            }
        }
    }
}
