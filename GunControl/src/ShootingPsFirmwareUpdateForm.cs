/*
 * Runs a firmware update of the board from a dialog, through a PIC32 bootloader that reads the HEX
 * file named in its HexFileName. Loading the form creates the bootloader with BootloaderProgress
 * as its progress callback and selects a default file; Browse can replace that file later. The
 * Update button runs bootloader.Send on a worker thread. Each report is passed to the UI thread,
 * where it moves the progress bar, adds to the log or, once the run is done, re-enables the
 * buttons and records the outcome in IsFirmwareUpdated. Closing the form shuts the bootloader
 * down.
 */
using Talvevex.BootloaderPIC32;
using Talvevex.CFSoftware;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.Themes;
using Telerik.WinControls.UI;

namespace GunControl
{
    /// <summary>
    /// Dialog that erases, programs and verifies the board's flash from a HEX file and records the
    /// result in IsFirmwareUpdated.
    /// </summary>
    public class ShootingPsFirmwareUpdateForm : RadForm
    {
        /// <summary>
        /// Holds the worker running bootloader.Send; it is set when a run starts and set back to
        /// null when a done report arrives.
        /// </summary>
        private Thread updateThread;
        /// <summary>
        /// Created in FormLoad and set to null on FormClosing; its HexFileName decides which file
        /// Send writes.
        /// </summary>
        private PIC32 bootloader;
        private IContainer components;
        private RadButton buttonUpdate;
        private RadButton buttonBrowse;
        private RadTextBox textBoxFileName;
        private RadGroupBox groupInstructions;
        private RichTextBox textBoxInstructions;
        private RadLabel labelFileName;
        private RadTextBox textBox;
        private RadProgressBar progressBar;
        private Office2010BlueTheme office2010BlueTheme1;
        private PictureBox pictureBox1;
        private RadLabel labelLog;

        public ShootingPsFirmwareUpdateForm()
        {
            this.InitializeComponent();
        }
        /// <summary>
        /// Starts false on load and becomes true only after a done report with an empty message.
        /// </summary>
        public bool IsFirmwareUpdated { get; private set; }

        private void FormLoad(object sender, EventArgs e)
        {
            this.BackColor = AppContext.FormBackColor;
            // The bootloader must exist before SetHexFileName runs, because that method writes to
            // bootloader.HexFileName.
            this.bootloader = new PIC32(new EventHandler<ProgressEventArgs>(this.BootloaderProgress));
            // The two parts are joined as plain strings, with no separator added; if the result
            // names no file, SetHexFileName falls back to its placeholder text.
            this.SetHexFileName(FileManager.TitanDataPath + FileManager.SPSFirmwareFileName);
            this.buttonUpdate.ButtonElement.ToolTipText = "Erases, programs and verifies the content of the FLASH.";
            this.buttonBrowse.ButtonElement.ToolTipText = "Selects a file.";
            this.textBox.Clear();
            this.progressBar.Value1 = 0;
            this.progressBar.Value2 = 0;
            this.progressBar.Text = "0%";
            this.IsFirmwareUpdated = false;
            this.buttonUpdate.Focus();
        }

        private void ButtonUpdateClick(object sender, EventArgs e)
        {
            // If the shown file is gone, or is the placeholder, the click does nothing and shows
            // no message.
            if (File.Exists(this.bootloader.HexFileName))
            {
                // The wait cursor is put back to the default only when BootloaderProgress handles
                // a done report.
                Cursor.Current = Cursors.WaitCursor;
                this.progressBar.Value1 = 0;
                this.progressBar.Value2 = 0;
                this.progressBar.Text = "0%";
                // Both buttons stay disabled until a report with IsDone set arrives, so only one
                // run at a time can start from this form.
                this.buttonBrowse.Enabled = false;
                this.buttonUpdate.Enabled = false;
                // Send runs on its own thread so the UI stays responsive; progress comes back
                // through BootloaderProgress.
                this.updateThread = new Thread(new ThreadStart(this.bootloader.Send));
                this.updateThread.Start();
            }
        }

        /// <summary>
        /// Called by the bootloader, usually on the update thread; the first pass only forwards the
        /// report, and the second pass, on the UI thread, changes the controls.
        /// </summary>
        private void BootloaderProgress(object sender, ProgressEventArgs e)
        {
            if (this.progressBar.InvokeRequired)
            {
                // Exceptions from Invoke are swallowed, so a progress report sent after the form's
                // handle is gone is dropped rather than thrown on the update thread.
                try
                {
                    // Invoke is synchronous, so the update thread waits until the UI has applied
                    // each report, and reports are shown in the order they were sent.
                    EventHandler<ProgressEventArgs> method = new EventHandler<ProgressEventArgs>(this.BootloaderProgress);
                    // Re-enters this handler on the UI thread. The delegate itself is passed as
                    // the sender argument, so the sender seen on the second pass is never the
                    // bootloader.
                    base.Invoke(method, new object[] { method, e });
                }
                catch
                {
                }
            }
            else
            {
                // A report with IsDone set ends the run: an empty Message means success, any text
                // is the error shown to the user.
                if (e.IsDone)
                {
                    this.buttonBrowse.Enabled = true;
                    this.buttonUpdate.Enabled = true;
                    Cursor.Current = Cursors.Default;
                    if (string.IsNullOrEmpty(e.Message))
                    {
                        this.IsFirmwareUpdated = true;
                        // The bar is forced to Maximum because the last reported percentage may
                        // have been below it.
                        this.progressBar.Value1 = this.progressBar.Maximum;
                        this.progressBar.Text = "100 %";
                        // On success the dialog closes itself; callers read IsFirmwareUpdated
                        // afterwards to learn the outcome.
                        base.Close();
                    }
                    else
                    {
                        this.IsFirmwareUpdated = false;
                        MessageBox.Show("ERROR: Unable to update the firmware. " + e.Message, base.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    // The thread reference is dropped on both success and failure; the thread
                    // itself is not joined.
                    this.updateThread = null;
                }
                else
                {
                    // A negative Percentage marks a log-only report, so the bar keeps its last
                    // value.
                    if (e.Percentage > -1)
                    {
                        // The percentage is used as given: a report of 42 sets Value1 to 42 and
                        // shows "42 %".
                        this.progressBar.Value1 = e.Percentage;
                        this.progressBar.Text = Talvevex.Communication.TextFormatter.Format("{0} %", e.Percentage);
                    }
                    // A report may carry a percentage, a message or both; an empty message adds no
                    // blank line to the log.
                    if (!string.IsNullOrEmpty(e.Message))
                    {
                        this.textBox.AppendText(e.Message + Environment.NewLine);
                    }
                }
            }
        }

        private void Browse(object sender, EventArgs e)
        {
            // The using block disposes the dialog whether or not a file was chosen.
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.DefaultExt = "hex";
                dialog.Filter = "SPS Interface Board Firmware|*.hex";
                dialog.Title = "Select HEX File";
                dialog.InitialDirectory = FileManager.TitanDataPath;
                // Cancelling leaves the current file and the bootloader's HexFileName unchanged.
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    this.SetHexFileName(dialog.FileName);
                }
            }
        }

        private void SetHexFileName(string hexFileName)
        {
            // A missing or empty path is replaced by the literal "File Not Found". No such file
            // exists, so ButtonUpdateClick starts no run with it.
            string text = (!string.IsNullOrEmpty(hexFileName) && File.Exists(hexFileName)) ? hexFileName : "File Not Found";
            this.bootloader.HexFileName = text;
            this.textBoxFileName.Text = text;
            // With an empty Text this would be -1, but the fallback text means Text is never empty
            // here.
            this.textBoxFileName.SelectionStart = this.textBoxFileName.Text.Length - 1;
            this.textBoxFileName.SelectionLength = 0;
        }

        private void ShutDownBootloader(object sender, FormClosingEventArgs e)
        {
            // Runs on FormClosing, which can happen while the update thread is still running.
            this.bootloader.ShutDown();
            this.bootloader = null;
        }

        /// <summary>
        /// Disposes the designer's component container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and wires the handlers: Update to ButtonUpdateClick, the ".." button
        /// to Browse, Load to FormLoad and FormClosing to ShutDownBootloader. Load has to fire
        /// before any click, because FormLoad creates the bootloader that the click handlers use.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ShootingPsFirmwareUpdateForm));
            this.buttonUpdate = new RadButton();
            this.buttonBrowse = new RadButton();
            this.textBoxFileName = new RadTextBox();
            this.groupInstructions = new RadGroupBox();
            this.textBoxInstructions = new RichTextBox();
            this.labelFileName = new RadLabel();
            this.textBox = new RadTextBox();
            this.progressBar = new RadProgressBar();
            this.office2010BlueTheme1 = new Office2010BlueTheme();
            this.labelLog = new RadLabel();
            this.pictureBox1 = new PictureBox();
            this.buttonUpdate.BeginInit();
            this.buttonBrowse.BeginInit();
            this.textBoxFileName.BeginInit();
            this.groupInstructions.BeginInit();
            this.groupInstructions.SuspendLayout();
            this.labelFileName.BeginInit();
            this.textBox.BeginInit();
            this.progressBar.BeginInit();
            this.labelLog.BeginInit();
            ((ISupportInitialize)this.pictureBox1).BeginInit();
            ((ISupportInitialize)this).BeginInit();
            base.SuspendLayout();
            this.buttonUpdate.Font = new Font("Segoe UI", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.buttonUpdate.Location = new Point(390, 493);
            this.buttonUpdate.Name = "buttonUpdate";
            this.buttonUpdate.Size = new Size(85, 32);
            this.buttonUpdate.TabIndex = 6;
            this.buttonUpdate.Text = "&Update";
            this.buttonUpdate.TextWrap = true;
            this.buttonUpdate.ThemeName = "Office2010Blue";
            this.buttonUpdate.Click += new EventHandler(this.ButtonUpdateClick);
            this.buttonBrowse.Font = new Font("Segoe UI", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.buttonBrowse.Location = new Point(450, 168);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new Size(25, 23);
            this.buttonBrowse.TabIndex = 3;
            this.buttonBrowse.Text = "&..";
            this.buttonBrowse.ThemeName = "Office2010Blue";
            this.buttonBrowse.Click += new EventHandler(this.Browse);
            this.textBoxFileName.Font = new Font("Segoe UI", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.textBoxFileName.Location = new Point(108, 168);
            this.textBoxFileName.Name = "textBoxFileName";
            this.textBoxFileName.ReadOnly = true;
            this.textBoxFileName.Size = new Size(336, 23);
            this.textBoxFileName.TabIndex = 2;
            this.textBoxFileName.TabStop = false;
            this.textBoxFileName.ThemeName = "Office2010Blue";
            this.groupInstructions.AccessibleRole = AccessibleRole.Grouping;
            this.groupInstructions.Controls.Add(this.textBoxInstructions);
            this.groupInstructions.Font = new Font("Segoe UI", 12f);
            this.groupInstructions.HeaderText = "Instructions";
            this.groupInstructions.Location = new Point(17, 12);
            this.groupInstructions.Name = "groupInstructions";
            this.groupInstructions.Size = new Size(458, 145);
            this.groupInstructions.TabIndex = 0;
            this.groupInstructions.TabStop = false;
            this.groupInstructions.Text = "Instructions";
            this.groupInstructions.ThemeName = "ControlDefault";
            this.textBoxInstructions.BackColor = SystemColors.Control;
            this.textBoxInstructions.BorderStyle = BorderStyle.None;
            this.textBoxInstructions.Font = new Font("Segoe UI", 11.25f);
            this.textBoxInstructions.Location = new Point(6, 28);
            this.textBoxInstructions.Name = "textBoxInstructions";
            this.textBoxInstructions.ReadOnly = true;
            this.textBoxInstructions.ScrollBars = RichTextBoxScrollBars.None;
            this.textBoxInstructions.Size = new Size(447, 110);
            this.textBoxInstructions.TabIndex = 0;
            this.textBoxInstructions.TabStop = false;
            this.textBoxInstructions.Text = resources.GetString("textBoxInstructions.Text");
            this.labelFileName.Font = new Font("Segoe UI", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.labelFileName.Location = new Point(17, 169);
            this.labelFileName.Name = "labelFileName";
            this.labelFileName.Size = new Size(85, 21);
            this.labelFileName.TabIndex = 1;
            this.labelFileName.Text = "Firmware file:";
            this.labelFileName.ThemeName = "Office2010Blue";
            this.textBox.AutoSize = false;
            this.textBox.BackColor = Color.White;
            this.textBox.Font = new Font("Segoe UI", 9.75f);
            this.textBox.ForeColor = SystemColors.ControlText;
            this.textBox.Location = new Point(17, 396);
            this.textBox.Multiline = true;
            this.textBox.Name = "textBox";
            this.textBox.ReadOnly = true;
            this.textBox.ScrollBars = ScrollBars.Vertical;
            this.textBox.Size = new Size(458, 82);
            this.textBox.TabIndex = 5;
            this.textBox.TabStop = false;
            this.textBox.ThemeName = "Office2010Blue";
            this.progressBar.Dock = DockStyle.Bottom;
            this.progressBar.Font = new Font("Segoe UI", 9.75f);
            this.progressBar.Location = new Point(0, 541);
            this.progressBar.MaximumSize = new Size(0, 26);
            this.progressBar.MinimumSize = new Size(0, 26);
            this.progressBar.Name = "progressBar";
            this.progressBar.RootElement.MaxSize = new Size(0, 26);
            this.progressBar.RootElement.MinSize = new Size(0, 26);
            this.progressBar.Size = new Size(492, 26);
            this.progressBar.TabIndex = 7;
            this.progressBar.ThemeName = "Office2010Blue";
            this.labelLog.Font = new Font("Segoe UI", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.labelLog.Location = new Point(20, 371);
            this.labelLog.Name = "labelLog";
            this.labelLog.Size = new Size(32, 21);
            this.labelLog.TabIndex = 4;
            this.labelLog.Text = "Log:";
            this.labelLog.ThemeName = "Office2010Blue";
            this.pictureBox1.Image = ButtonImages.SPS_Bootloader;
            this.pictureBox1.Location = new Point(17, 202);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(458, 156);
            this.pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 7;
            this.pictureBox1.TabStop = false;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Control;
            base.ClientSize = new Size(492, 567);
            base.Controls.Add(this.labelLog);
            base.Controls.Add(this.pictureBox1);
            base.Controls.Add(this.progressBar);
            base.Controls.Add(this.textBox);
            base.Controls.Add(this.buttonUpdate);
            base.Controls.Add(this.buttonBrowse);
            base.Controls.Add(this.textBoxFileName);
            base.Controls.Add(this.groupInstructions);
            base.Controls.Add(this.labelFileName);
            base.FormBorderStyle = FormBorderStyle.Fixed3D;
            base.Icon = (Icon) resources.GetObject("$this.Icon");
            base.Name = "FormSPSBootloader";
            base.RootElement.ApplyShapeToControl = true;
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Update the Shooting PS Board Firmware";
            base.ThemeName = "Office2010Blue";
            base.FormClosing += new FormClosingEventHandler(this.ShutDownBootloader);
            base.Load += new EventHandler(this.FormLoad);
            this.buttonUpdate.EndInit();
            this.buttonBrowse.EndInit();
            this.textBoxFileName.EndInit();
            this.groupInstructions.EndInit();
            this.groupInstructions.ResumeLayout(false);
            this.labelFileName.EndInit();
            this.textBox.EndInit();
            this.progressBar.EndInit();
            this.labelLog.EndInit();
            ((ISupportInitialize)this.pictureBox1).EndInit();
            ((ISupportInitialize)this).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
