/*
 * Builds a fixed report of a release tool's state. The constructor writes both label texts from
 * its arguments and sends the same text to the operator log, so the window and the log match. Load
 * only sets the shared background, and OK only closes.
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
    /// Tells the operator that the electronic release tool has opened (released the string below
    /// it) or closed (attached the fishing neck), with the motor pulse settings used. The caller
    /// places it and shows it modally.
    /// </summary>
    public class ReleaseToolWindow : RadForm
    {
        private System.ComponentModel.IContainer components = null;
        private Telerik.WinControls.Themes.Office2010BlueTheme office2010BlueTheme;
        private RadLabel labelState;
        private RadLabel labelPulses;
        private RadButton buttonOK;

        public ReleaseToolWindow(bool isOpen, MotorizedReleaseToolNode tool, short pulseOnTime, short pulseOffTime, short pulseCount)
        {
            InitializeComponent();
            // isOpen picks one of two messages. Each names the tool twice, first by
            // tool.ToString() and then by its Name in quotes, and the \n moves the second sentence
            // onto the label's next line. tool must not be null.
            this.labelState.Text = isOpen
                ? TextFormatter.Format("{0} '{1}' is open.\nThe tools below it are released.", tool.ToString(), tool.Name)
                : TextFormatter.Format("{0} '{1}' is closed.\nThe fishing neck is attached.", tool.ToString(), tool.Name);
            // The three pulse values are shown as passed, with no range check. For example, 50,
            // 100 and 3 give "Motor pulses: on 50 ms, off 100 ms, count 3".
            this.labelPulses.Text = TextFormatter.Format("Motor pulses: on {0} ms, off {1} ms, count {2}", pulseOnTime, pulseOffTime, pulseCount);
            // Newlines become spaces so the log entry stays on one line. This runs in the
            // constructor, so the entry is written when the window is built, even if it is never
            // shown.
            Logger.WriteOperator(FileManager.AppGuiVersion, this.labelState.Text.Replace("\n", " ") + " " + this.labelPulses.Text);
        }

        private void ReleaseToolWindow_Load(object sender, EventArgs e)
        {
            this.BackColor = AppContext.FormBackColor;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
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
            this.labelState = new RadLabel();
            this.labelPulses = new RadLabel();
            this.buttonOK = new RadButton();
            ((System.ComponentModel.ISupportInitialize)(this.labelState)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelPulses)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonOK)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            //
            // labelState
            //
            this.labelState.Font = new Font("Segoe UI", 12F);
            this.labelState.Location = new Point(13, 13);
            this.labelState.Name = "labelState";
            this.labelState.Size = new Size(340, 48);
            this.labelState.TabIndex = 0;
            //
            // labelPulses
            //
            this.labelPulses.Font = new Font("Segoe UI", 9F);
            this.labelPulses.Location = new Point(13, 66);
            this.labelPulses.Name = "labelPulses";
            this.labelPulses.Size = new Size(340, 21);
            this.labelPulses.TabIndex = 1;
            //
            // buttonOK
            //
            this.buttonOK.Font = new Font("Segoe UI", 9F);
            this.buttonOK.Location = new Point(268, 96);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(85, 32);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "&OK";
            this.buttonOK.ThemeName = "Office2010Blue";
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            //
            // ReleaseToolWindow
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(366, 142);
            this.Controls.Add(this.labelState);
            this.Controls.Add(this.labelPulses);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormReleaseTool";
            this.RootElement.ApplyShapeToControl = true;
            this.Text = "Contoso Release Tool - Electronic";
            this.ThemeName = "Office2010Blue";
            this.Load += new EventHandler(this.ReleaseToolWindow_Load);
            ((System.ComponentModel.ISupportInitialize)(this.labelState)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelPulses)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonOK)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
