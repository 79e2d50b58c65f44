/*
 * Walks the operator through a power cycle. Load sets the shared form background and the Continue
 * tooltip, and the reconnect lives in the FormClosed handler, so Continue and the close box both
 * reach it. Continue only closes the window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace GunControl
{
    /// <summary>
    /// Shown after a Shooting PS Board firmware update: the operator cycles the panel's power, and
    /// closing the window, with Continue or its close box, reconnects the board so the caller can
    /// check that it is open again.
    /// </summary>
    public class PowerCycleForm : RadForm
    {
        private System.ComponentModel.IContainer components = null;
        private Telerik.WinControls.Themes.Office2010BlueTheme office2010BlueTheme;
        private RadLabel labelInstructions;
        private RadButton buttonContinue;

        public PowerCycleForm()
        {
            InitializeComponent();
        }

        private void PowerCycleForm_Load(object sender, EventArgs e)
        {
            this.BackColor = AppContext.FormBackColor;
            this.buttonContinue.ButtonElement.ToolTipText = "Reconnects to the Shooting PS Board.";
        }

        private void buttonContinue_Click(object sender, EventArgs e)
        {
            // Only closes; the reconnect happens in the FormClosed handler, which the close box
            // triggers too.
            this.Close();
        }

        private void PowerCycleForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The wait cursor shows while RestartDevice(false) runs inside the closing handler,
            // and the default cursor comes back once it returns.
            Cursor.Current = Cursors.WaitCursor;
            AppContext.DataDisplay.RestartDevice(false);
            Cursor.Current = Cursors.Default;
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
            this.buttonContinue = new RadButton();
            ((System.ComponentModel.ISupportInitialize)(this.labelInstructions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonContinue)).BeginInit();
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
            this.labelInstructions.Text = "The firmware was updated.\nTurn the Shooting PS panel OFF, wait 5 seconds and turn it ON again.\nThen click Continue.";
            //
            // buttonContinue
            //
            this.buttonContinue.Font = new Font("Segoe UI", 9F);
            this.buttonContinue.Location = new Point(268, 84);
            this.buttonContinue.Name = "buttonContinue";
            this.buttonContinue.Size = new Size(85, 32);
            this.buttonContinue.TabIndex = 1;
            this.buttonContinue.Text = "&Continue >";
            this.buttonContinue.ThemeName = "Office2010Blue";
            this.buttonContinue.Click += new EventHandler(this.buttonContinue_Click);
            //
            // PowerCycleForm
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(366, 130);
            this.Controls.Add(this.labelInstructions);
            this.Controls.Add(this.buttonContinue);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormPowerCycle";
            this.RootElement.ApplyShapeToControl = true;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Cycle the Shooting PS Power";
            this.ThemeName = "Office2010Blue";
            this.Load += new EventHandler(this.PowerCycleForm_Load);
            this.FormClosed += new FormClosedEventHandler(this.PowerCycleForm_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.labelInstructions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonContinue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
