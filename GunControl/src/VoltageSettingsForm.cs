/*
 * Lets an operator set a release tool voltage between 35 and 55 V on a slider and store it in the
 * session's application settings. When the slider loads, it takes its limits and the stored
 * voltage. Leaving the slider only logs the chosen value. Default moves the slider back to 50
 * without saving; Save asks for confirmation, copies the value into the settings, saves them and
 * closes; Cancel just closes. Default and Save also add a line to the operator log.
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
    /// This dialog edits the electronic release tool voltage and writes each action to the operator
    /// log.
    /// </summary>
    public class VoltageSettingsForm : RadForm
    {
        /// <summary>
        /// This is used both as the slider's designer value and as the target of the Default
        /// button.
        /// </summary>
        private const float defaultVoltage = 50f;

        private System.ComponentModel.IContainer components = null;
        private Telerik.WinControls.Themes.Office2010BlueTheme office2010BlueTheme;
        private SliderControl sliderVoltage;
        private RadButton buttonDefault;
        private RadButton buttonCancel;
        private RadButton buttonSave;

        public VoltageSettingsForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs on the form's Load event wired in InitializeComponent, replacing the designer's
        /// SystemColors.Control background with the shared application colour before the dialog
        /// shows.
        /// </summary>
        private void SettingsReleaseToolElectronicForm_Load(object sender, EventArgs e)
        {
            this.BackColor = AppContext.FormBackColor;
            toolTipControls();
        }

        // Utilities
        private void toolTipControls()
        {
            // The tooltips are set on each button's ButtonElement rather than on the RadButton
            // itself.
            this.buttonSave.ButtonElement.ToolTipText = "Saves the voltage.";
            this.buttonCancel.ButtonElement.ToolTipText = "Discards the changes and closes the dialog.";
            this.buttonDefault.ButtonElement.ToolTipText = "Resets the voltage to the default value.";
        }

        // To handle events

        private void buttonDefault_Click(object sender, EventArgs e)
        {
            Logger.WriteOperator(FileManager.AppGuiVersion, this.Text + " > Default");
            // InitialValue is set to 50 on load, so this restores 50 rather than the stored
            // voltage. Nothing is written to the file until Save is confirmed.
            this.sliderVoltage.Value = this.sliderVoltage.InitialValue;
        }

        /// <summary>
        /// The log entry is written before the confirmation prompt, so it records every press of
        /// Save, even when the operator then answers No.
        /// </summary>
        private void buttonSave_Click(object sender, EventArgs e)
        {
            Logger.WriteOperator(FileManager.AppGuiVersion, this.Text + " > Save");
            DialogResult saveResult = MessageBox.Show("Warning: you are about to modify the voltage.\n\nAre you sure you want to continue?",
                                                       this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (saveResult == DialogResult.Yes)
            {
                // The cast drops any fraction, so a slider value of 42.7 is stored as 42. The
                // 35–55 range always fits in Int16.
                AppContext.Session.AppSettings.Data.ReleaseToolElectronicVoltage = (Int16)this.sliderVoltage.Value;
                // The logged value is read back from the settings after the cast, so the log shows
                // the stored whole number, for example 42 rather than 42.7.
                Logger.WriteOperator(FileManager.AppGuiVersion, "Updating the voltage for Fabrikam Release Tool - Electronic: " + AppContext.Session.AppSettings.Data.ReleaseToolElectronicVoltage);
                // The value is assigned before Save, so the file gets the new voltage. Answering
                // No leaves the dialog open with the slider unchanged.
                AppContext.Session.AppSettings.Save();
                this.Close();
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // This closes without calling AppSettings.Save.
            this.Close();
        }

        // To initiate the voltage
        private void sliderVoltage_Load(object sender, EventArgs e)
        {
            try
            {
                // The limits and the default are set before Value so the stored voltage is applied
                // within the 35–55 V range. If any step throws, the error is shown and logged, and
                // the slider keeps the designer value of 50.
                this.sliderVoltage.MinimumLimit = 35;
                this.sliderVoltage.MaximumLimit = 55;
                this.sliderVoltage.InitialValue = defaultVoltage;
                // The stored Int16 is widened to float here, so a stored 42 shows on the slider as
                // 42.
                this.sliderVoltage.Value = AppContext.Session.AppSettings.Data.ReleaseToolElectronicVoltage;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Cannot set the voltage. " + ex.Message,
                                "Settings", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                // Only the message box shows ex.Message; the operator log gets the fixed text
                // alone.
                Logger.WriteOperator(FileManager.AppGuiVersion, "Cannot set the voltage.");
            }
        }

        // To update the voltage
        private void sliderVoltage_Leave(object sender, EventArgs e)
        {
            try
            {
                // This only logs the new value; the settings take it when Save is confirmed.
                Logger.WriteOperator(FileManager.Version, "Updating - " + this.sliderVoltage.Tag.ToString() + ":" + this.sliderVoltage.Value);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Cannot set the voltage. " + ex.Message,
                                "Settings", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                Logger.WriteOperator(FileManager.AppGuiVersion, "Cannot set the voltage.");
            }
        }

        /// <summary>
        /// Disposes the designer container when one exists, then lets the base form release its own
        /// resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Properties are set between BeginInit/SuspendLayout and EndInit/ResumeLayout, so layout
        /// runs once after every control is configured. The slider's Load and Leave handlers and
        /// the form's Load handler are wired here, so the stored voltage is loaded only while these
        /// hookups stay. Equal minimum and maximum sizes plus the FixedSingle border keep the
        /// dialog at 328 by 150.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VoltageSettingsForm));
            this.office2010BlueTheme = new Telerik.WinControls.Themes.Office2010BlueTheme();
            this.buttonDefault = new RadButton();
            this.buttonCancel = new RadButton();
            this.buttonSave = new RadButton();
            this.sliderVoltage = new SliderControl();
            ((System.ComponentModel.ISupportInitialize)(this.buttonDefault)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonSave)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            //
            // buttonDefault
            //
            this.buttonDefault.Font = new Font("Segoe UI", 9F);
            this.buttonDefault.Location = new Point(13, 69);
            this.buttonDefault.Name = "buttonDefault";
            this.buttonDefault.Size = new Size(85, 32);
            this.buttonDefault.TabIndex = 1;
            this.buttonDefault.Text = "&Default";
            this.buttonDefault.TextWrap = true;
            this.buttonDefault.ThemeName = "Office2010Blue";
            this.buttonDefault.Click += new EventHandler(this.buttonDefault_Click);
            //
            // buttonCancel
            //
            this.buttonCancel.Font = new Font("Segoe UI", 9F);
            this.buttonCancel.Location = new Point(223, 69);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(85, 32);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.ThemeName = "Office2010Blue";
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            //
            // buttonSave
            //
            this.buttonSave.Font = new Font("Segoe UI", 9F);
            this.buttonSave.Location = new Point(118, 69);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new Size(85, 32);
            this.buttonSave.TabIndex = 2;
            this.buttonSave.Text = "Save";
            this.buttonSave.TextWrap = true;
            this.buttonSave.ThemeName = "Office2010Blue";
            this.buttonSave.Click += new EventHandler(this.buttonSave_Click);
            //
            // sliderVoltage
            //
            this.sliderVoltage.IsActive = true;
            this.sliderVoltage.InitialValue = defaultVoltage;
            this.sliderVoltage.LabelText = "Voltage";
            this.sliderVoltage.LargeChange = 5;
            this.sliderVoltage.Location = new Point(13, 16);
            this.sliderVoltage.MaximumLimit = 55F;
            this.sliderVoltage.MinimumLimit = 35F;
            this.sliderVoltage.Name = "sliderVoltage";
            this.sliderVoltage.Size = new Size(284, 34);
            this.sliderVoltage.SmallChange = 1;
            this.sliderVoltage.TabIndex = 0;
            this.sliderVoltage.Tag = "Voltage";
            this.sliderVoltage.Units = "V";
            this.sliderVoltage.Value = defaultVoltage;
            this.sliderVoltage.Load += new EventHandler(this.sliderVoltage_Load);
            this.sliderVoltage.Leave += new EventHandler(this.sliderVoltage_Leave);
            //
            // VoltageSettingsForm
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Control;
            this.ClientSize = new Size(320, 117);
            this.Controls.Add(this.buttonDefault);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.sliderVoltage);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximumSize = new Size(328, 150);
            this.MinimumSize = new Size(328, 150);
            this.Name = "FormERTSettings";
            this.RootElement.ApplyShapeToControl = true;
            this.RootElement.MaxSize = new Size(328, 150);
            this.Text = "Fabrikam Release Tool - Electronic";
            this.ThemeName = "Office2010Blue";
            this.Load += new EventHandler(this.SettingsReleaseToolElectronicForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.buttonDefault)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonSave)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
