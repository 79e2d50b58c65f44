/*
 * Shows a Yes/No prompt about updating the board firmware, with a checkbox to stop future prompts.
 * The checkbox works inverted against the session setting CheckPerfUnitFirmware: checked means the
 * setting is false. Each toggle writes straight into the session settings, so the choice takes
 * effect even if the form is closed without pressing a button. Yes or No sets DialogResult and
 * closes the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace GunControl
{
    public class FirmwareCheckForm : RadForm
    {
        private IContainer components;
        private PictureBox pictureBox;
        private RichTextBox textBox;
        private RadButton buttonYes;
        private RadButton buttonNo;
        private RadCheckBox checkBoxFirmware;
        private Panel panel;

        public FirmwareCheckForm()
        {
            InitializeComponent();

            // The mapping is inverted: a setting of true (keep asking) leaves the box unchecked,
            // and false checks it.
            checkBoxFirmware.CheckState = AppContext.Session.AppSettings.Data.CheckPerfUnitFirmware ? System.Windows.Forms.CheckState.Unchecked : System.Windows.Forms.CheckState.Checked;
        }

        /// <summary>
        /// This is true when the box is unchecked, which matches the value the toggle handler
        /// writes to the settings.
        /// </summary>
        public bool CheckPerfUnitFirmware { get { return checkBoxFirmware.CheckState == System.Windows.Forms.CheckState.Unchecked; } }

        private void buttonYes_Click(object sender, System.EventArgs e) { DialogResult = System.Windows.Forms.DialogResult.Yes; Close(); }

        private void buttonNo_Click(object sender, EventArgs e) { DialogResult = System.Windows.Forms.DialogResult.No; Close(); }

        private void checkBoxFirmware_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            AppContext.Session.AppSettings.Data.CheckPerfUnitFirmware = checkBoxFirmware.CheckState == System.Windows.Forms.CheckState.Unchecked;
        }

        /// <summary>
        /// Each event handler is detached before its control is disposed, and base.Dispose runs
        /// last.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (checkBoxFirmware != null)
                {
                    checkBoxFirmware.ToggleStateChanged -= new StateChangedEventHandler(checkBoxFirmware_ToggleStateChanged);
                    checkBoxFirmware.Dispose();
                }
                if (buttonNo != null)
                {
                    buttonNo.Click -= new EventHandler(buttonNo_Click);
                    buttonNo.Dispose();
                }
                if (buttonYes != null)
                {
                    buttonYes.Click -= new EventHandler(buttonYes_Click);
                    buttonYes.Dispose();
                }
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FirmwareCheckForm));
            pictureBox = new PictureBox();
            textBox = new RichTextBox();
            buttonYes = new RadButton();
            buttonNo = new RadButton();
            checkBoxFirmware = new RadCheckBox();
            panel = new Panel();
            ((ISupportInitialize)pictureBox).BeginInit();
            ((ISupportInitialize)buttonYes).BeginInit();
            ((ISupportInitialize)buttonNo).BeginInit();
            ((ISupportInitialize)checkBoxFirmware).BeginInit();
            panel.SuspendLayout();
            ((ISupportInitialize)this).BeginInit();
            SuspendLayout();
            // 
            // pictureBox
            // 
            pictureBox.Image = ImageResources.FirmwareIcon;
            pictureBox.Location = new Point(22, 41);
            pictureBox.Name = "pictureBox";
            pictureBox.Size = new Size(32, 32);
            pictureBox.SizeMode = PictureBoxSizeMode.Zoom;
            pictureBox.TabIndex = 1;
            pictureBox.TabStop = false;
            // 
            // textBox
            // 
            textBox.BackColor = Color.White;
            textBox.BorderStyle = BorderStyle.None;
            textBox.Font = new Font("Segoe UI", 9.75f);
            textBox.Location = new Point(80, 12);
            textBox.Name = "textBox";
            textBox.ReadOnly = true;
            textBox.ScrollBars = RichTextBoxScrollBars.None;
            textBox.Size = new Size(316, 90);
            textBox.TabIndex = 0;
            textBox.TabStop = false;
            textBox.Text = resources.GetString("textBox.Text");
            // 
            // buttonYes
            // 
            buttonYes.Font = new Font("Segoe UI", 9f);
            buttonYes.Location = new Point(205, 13);
            buttonYes.Name = "buttonYes";
            buttonYes.Size = new Size(85, 32);
            buttonYes.TabIndex = 0;
            buttonYes.Text = "&Yes";
            buttonYes.TextWrap = true;
            buttonYes.ThemeName = "Office2010Blue";
            buttonYes.Click += new EventHandler(buttonYes_Click);
            // 
            // buttonNo
            // 
            buttonNo.Font = new Font("Segoe UI", 9f);
            buttonNo.Location = new Point(311, 13);
            buttonNo.Name = "buttonNo";
            buttonNo.Size = new Size(85, 32);
            buttonNo.TabIndex = 1;
            buttonNo.Text = "&No";
            buttonNo.TextWrap = true;
            buttonNo.ThemeName = "Office2010Blue";
            buttonNo.Click += new EventHandler(buttonNo_Click);
            // 
            // checkBoxFirmware
            // 
            checkBoxFirmware.Font = new Font("Segoe UI", 9.75f);
            checkBoxFirmware.Location = new Point(80, 113);
            checkBoxFirmware.Name = "checkBoxFirmware";
            checkBoxFirmware.Size = new Size(301, 21);
            checkBoxFirmware.TabIndex = 1;
            checkBoxFirmware.Text = "Do not ask to update the firmware in the future";
            checkBoxFirmware.ThemeName = "Office2010Blue";
            checkBoxFirmware.ToggleStateChanged += new StateChangedEventHandler(checkBoxFirmware_ToggleStateChanged);
            // 
            // panel
            // 
            panel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            panel.BackColor = Color.WhiteSmoke;
            panel.Controls.Add(buttonYes);
            panel.Controls.Add(buttonNo);
            panel.Location = new Point(-2, 148);
            panel.Name = "panel";
            panel.Size = new Size(427, 55);
            panel.TabIndex = 2;
            // 
            // FirmwareCheckForm
            // 
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            ClientSize = new Size(421, 202);
            Controls.Add(panel);
            Controls.Add(checkBoxFirmware);
            Controls.Add(textBox);
            Controls.Add(pictureBox);
            Icon = (Icon)resources.GetObject("$this.Icon");
            Name = "FormPerfUnitFirmwareCheck";
            RootElement.ApplyShapeToControl = true;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "ControlFire® Board Firmware";
            ThemeName = "Office2010Blue";
            ((ISupportInitialize)pictureBox).EndInit();
            ((ISupportInitialize)buttonYes).EndInit();
            ((ISupportInitialize)buttonNo).EndInit();
            ((ISupportInitialize)checkBoxFirmware).EndInit();
            panel.ResumeLayout(false);
            ((ISupportInitialize)this).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
