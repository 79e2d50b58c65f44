/*
 * Lets the operator ask AppContext.DataDisplay to calibrate the Shooting PS Board and shows the
 * outcome in a label. A click on Calibrate logs the request, calls TryCalibrate and then logs the
 * resulting label text, so both the attempt and its result end up in the operator log. On failure
 * the message returned by TryCalibrate is shown and the button stays enabled for another attempt.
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
    /// Calibrates the Shooting PS Board once its knobs are in the calibration positions; a failed
    /// attempt shows why and can be repeated.
    /// </summary>
    public class CalibrateSpsForm : RadForm
    {
        private System.ComponentModel.IContainer components = null;
        private Telerik.WinControls.Themes.Office2010BlueTheme office2010BlueTheme;
        private RadLabel labelInstructions;
        private RadLabel labelResult;
        private RadButton buttonCalibrate;
        private RadButton buttonClose;

        public CalibrateSpsForm()
        {
            InitializeComponent();
        }

        private void CalibrateSpsForm_Load(object sender, EventArgs e)
        {
            this.BackColor = AppContext.FormBackColor;
            this.buttonCalibrate.ButtonElement.ToolTipText = "Sends the calibrate command to the Shooting PS Board.";
            this.buttonClose.ButtonElement.ToolTipText = "Closes the dialog.";
        }

        private void buttonCalibrate_Click(object sender, EventArgs e)
        {
            string message;
            Logger.WriteOperator(FileManager.AppGuiVersion, this.Text + " > Calibrate");
            if (AppContext.DataDisplay.TryCalibrate(out message))
            {
                this.labelResult.Text = "The Shooting PS Board is calibrated.";
                // After a success the button is disabled, so this dialog cannot send the command a
                // second time.
                this.buttonCalibrate.Enabled = false;
            }
            else
            {
                this.labelResult.Text = message;
            }
            // Logging the label text rather than message means the log holds exactly what the
            // operator saw, whether the success text or the failure reason.
            Logger.WriteOperator(FileManager.AppGuiVersion, this.labelResult.Text);
        }

        private void buttonClose_Click(object sender, EventArgs e)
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
            this.labelInstructions = new RadLabel();
            this.labelResult = new RadLabel();
            this.buttonCalibrate = new RadButton();
            this.buttonClose = new RadButton();
            ((System.ComponentModel.ISupportInitialize)(this.labelInstructions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelResult)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonCalibrate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonClose)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            //
            // labelInstructions
            //
            this.labelInstructions.Font = new Font("Segoe UI", 9.75F);
            this.labelInstructions.Location = new Point(13, 13);
            this.labelInstructions.Name = "labelInstructions";
            this.labelInstructions.Size = new Size(340, 60);
            this.labelInstructions.TabIndex = 0;
            this.labelInstructions.Text = "Set the Drum knob to Drum 1 or Drum 2 and the Arm knob to ARM.\nMake sure the output voltage is 0 V and Fire is off.\nThen click Calibrate.";
            //
            // labelResult
            //
            this.labelResult.Font = new Font("Segoe UI", 9.75F);
            this.labelResult.Location = new Point(13, 80);
            this.labelResult.Name = "labelResult";
            this.labelResult.Size = new Size(340, 21);
            this.labelResult.TabIndex = 1;
            //
            // buttonCalibrate
            //
            this.buttonCalibrate.Font = new Font("Segoe UI", 9F);
            this.buttonCalibrate.Location = new Point(174, 110);
            this.buttonCalibrate.Name = "buttonCalibrate";
            this.buttonCalibrate.Size = new Size(85, 32);
            this.buttonCalibrate.TabIndex = 2;
            this.buttonCalibrate.Text = "C&alibrate";
            this.buttonCalibrate.ThemeName = "Office2010Blue";
            this.buttonCalibrate.Click += new EventHandler(this.buttonCalibrate_Click);
            //
            // buttonClose
            //
            this.buttonClose.Font = new Font("Segoe UI", 9F);
            this.buttonClose.Location = new Point(268, 110);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new Size(85, 32);
            this.buttonClose.TabIndex = 3;
            this.buttonClose.Text = "&Close";
            this.buttonClose.ThemeName = "Office2010Blue";
            this.buttonClose.Click += new EventHandler(this.buttonClose_Click);
            //
            // CalibrateSpsForm
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(366, 156);
            this.Controls.Add(this.labelInstructions);
            this.Controls.Add(this.labelResult);
            this.Controls.Add(this.buttonCalibrate);
            this.Controls.Add(this.buttonClose);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormCalibrateSps";
            this.RootElement.ApplyShapeToControl = true;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Calibrate the Shooting PS Board";
            this.ThemeName = "Office2010Blue";
            this.Load += new EventHandler(this.CalibrateSpsForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.labelInstructions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelResult)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonCalibrate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonClose)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
