/*
 * Edits one value, the port in a settings file, and applies it by rebuilding the test server.
 * settingsFile is the single settings object. The constructor copies its PortNumber into a spin
 * box held to 1024–65535. Save writes the spin box value back, saves the file, logs the change and
 * restarts the server. The dialog closes only when both the save and the restart succeed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Talvevex.CFSoftware;
using Talvevex.Communication;
using Telerik.WinControls.UI;

namespace GunControl
{
    /// <summary>
    /// Edits the TCP port of the virtual Perf board (DemoSettings.xml) and restarts the board on the
    /// saved port.
    /// </summary>
    public class SettingsForm : RadForm
    {
        private System.ComponentModel.IContainer components = null;
        private Telerik.WinControls.Themes.Office2010BlueTheme office2010BlueTheme;
        private RadLabel labelPort;
        private NumericUpDown numericPort;
        private RadButton buttonSave;
        private RadButton buttonCancel;
        /// <summary>
        /// The constructor and the Save handler share this one instance, so Save writes into the
        /// same Data the form read from.
        /// </summary>
        private readonly DemoSettingsFile settingsFile = new DemoSettingsFile();

        public SettingsForm()
        {
            InitializeComponent();
            // This runs after InitializeComponent, so the saved port replaces the designer default
            // of 12000. NumericUpDown throws ArgumentOutOfRangeException if the saved value lies
            // outside 1024–65535.
            this.numericPort.Value = this.settingsFile.Data.PortNumber;
        }

        private void SettingsForm_Load(object sender, EventArgs e)
        {
            this.BackColor = AppContext.FormBackColor;
            this.buttonSave.ButtonElement.ToolTipText = "Saves the port and restarts the virtual Perf board on it.";
            this.buttonCancel.ButtonElement.ToolTipText = "Discards the changes and closes the dialog.";
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            // The spin box keeps Value within 1024–65535, so the int cast loses nothing. The value
            // goes into Data before saving, so Data holds it even when the save fails.
            this.settingsFile.Data.PortNumber = (int)this.numericPort.Value;
            // On failure the error names the file and the dialog stays open, so the operator can
            // try again or cancel.
            if (!this.settingsFile.Save())
            {
                MessageBox.Show("Cannot save " + this.settingsFile.FileName, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            Logger.WriteOperator(FileManager.AppGuiVersion, this.Text + " > Save port " + this.settingsFile.Data.PortNumber);
            // The server reads its port when it is built, so it is built again on the saved port.
            AppContext.RestartTestServer();
            // If the rebuilt server did not start, the dialog stays open, although the file
            // already holds the new port.
            if (AppContext.TestServer.IsStarted)
            {
                this.Close();
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Closes without saving. A value entered but not saved is dropped with the form.
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.office2010BlueTheme = new Telerik.WinControls.Themes.Office2010BlueTheme();
            this.labelPort = new RadLabel();
            this.numericPort = new NumericUpDown();
            this.buttonSave = new RadButton();
            this.buttonCancel = new RadButton();
            ((System.ComponentModel.ISupportInitialize)(this.labelPort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericPort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonSave)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            //
            // labelPort
            //
            this.labelPort.Font = new Font("Segoe UI", 9.75F);
            this.labelPort.Location = new Point(13, 16);
            this.labelPort.Name = "labelPort";
            this.labelPort.Size = new Size(150, 21);
            this.labelPort.TabIndex = 0;
            this.labelPort.Text = "Virtual Perf board TCP port:";
            //
            // numericPort
            //
            this.numericPort.Font = new Font("Segoe UI", 9.75F);
            this.numericPort.Location = new Point(190, 14);
            this.numericPort.Maximum = 65535;
            this.numericPort.Minimum = 1024;
            this.numericPort.Name = "numericPort";
            this.numericPort.Size = new Size(85, 24);
            this.numericPort.TabIndex = 1;
            this.numericPort.Value = 12000;
            //
            // buttonSave
            //
            this.buttonSave.Font = new Font("Segoe UI", 9F);
            this.buttonSave.Location = new Point(96, 52);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new Size(85, 32);
            this.buttonSave.TabIndex = 2;
            this.buttonSave.Text = "&Save";
            this.buttonSave.ThemeName = "Office2010Blue";
            this.buttonSave.Click += new EventHandler(this.buttonSave_Click);
            //
            // buttonCancel
            //
            this.buttonCancel.Font = new Font("Segoe UI", 9F);
            this.buttonCancel.Location = new Point(190, 52);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(85, 32);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.ThemeName = "Office2010Blue";
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            //
            // SettingsForm
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(290, 98);
            this.Controls.Add(this.labelPort);
            this.Controls.Add(this.numericPort);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormDemoSettings";
            this.RootElement.ApplyShapeToControl = true;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Demo Settings";
            this.ThemeName = "Office2010Blue";
            this.Load += new EventHandler(this.SettingsForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.labelPort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericPort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonSave)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
