/*
 * Lets the user pick a COM port and checks that a ControlFire board answers a revision query on
 * it. The chosen port name is stored in the session settings. Loading the form clears the stored
 * port and fills the list with the default port. Open queries the selected port: on success it
 * saves the port, keeps the revision and closes the form; on failure it clears the stored port.
 * Auto detect runs the Open handler for each listed item and stops at the first one that sets the
 * stored port, since a non-empty stored port is the success signal these handlers share.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

using Telerik.WinControls.UI;

using Talvevex.Communication;
using Talvevex.CFSoftware;

#endregion Using Directives

namespace GunControl
{
	public partial class PortSelectorForm : RadForm
	{
        public PortSelectorForm()
        {
            InitializeComponent();
            BackColor = AppContext.ColorGreen;
        }

        /// <summary>
        /// Firmware revision from the last query, exposed through Revision; it is reset to "0.0" at
        /// the start of each Open attempt.
        /// </summary>
        private string revision = "0.0";

        public string Revision
        {
            get { return revision; }
        }

        private void FormPortSelector_Load(object sender, EventArgs e)
        {
            AppContext.Session.AppSettings.Data.ComPort = "";
            // The stored port was just cleared, so the default item is not preselected and the
            // user must pick it before Open.
            FillDefaultPort();

            buttonItemOpen.ButtonElement.ToolTipText = "Opens a COM port and connects to the ControlFire® Board";
            buttonItemAutoDetect.ButtonElement.ToolTipText = "Scans the system for available COM ports";
        }

        private void FillDefaultPort()
        {
            comboBoxPorts.Items.Clear();
            // Text and value are both the port name; Open casts the value back to string.
            RadListDataItem radListDataItem = new RadListDataItem(DefaultComPort, DefaultComPort);
            comboBoxPorts.Items.Add(radListDataItem);
            if (DefaultComPort == AppContext.Session.AppSettings.Data.ComPort)
            {
                comboBoxPorts.SelectedItem = radListDataItem;
            }
        }

        public const string DefaultComPort = "COM3";
        private const string driverFTDI = "FTDI";

        private void buttonItemOpen_Click(object sender, EventArgs e)
        {
            buttonAutoDetect.HideDropDown();
            revision = "0.0";

            Cursor.Current = Cursors.WaitCursor;

            if (comboBoxPorts.SelectedItem == null)
            {
                MessageBox.Show("Select a valid port.", "Invalid Parameter", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                comboBoxPorts.Text = "";
                AppContext.Session.AppSettings.Data.ComPort = "";
            }
            else
            {
                // The query fills revision through its out argument and returns whether the board
                // answered.
                string comPortName = (string) comboBoxPorts.SelectedItem.Value;

                QueryPerfUnitRevision queryPerfUnitRevision = new QueryPerfUnitRevision();
                if (queryPerfUnitRevision.Start(comPortName, out revision))
                {
                    AppContext.Session.AppSettings.Data.ComPort = comPortName;
                    Close();
                }
                else
                {
                    // A null sender marks a call from auto detect, which gives one summary message
                    // instead of one per port and has already cleared the stored port.
                    if (sender != null)
                    {
                        MessageBox.Show(TextFormatter.Format("Cannot query the ControlFire® Board firmware. Port {0} is not responding.\n\n{1}", comPortName, queryPerfUnitRevision.Error), "Query ControlFire Board Firmware", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        comboBoxPorts.Text = "";
                        AppContext.Session.AppSettings.Data.ComPort = "";
                    }
                }
            }

            Thread.Sleep(100);
            Cursor.Current = Cursors.Default;
        }

        private Dictionary<string, string> vids = new Dictionary<string, string>(); 

        private void buttonItemAutoDetect_Click(object sender, EventArgs e)
        {
            AppContext.Session.AppSettings.Data.ComPort = "";

            FillDefaultPort();

            // Refresh repaints at once, because the scan runs on the UI thread and no messages are
            // processed until it ends.
            buttonAutoDetect.Enabled = false;
            buttonAutoDetect.Refresh();

            // As filled by FillDefaultPort the list holds one item, so this loop tries only the
            // default port.
            foreach (RadListDataItem item in comboBoxPorts.Items)
            {
                comboBoxPorts.SelectedItem = item;
                comboBoxPorts.Refresh();

                buttonItemOpen_Click(null, EventArgs.Empty);
                if (!string.IsNullOrEmpty(AppContext.Session.AppSettings.Data.ComPort))
                {
                    break;
                }
            }

            buttonAutoDetect.Enabled = true;
            buttonAutoDetect.Refresh();

            if (string.IsNullOrEmpty(AppContext.Session.AppSettings.Data.ComPort))
            {
                MessageBox.Show("Could not detect a ControlFire® Board.\nPlease check the USB cable and make sure that the board is powered up.\nWhen using the Contoso Shooting PS, make sure you are in ARM CF mode.", "Auto Detect", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                Close();
            }
        }

        private void comboBoxPorts_ItemsChanged(object sender, EventArgs e)
        {
            FillDefaultPort();
        }

        private void comboBoxPorts_SelectedIndexChanged(object sender, Telerik.WinControls.UI.Data.PositionChangedEventArgs e)
        {
            try
            {
                // A position outside the list, such as -1 after the items are cleared, throws here
                // and is ignored, which leaves the selection as it was.
                comboBoxPorts.SelectedItem = comboBoxPorts.Items[e.Position];
            }
            catch
            {
            }
        }
	}
}
