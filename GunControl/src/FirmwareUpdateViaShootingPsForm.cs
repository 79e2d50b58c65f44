/*
 * Sends a firmware HEX file to the ControlFire Board over a serial port with the dsPIC30F
 * bootloader, while an icon shows whether the Shooting PS panel's arm knob is in the required
 * state. FormLoad restores the notification setting and default file, fills the port list and
 * starts a 250 ms timer that polls panel data for that icon. ButtonUpdate_Click checks the file
 * and port, locks the inputs, saves the port and starts the bootloader. Its progress reports
 * arrive on another thread and are passed to the UI thread, where they add log lines until the
 * final report unlocks the inputs and shows the outcome.
 */
using System;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Windows.Forms;
using Talvevex.CFSoftware;
using Telerik.WinControls.UI;

namespace GunControl
{
    /// <summary>
    /// Updates the ControlFire Board firmware while the board is reached through the Shooting PS
    /// panel; the Arm knob must be at ARM CF.
    /// </summary>
    public class FirmwareUpdateViaShootingPsForm : RadForm
    {
        /// <summary>
        /// Container for the timer, so disposing it in Dispose also disposes the timer.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Telerik.WinControls.Themes.Office2010BlueTheme office2010BlueTheme1;
        private RadButton buttonUpdate;
        private RadButton buttonBrowse;
        private RadTextBox textBoxFileName;
        private RadGroupBox groupInstructions;
        private RichTextBox textBoxInstructions;
        private RadLabel labelFileName;
        private RadTextBox textBox;
        private Telerik.WinControls.Themes.Office2010BlueTheme office2010BlueTheme2;
        private RadLabel labelLog;
        private PictureBox pictureBox1;
        private RadLabel labelPort;
        private RadDropDownList comboBoxPort;
        private RadCheckBox checkBoxFirmware;
        private ProgressBar progressBar;
        private PictureBox pictureBoxArm;
        private Timer timer;
        /// <summary>
        /// A single bootloader instance serves every Update click for the life of the form, and its
        /// Error text is shown when Send returns false.
        /// </summary>
        private Talvevex.BootloaderPIC16.dsPIC30F bootloader = new Talvevex.BootloaderPIC16.dsPIC30F();
        public FirmwareUpdateViaShootingPsForm()
        {
            InitializeComponent();
        }
        private void FormLoad(object sender, EventArgs e)
        {
            this.BackColor = AppContext.FormBackColor;
            checkBoxFirmware.CheckState = AppContext.Session.AppSettings.Data.CheckPerfUnitFirmware ? CheckState.Checked : CheckState.Unchecked;
            // The handler is attached only after the initial state is set, so loading the saved
            // setting never raises the confirmation message box.
            checkBoxFirmware.ToggleStateChanged += CheckBoxFirmware_ToggleStateChanged;
            checkBoxFirmware.ButtonElement.ToolTipText = "Check the box if you want the software to notify you that the ControlFire Board is not running the latest firmware.";
            buttonUpdate.ButtonElement.ToolTipText = "Updates the firmware.";
            buttonBrowse.ButtonElement.ToolTipText = "Selects a file.";
            // The log box is emptied each time the form loads, so it holds only lines from this
            // opening of the dialog.
            textBox.Clear();
            // The default path is the data folder and PerfFirmwareFileName joined by plain
            // concatenation, so one of the two must supply the path separator for the file to be
            // found.
            SetFileName(FileManager.TitanDataPath + FileManager.PerfFirmwareFileName);
            RefreshPorts();
            // This is a Windows Forms timer, so Tick runs on the UI thread and Timer_Tick can set
            // pictureBoxArm without Invoke.
            timer.Start();
        }
        private void RefreshPorts()
        {
            // GetPortNames lists the serial ports present right now, and with none the list stays
            // empty.
            string[] portNames = System.IO.Ports.SerialPort.GetPortNames();
            comboBoxPort.Items.Clear();
            foreach (string port in portNames)
            {
                comboBoxPort.Items.Add(port);
                // The saved port is selected only if it is still present. The match is
                // case-sensitive, and the saved value is stored in upper case.
                if (port == AppContext.Session.AppSettings.Data.ComPort) comboBoxPort.Text = AppContext.Session.AppSettings.Data.ComPort;
            }
        }
        /// <summary>
        /// The list is rebuilt on each click, so ports plugged in after the form opened become
        /// selectable.
        /// </summary>
        private void ComboBoxPort_Click(object sender, EventArgs e)
        {
            RefreshPorts();
        }
        private void ButtonUpdate_Click(object sender, EventArgs e)
        {
            // The file is checked before the port, so with both missing only the file error
            // appears.
            if (!File.Exists(textBoxFileName.Text))
            {
                MessageBox.Show("ERROR: You must first select a valid file.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (string.IsNullOrEmpty(comboBoxPort.Text))
            {
                MessageBox.Show("ERROR: You must first select a COM port.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // The inputs stay locked from here until a final progress report arrives, or until
            // the bootloader fails to start.
            progressBar.Style = ProgressBarStyle.Marquee;
            // Marquee style shows ongoing activity without a percentage, and the speed value is
            // the animation update interval in milliseconds.
            progressBar.MarqueeAnimationSpeed = 25;
            buttonBrowse.Enabled = false;
            buttonUpdate.Enabled = false;
            checkBoxFirmware.Enabled = false;
            textBoxFileName.Enabled = false;
            comboBoxPort.Enabled = false;
            // The chosen port is saved before sending, so it is selected next time even if the
            // update fails.
            AppContext.Session.AppSettings.Data.ComPort = comboBoxPort.Text.ToUpperInvariant();
            if (!bootloader.Send(AppContext.Session.AppSettings.Data.ComPort, textBoxFileName.Text, Bootloader_Progress))
            {
                // No final report follows, so the inputs are unlocked here.
                buttonBrowse.Enabled = true;
                buttonUpdate.Enabled = true;
                checkBoxFirmware.Enabled = true;
                textBoxFileName.Enabled = true;
                comboBoxPort.Enabled = true;
                // Continuous style with speed 0 stops the marquee, as the final progress report
                // also does.
                progressBar.Style = ProgressBarStyle.Continuous;
                progressBar.MarqueeAnimationSpeed = 0;
                MessageBox.Show("ERROR: Could not start the bootloader. " + bootloader.Error, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// The bootloader reports from its own thread. When called off the UI thread, this
        /// re-enters itself through Invoke so every control change happens on the UI thread.
        /// </summary>
        private void Bootloader_Progress(object sender, Talvevex.BootloaderPIC16.ProgressEventArgs e)
        {
            // Any exception while handling a report, such as one from Invoke once the form's
            // handle is gone, is caught and ignored, so that report is lost without notice.
            try
            {
                if (textBox.InvokeRequired)
                {
                    // The delegate itself is passed as the sender argument; this handler never
                    // reads sender, so only e matters.
                    EventHandler<Talvevex.BootloaderPIC16.ProgressEventArgs> d = new EventHandler<Talvevex.BootloaderPIC16.ProgressEventArgs>(Bootloader_Progress);
                    // Invoke blocks the reporting thread until the UI has handled this report, so
                    // log lines appear in the order they were sent.
                    this.Invoke(d, new object[] { d, e });
                }
                else
                {
                    // A report with IsDone ends the run. An empty Message means success, and any
                    // other text is the failure reason.
                    if (e.IsDone)
                    {
                        // These re-enable the controls that ButtonUpdate_Click disabled when the
                        // update started.
                        buttonBrowse.Enabled = true;
                        buttonUpdate.Enabled = true;
                        checkBoxFirmware.Enabled = true;
                        textBoxFileName.Enabled = true;
                        comboBoxPort.Enabled = true;
                        progressBar.Style = ProgressBarStyle.Continuous;
                        progressBar.MarqueeAnimationSpeed = 0;
                        if (string.IsNullOrEmpty(e.Message))
                        {
                            MessageBox.Show("The firmware was updated successfully! The system is ready for use.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            // Only a successful update closes the form. After a failure the form
                            // stays open with the inputs unlocked so the operator can try again.
                            this.Close();
                        }
                        else
                        {
                            MessageBox.Show("ERROR: Unable to update the firmware. " + e.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    else
                    {
                        // Reports that are not final only add to the log, and empty messages are
                        // dropped.
                        if (!string.IsNullOrEmpty(e.Message))
                        {
                            // Each line is added at the end of the log, which is cleared only when
                            // the form loads.
                            textBox.AppendText(e.Message + Environment.NewLine);
                        }
                    }
                }
            }
            catch
            {
            }
        }
        private void ButtonBrowse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                // The filter offers only .hex files and the dialog starts in the data folder;
                // cancelling leaves the current file name unchanged.
                dialog.DefaultExt = "hex";
                dialog.Filter = "ControlFire® Board Firmware|*.hex";
                dialog.Title = "Select HEX File";
                dialog.InitialDirectory = FileManager.TitanDataPath;
                if (dialog.ShowDialog() == DialogResult.OK)
                    SetFileName(dialog.FileName);
            }
        }
        private void SetFileName(string path)
        {
            // A missing or empty path shows placeholder text instead of the path, which
            // ButtonUpdate_Click's file check turns away.
            string fileName = !string.IsNullOrEmpty(path) && System.IO.File.Exists(path) ? path : "File Not Found";
            textBoxFileName.Text = fileName;
            // This puts the caret at the end of the text, so the file name end of a long path
            // stays visible.
            textBoxFileName.SelectionStart = textBoxFileName.Text.Length - 1;
            textBoxFileName.SelectionLength = 0;
        }
        private void CheckBoxFirmware_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            // The flag is changed in memory only; this handler does not call AppSettings.Save.
            AppContext.Session.AppSettings.Data.CheckPerfUnitFirmware = checkBoxFirmware.CheckState == CheckState.Checked;
            // With notification on, the empty argument leaves a double space in the message.
            string message = string.Format("The software will {0} check if the ControlFire® Board firmware is up to date.", AppContext.Session.AppSettings.Data.CheckPerfUnitFirmware ? "" : "not");
            MessageBox.Show(message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        private void Timer_Tick(object sender, EventArgs e)
        {
            // The timer is paused during the check, so the next tick comes 250 ms after this one
            // finishes.
            timer.Stop();
            // GetPanelData is called on the UI thread each tick, so the form does not respond
            // while it runs.
            Talvevex.CFSoftware.SPSPanelData panelData = AppContext.DataDisplay.GetPanelData();
            if (panelData != null)
            {
                // The icon shows Pass only when the arm knob is in ArmRemote. If no panel data is
                // available, the previous image is kept.
                pictureBoxArm.Image = (panelData.ArmKnobState == Talvevex.CFSoftware.ArmKnobState.ArmRemote) ? ButtonImages.Pass : ButtonImages.Fail;
            }
            timer.Start();
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // These detach the handlers attached in FormLoad and InitializeComponent before
                // the components are disposed.
                checkBoxFirmware.ToggleStateChanged -= CheckBoxFirmware_ToggleStateChanged;
                buttonBrowse.Click -= ButtonBrowse_Click;
                buttonUpdate.Click -= ButtonUpdate_Click;
                timer.Tick -= Timer_Tick;
                // Disposing components also disposes the timer created with it in
                // InitializeComponent.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Designer layout. The button, port list, timer and Load handlers are wired here, while
        /// ToggleStateChanged is wired in FormLoad. The timer interval of 250 ms sets how often the
        /// arm icon is polled, and the progress bar starts in Continuous style with its marquee
        /// stopped.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FirmwareUpdateViaShootingPsForm));
            office2010BlueTheme1 = new Telerik.WinControls.Themes.Office2010BlueTheme();
            buttonUpdate = new RadButton();
            buttonBrowse = new RadButton();
            textBoxFileName = new RadTextBox();
            groupInstructions = new RadGroupBox();
            pictureBoxArm = new PictureBox();
            textBoxInstructions = new RichTextBox();
            labelFileName = new RadLabel();
            textBox = new RadTextBox();
            office2010BlueTheme2 = new Telerik.WinControls.Themes.Office2010BlueTheme();
            labelLog = new RadLabel();
            labelPort = new RadLabel();
            comboBoxPort = new RadDropDownList();
            checkBoxFirmware = new RadCheckBox();
            progressBar = new ProgressBar();
            timer = new Timer(components);
            pictureBox1 = new PictureBox();
            ((System.ComponentModel.ISupportInitialize)(buttonUpdate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(buttonBrowse)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(textBoxFileName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(groupInstructions)).BeginInit();
            groupInstructions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(pictureBoxArm)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(labelFileName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(textBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(labelLog)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(labelPort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(comboBoxPort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(checkBoxFirmware)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonUpdate
            // 
            buttonUpdate.Font = new System.Drawing.Font("Segoe UI", 9F);
            buttonUpdate.Location = new System.Drawing.Point(390, 586);
            buttonUpdate.Name = "buttonUpdate";
            buttonUpdate.Size = new System.Drawing.Size(85, 32);
            buttonUpdate.TabIndex = 9;
            buttonUpdate.Text = "&Update";
            buttonUpdate.TextWrap = true;
            buttonUpdate.ThemeName = "Office2010Blue";
            buttonUpdate.Click += new System.EventHandler(ButtonUpdate_Click);
            // 
            // buttonBrowse
            // 
            buttonBrowse.Font = new System.Drawing.Font("Segoe UI", 12F);
            buttonBrowse.Location = new System.Drawing.Point(450, 192);
            buttonBrowse.Name = "buttonBrowse";
            buttonBrowse.Size = new System.Drawing.Size(25, 23);
            buttonBrowse.TabIndex = 5;
            buttonBrowse.Text = "&..";
            buttonBrowse.ThemeName = "Office2010Blue";
            buttonBrowse.Click += new System.EventHandler(ButtonBrowse_Click);
            // 
            // textBoxFileName
            // 
            textBoxFileName.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            textBoxFileName.Location = new System.Drawing.Point(108, 192);
            textBoxFileName.Name = "textBoxFileName";
            textBoxFileName.ReadOnly = true;
            textBoxFileName.Size = new System.Drawing.Size(336, 23);
            textBoxFileName.TabIndex = 4;
            textBoxFileName.TabStop = false;
            textBoxFileName.ThemeName = "Office2010Blue";
            // 
            // groupInstructions
            // 
            groupInstructions.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            groupInstructions.Controls.Add(pictureBoxArm);
            groupInstructions.Controls.Add(textBoxInstructions);
            groupInstructions.Font = new System.Drawing.Font("Segoe UI", 12F);
            groupInstructions.HeaderText = "Instructions (follow order shown)";
            groupInstructions.Location = new System.Drawing.Point(17, 6);
            groupInstructions.Name = "groupInstructions";
            groupInstructions.Size = new System.Drawing.Size(458, 136);
            groupInstructions.TabIndex = 0;
            groupInstructions.TabStop = false;
            groupInstructions.Text = "Instructions (follow order shown)";
            groupInstructions.ThemeName = "ControlDefault";
            // 
            // pictureBoxArm
            // 
            pictureBoxArm.Image = ButtonImages.Fail;
            pictureBoxArm.Location = new System.Drawing.Point(229, 69);
            pictureBoxArm.Name = "pictureBoxArm";
            pictureBoxArm.Size = new System.Drawing.Size(18, 18);
            pictureBoxArm.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            pictureBoxArm.TabIndex = 17;
            pictureBoxArm.TabStop = false;
            // 
            // textBoxInstructions
            // 
            textBoxInstructions.BackColor = System.Drawing.SystemColors.Control;
            textBoxInstructions.BorderStyle = System.Windows.Forms.BorderStyle.None;
            textBoxInstructions.Font = new System.Drawing.Font("Segoe UI", 11.25F);
            textBoxInstructions.Location = new System.Drawing.Point(6, 28);
            textBoxInstructions.Name = "textBoxInstructions";
            textBoxInstructions.ReadOnly = true;
            textBoxInstructions.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            textBoxInstructions.Size = new System.Drawing.Size(448, 98);
            textBoxInstructions.TabIndex = 0;
            textBoxInstructions.TabStop = false;
            textBoxInstructions.Text = "1. Select the COM port.\n2. Turn the Drum knob to SAFE.\n3. Turn the Arm knob to AR" +
                "M CF.\n4. Turn the Drum knob to DRUM 1 or DRUM 2.\n5. Click the Update button with" +
                "in the first 3 seconds.";
            // 
            // labelFileName
            // 
            labelFileName.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            labelFileName.Location = new System.Drawing.Point(17, 193);
            labelFileName.Name = "labelFileName";
            labelFileName.Size = new System.Drawing.Size(85, 21);
            labelFileName.TabIndex = 3;
            labelFileName.Text = "Firmware file:";
            labelFileName.ThemeName = "Office2010Blue";
            // 
            // textBox
            // 
            textBox.AutoSize = false;
            textBox.BackColor = System.Drawing.Color.White;
            textBox.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            textBox.ForeColor = System.Drawing.SystemColors.ControlText;
            textBox.Location = new System.Drawing.Point(17, 460);
            textBox.Multiline = true;
            textBox.Name = "textBox";
            textBox.ReadOnly = true;
            textBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            textBox.Size = new System.Drawing.Size(458, 82);
            textBox.TabIndex = 7;
            textBox.TabStop = false;
            textBox.ThemeName = "Office2010Blue";
            // 
            // labelLog
            // 
            labelLog.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            labelLog.Location = new System.Drawing.Point(20, 435);
            labelLog.Name = "labelLog";
            labelLog.Size = new System.Drawing.Size(32, 21);
            labelLog.TabIndex = 6;
            labelLog.Text = "Log:";
            labelLog.ThemeName = "Office2010Blue";
            // 
            // labelPort
            // 
            labelPort.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            labelPort.Location = new System.Drawing.Point(20, 156);
            labelPort.Name = "labelPort";
            labelPort.Size = new System.Drawing.Size(34, 21);
            labelPort.TabIndex = 1;
            labelPort.Text = "Port:";
            labelPort.ThemeName = "Office2010Blue";
            // 
            // comboBoxPort
            // 
            comboBoxPort.AutoCompleteDisplayMember = null;
            comboBoxPort.AutoCompleteValueMember = null;
            comboBoxPort.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            comboBoxPort.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            comboBoxPort.Location = new System.Drawing.Point(108, 155);
            comboBoxPort.Name = "comboBoxPort";
            comboBoxPort.Size = new System.Drawing.Size(97, 23);
            comboBoxPort.TabIndex = 2;
            comboBoxPort.ThemeName = "Office2010Blue";
            comboBoxPort.Click += new System.EventHandler(ComboBoxPort_Click);
            // 
            // checkBoxFirmware
            // 
            checkBoxFirmware.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            checkBoxFirmware.Location = new System.Drawing.Point(17, 552);
            checkBoxFirmware.Name = "checkBoxFirmware";
            checkBoxFirmware.Size = new System.Drawing.Size(278, 21);
            checkBoxFirmware.TabIndex = 8;
            checkBoxFirmware.Text = "&Notify me when the firmware is out-of-date";
            checkBoxFirmware.ThemeName = "Office2010Blue";
            // 
            // progressBar
            // 
            progressBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            progressBar.Location = new System.Drawing.Point(0, 641);
            progressBar.MarqueeAnimationSpeed = 0;
            progressBar.Name = "progressBar";
            progressBar.Size = new System.Drawing.Size(492, 26);
            progressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            progressBar.TabIndex = 10;
            // 
            // timer
            // 
            timer.Interval = 250;
            timer.Tick += new EventHandler(Timer_Tick);
            // 
            // pictureBox1
            // 
            pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            pictureBox1.Location = new System.Drawing.Point(17, 227);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new System.Drawing.Size(458, 194);
            pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            pictureBox1.TabIndex = 16;
            pictureBox1.TabStop = false;
            // 
            // FormPerfSPSBootloader
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(492, 667);
            this.Controls.Add(progressBar);
            this.Controls.Add(checkBoxFirmware);
            this.Controls.Add(labelPort);
            this.Controls.Add(comboBoxPort);
            this.Controls.Add(buttonUpdate);
            this.Controls.Add(buttonBrowse);
            this.Controls.Add(textBoxFileName);
            this.Controls.Add(groupInstructions);
            this.Controls.Add(labelFileName);
            this.Controls.Add(textBox);
            this.Controls.Add(labelLog);
            this.Controls.Add(pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximumSize = new System.Drawing.Size(500, 700);
            this.MinimumSize = new System.Drawing.Size(500, 700);
            this.Name = "FormPerfSPSBootloader";
            this.RootElement.ApplyShapeToControl = true;
            this.RootElement.MaxSize = new System.Drawing.Size(500, 700);
            this.Text = "Upgrade the ControlFire® Board Firmware";
            this.ThemeName = "Office2010Blue";
            this.Load += new System.EventHandler(FormLoad);
            ((System.ComponentModel.ISupportInitialize)(buttonUpdate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(buttonBrowse)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(textBoxFileName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(groupInstructions)).EndInit();
            groupInstructions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(pictureBoxArm)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(labelFileName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(textBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(labelLog)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(labelPort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(comboBoxPort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(checkBoxFirmware)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
