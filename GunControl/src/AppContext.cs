using System;
using System.Drawing;
using System.Globalization;
using System.Net;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Talvevex.CFSoftware;
using Talvevex.Communication;

namespace GunControl
{
    /// <summary>
    /// Objects and colours shared by every form of the application. Declared in namespace
    /// GunControl so that it wins over System.AppContext.
    /// </summary>
    public static class AppContext
    {
        /// <summary>
        /// The one session of the application; it loads the settings and installs the data folder
        /// before the demo server reads its own settings there.
        /// </summary>
        public static readonly ControlFire Session = new ControlFire();

        /// <summary>
        /// The virtual Perf board, served on this machine only. MainForm starts and stops it.
        /// </summary>
        public static DemoPerfTcpServer TestServer { get; private set; } = NewTestServer();

        /// <summary>
        /// The board the error simulator injects its faults into, which is the served board.
        /// </summary>
        public static DemoPerfTcpServer Device
        {
            get { return TestServer; }
        }

        public static SpsDataDisplay DataDisplay { get; set; }

        /// <summary>
        /// The background colour of the forms; the licence agreement form reads it as GradientColor2.
        /// </summary>
        public static readonly Color FormBackColor = Color.FromArgb(219, 231, 245);
        public static readonly Color GradientColor2 = FormBackColor;
        public static readonly Color ColorGreen = Color.FromArgb(222, 240, 222);

        /// <summary>
        /// The TCP port of the virtual board comes from DemoSettings.xml, so a changed port takes a
        /// new server.
        /// </summary>
        private static DemoPerfTcpServer NewTestServer()
        {
            return new DemoPerfTcpServer(IPAddress.Loopback.ToString(), new DemoSettingsFile().Data.PortNumber);
        }

        public static void RestartTestServer()
        {
            TestServer.Stop();
            TestServer = NewTestServer();
            TestServer.Start();
        }

        /// <summary>
        /// Asks for a number; true only when the entry is a number within min and max.
        /// </summary>
        public static bool QueryUserForDoubleValue(string caption, double min, double max, out double value)
        {
            string text = Interaction.InputBox(TextFormatter.Format("Enter the maximum {0} ({1} to {2}):", caption, min, max),
                                               "Set Max " + caption, "", -1, -1);
            bool isValid = double.TryParse(text, NumberStyles.Float, TextFormatter.TextFormat, out value) && value >= min && value <= max;
            // An empty entry is a cancel and is not reported.
            if (!isValid && !string.IsNullOrEmpty(text))
            {
                MessageBox.Show(TextFormatter.Format("Enter a number from {0} to {1}.", min, max), "Set Max " + caption,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return isValid;
        }

        /// <summary>
        /// Finds the open form that shows the given document; such a form keeps the document's path
        /// in its Tag.
        /// </summary>
        public static bool DocumentOpen(string path, out Form form)
        {
            form = null;
            foreach (Form f in Application.OpenForms)
            {
                if (string.Equals(f.Tag as string, path, StringComparison.OrdinalIgnoreCase))
                {
                    form = f;
                }
            }
            return form != null;
        }
    }
}
