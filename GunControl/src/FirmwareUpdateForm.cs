/*
 * Lets the user pick a serial port and a hex firmware file, then passes both to a dsPIC30F
 * instance that does the transfer. On load, the form reads the saved firmware-check flag and port
 * from the shared AppSettings data and points the file box at the default firmware path. Update
 * checks both inputs, locks the controls, starts a marquee and calls Send with MessageEventHandler
 * as the progress callback. That handler logs each message until it sees IsDone, then unlocks the
 * controls and reports success or the error.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Talvevex.BootloaderPIC16;
using Talvevex.CFSoftware;

namespace GunControl {
    public partial class FirmwareUpdateForm : Telerik.WinControls.UI.RadForm {
        /// <summary>
        /// This one instance serves every Update click, and its Error text is read after Send fails
        /// to start.
        /// </summary>
        dsPIC30F dsPIC = new dsPIC30F();

        public FirmwareUpdateForm() {
            InitializeComponent();
            this.BackColor = AppContext.FormBackColor;
        }
        void FormPerfPCCPBootloader_Load(object sender, EventArgs e) {
            this.BackColor = AppContext.FormBackColor;

            //Get if we want to check that the firmware loaded is the same as the software
            checkBoxFirmware.CheckState = AppContext.Session.AppSettings.Data.CheckPerfUnitFirmware ? CheckState.Checked : CheckState.Unchecked;
            // The handler is hooked only after the saved state has been applied, so loading that
            // value does not fire it and pop up its message box.
            checkBoxFirmware.ToggleStateChanged += checkBoxFirmware_CheckStateChanged;
            checkBoxFirmware.ButtonElement.ToolTipText = "Check the box if you want the software to notify you that the ControlFire Board is not running the latest firmware.";
            buttonBrowse.ButtonElement.ToolTipText = "Selects a file.";
            textBox.Clear();

            //Set the firmware's file path name
            SetFileNamePath(FileManager.TitanDataPath + FileManager.PerfFirmwareFileName);

            //Populate the drop down list with its default values
            FillDefaultPort();
        }

        /// <summary>
        /// The list only ever holds PortSelectorForm.DefaultComPort. The saved port is shown only
        /// when it equals that entry. For example, with a default of COM1 and a saved COM3, the
        /// list holds COM1 and no text is set here.
        /// </summary>
        void FillDefaultPort() {
            string[] ports = { PortSelectorForm.DefaultComPort };
            comboBoxPort.Items.Clear();
            foreach (string item in ports) {
                comboBoxPort.Items.Add(item);
                if (item == AppContext.Session.AppSettings.Data.ComPort) {
                    comboBoxPort.Text = AppContext.Session.AppSettings.Data.ComPort;
                }
            }
        }
		
        /// <summary>
        /// Opening the list rebuilds it from scratch, so the single default entry is never
        /// duplicated.
        /// </summary>
        void comboBoxPort_Click(object sender, EventArgs e) => FillDefaultPort();

        void buttonUpdate_Click(object sender, EventArgs e) {
            if (!File.Exists(textBoxFileName.Text)) {
                MessageBox.Show("ERROR: You must first select a valid file.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (string.IsNullOrEmpty(comboBoxPort.Text)) {
                MessageBox.Show("ERROR: You must first select a COM port.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Inputs stay locked until the handler sees IsDone, or until Send fails to start,
            // which keeps a second run from starting on the same port.
            progressBar.Style = ProgressBarStyle.Marquee;
            progressBar.MarqueeAnimationSpeed = 25;
            buttonBrowse.Enabled = false;
            buttonUpdate.Enabled = false;
            checkBoxFirmware.Enabled = false;
            textBoxFileName.Enabled = false;
            comboBoxPort.Enabled = false;
            // The port is upper-cased and written into the shared settings before Send, so the
            // settings keep it even when Send fails to start.
            AppContext.Session.AppSettings.Data.ComPort = this.comboBoxPort.Text.ToUpperInvariant();
            // Send takes the port, the file path and the callback. A true return only means the
            // run began, and its progress and outcome arrive later through MessageEventHandler.
            if (!dsPIC.Send(AppContext.Session.AppSettings.Data.ComPort, this.textBoxFileName.Text, MessageEventHandler)) {
                // No final report follows, so the inputs are unlocked here.
                this.buttonBrowse.Enabled = true;
                this.buttonUpdate.Enabled = true;
                this.checkBoxFirmware.Enabled = true;
                this.textBoxFileName.Enabled = true;
                this.comboBoxPort.Enabled = true;
                this.progressBar.Style = ProgressBarStyle.Continuous;
                this.progressBar.MarqueeAnimationSpeed = 0;
                MessageBox.Show("ERROR: Could not start the bootloader. " + dsPIC.Error, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
		
        void MessageEventHandler(object sender, ProgressEventArgs e) {
            try {
                // Reports can arrive off the UI thread. The handler then re-runs itself through
                // Invoke, so every control access below happens on the thread that owns the
                // controls.
                if (textBox.InvokeRequired) {
                    EventHandler<ProgressEventArgs> method = new EventHandler<ProgressEventArgs>(MessageEventHandler);
                    this.Invoke(method, new object[] { method, e });
                } else if (e.IsDone) {
                    this.buttonBrowse.Enabled = true;
                    this.buttonUpdate.Enabled = true;
                    this.checkBoxFirmware.Enabled = true;
                    this.textBoxFileName.Enabled = true;
                    this.comboBoxPort.Enabled = true;

                    this.progressBar.Style = ProgressBarStyle.Continuous;
                    this.progressBar.MarqueeAnimationSpeed = 0;

                    if (string.IsNullOrEmpty(e.Message)) {
                        MessageBox.Show("The firmware was updated successfully! The system is ready for use.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        // The form closes only on success. After an error it stays open with the
                        // controls unlocked, so the user can retry.
                        this.Close();
                    } else {
                        MessageBox.Show("ERROR: Unable to update the firmware. " + e.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                // Update the textbox only if there is anything written to it...
                else if (!string.IsNullOrEmpty(e.Message)) {
                    // Progress text that is not final is appended one message per line to the
                    // read-only log.
                    this.textBox.AppendText(e.Message + Environment.NewLine);
                }
            } catch {
            }
        }
		
        void buttonBrowse_Click(object sender, EventArgs e) {
            using (OpenFileDialog dialog = new OpenFileDialog()) {
                dialog.DefaultExt = "hex";
                dialog.Filter = "ControlFire® Board Firmware|*.hex";
                dialog.Title = "Select HEX File";
                dialog.InitialDirectory = FileManager.TitanDataPath;
                // Cancelling the dialog leaves the current path as it was.
                if (dialog.ShowDialog() == DialogResult.OK) {
                    SetFileNamePath(dialog.FileName);
                }
            }
        }
		
        void SetFileNamePath(string path) {
            // A missing or empty path shows "File Not Found", which buttonUpdate_Click's file
            // check turns away.
            string fileName = ((!string.IsNullOrEmpty(path)) && File.Exists(path)) ? path : "File Not Found";
            this.textBoxFileName.Text = fileName;
            // The caret is placed just before the last character so the end of a long path stays
            // in view. For "File Not Found" (14 characters) it lands at 13. Length is never zero
            // here, because an empty path is replaced by that text.
            this.textBoxFileName.SelectionStart = this.textBoxFileName.Text.Length - 1;
            this.textBoxFileName.SelectionLength = 0;
        }
		
        void checkBoxFirmware_CheckStateChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs e) {
            // The setting changes on every toggle. Unchecking yields "will not check" in the
            // message.
            AppContext.Session.AppSettings.Data.CheckPerfUnitFirmware = checkBoxFirmware.CheckState == CheckState.Checked;
            string message = string.Format("The software will {0} check if the ControlFire® Board firmware is up to date.",
                AppContext.Session.AppSettings.Data.CheckPerfUnitFirmware ? "" : "not");
            MessageBox.Show(message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// The three hooked handlers are detached before the designer's components are disposed.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                checkBoxFirmware.ToggleStateChanged -= checkBoxFirmware_CheckStateChanged;
                buttonBrowse.Click -= buttonBrowse_Click;
                buttonUpdate.Click -= buttonUpdate_Click;
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    }
}
