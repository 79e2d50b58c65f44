/*
 * Lets the user edit three wireline power supply settings through sliders backed by one shared
 * WirelineSettingCollection. When a slider loads, it fills its limits and value from the
 * collection entry whose key is the slider's Tag, opening the job-folder settings file first if
 * nothing is loaded yet. Leaving a slider writes its value back into that entry in memory only.
 * Save copies all three values into the collection and writes it to the job folder, while Defaults
 * reloads the collection from the file beside the assembly and refreshes every slider.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Talvevex.CFSoftware;
using Talvevex.Communication;
using Telerik.WinControls.UI;

namespace GunControl
{
    public partial class WirelineSettingsForm : RadForm
    {
        /// <summary>
        /// Save asks for confirmation only when the communication voltage is strictly above this,
        /// so 46 V prompts and 45 V does not.
        /// </summary>
        public const int MaxSafeVoltage = 45;

        /// <summary>
        /// An empty collection means "not loaded yet", so only the first slider load opens a file.
        /// </summary>
        private WirelineSettingCollection wirelineSettings = new WirelineSettingCollection();

        public WirelineSettingsForm()
        {
            InitializeComponent();
            this.BackColor = AppContext.FormBackColor;
            SetToolTips();
        }

        private void SetToolTips()
        {
            this.btnSave.ButtonElement.ToolTipText = "Saves the W/L power supply settings in the current job folder";
            this.btnCancel.ButtonElement.ToolTipText = "Discards the changes and closes the dialog";
            this.btnRestore.ButtonElement.ToolTipText = "Resets all preferences to factory";
        }

        /// <summary>
        /// Requires the sender to be a SliderControl whose Tag matches a key in the settings
        /// collection.
        /// </summary>
        private void OnLoad_SliderSetting(object sender, EventArgs e)
        {
            string defaultFile = FileManager.AssemblyPath + FileManager.WLSettingsFileName;
            string jobFile = AppContext.Session.AppSettings.Data.JobFolderPath + "\\" + FileManager.WLSettingsFileName;

            if (this.wirelineSettings.Count == 0)
            {
                // The default copy is made only when the job file is missing, so an existing job
                // file is never overwritten.
                if (!File.Exists(jobFile) && File.Exists(defaultFile))
                {
                    File.Copy(defaultFile, jobFile);
                }
                this.wirelineSettings.Open(jobFile);
            }

            SliderControl slider = (SliderControl)sender;
            try
            {
                // A missing key or an unparsable number falls to the catch. Any limits set before
                // the failure keep their new values, and the rest keep their designer values.
                slider.MaximumLimit = float.Parse(this.wirelineSettings[slider.Tag.ToString()].Max, TextFormatter.TextFormat);
                slider.MinimumLimit = float.Parse(this.wirelineSettings[slider.Tag.ToString()].Min, TextFormatter.TextFormat);
                slider.InitialValue = float.Parse(this.wirelineSettings[slider.Tag.ToString()].Init, TextFormatter.TextFormat);
                slider.Value = slider.InitialValue;
            }
            catch
            {
                string message = "Unable to load '" + slider.Tag.ToString() + "' from WscSettings.xml";
                MessageBox.Show(message, "W/L Power Supply Settings", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                Logger.WriteOperator(FileManager.Version, message);
                // Repeats the copy check so the job folder gets a settings file even when loading
                // failed.
                if (!File.Exists(jobFile) && File.Exists(defaultFile))
                {
                    File.Copy(defaultFile, jobFile);
                }
            }
        }

        private void OnLeave_SliderSetting(object sender, EventArgs e)
        {
            try
            {
                SliderControl slider = (SliderControl)sender;
                // Only the in-memory entry changes here; nothing reaches disk until Save.
                this.wirelineSettings[slider.Tag.ToString()].Init = slider.Value.ToString(TextFormatter.TextFormat);
                Logger.WriteOperator(FileManager.Version, "Updating - " + slider.Tag.ToString() + ":" + slider.Value.ToString(TextFormatter.TextFormat));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Slider Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void OnClick_btnSave(object sender, EventArgs e)
        {
            try
            {
                DialogResult result = DialogResult.Yes;
                // If the voltage is at or below the limit, result stays Yes and saving goes ahead
                // with no prompt.
                if (this.sliderCheckVoltage.Value > MaxSafeVoltage)
                {
                    string question = string.Format("Are you sure you want to set the voltage to {0}?\n\nAnything above {1} V could cause Enable Fire to fail. ", this.sliderCheckVoltage.Value, MaxSafeVoltage);
                    // When automation is on, answering Yes also turns it off; answering No leaves
                    // it on and saves nothing.
                    if (AppContext.Session.AppSettings.Data.IsGunControlAutomated)
                    {
                        question += "Additionally, On-the-Fly will be disabled.";
                        result = MessageBox.Show(question, "Save Settings", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (result == DialogResult.Yes)
                        {
                            AppContext.Session.AppSettings.Data.IsGunControlAutomated = false;
                        }
                    }
                    else
                    {
                        result = MessageBox.Show(question, "Save Settings", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    }
                }

                if (result == DialogResult.Yes)
                {
                    Logger.WriteOperator(FileManager.AppGuiVersion, this.Text + " > Save");
                    // All three values are copied from the sliders again, so the file matches what
                    // is on screen whether or not each Leave handler ran.
                    this.wirelineSettings["Fire ma Setting"].Init = this.sliderFireCurrent.Value.ToString(TextFormatter.TextFormat);
                    this.wirelineSettings["PS Volt Setting"].Init = this.sliderCheckVoltage.Value.ToString(TextFormatter.TextFormat);
                    this.wirelineSettings["PS ma Setting"].Init = this.sliderCheckCurrent.Value.ToString(TextFormatter.TextFormat);
                    // Close runs only after a successful save; an exception shows a message and
                    // keeps the dialog open.
                    this.wirelineSettings.Save(AppContext.Session.AppSettings.Data.JobFolderPath + "\\" + FileManager.WLSettingsFileName);
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Unable to save the new settings. " + ex.Message, "W/L Power Supply Settings", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void OnClick_btnCancel(object sender, EventArgs e)
        {
            this.Close();
        }

        private void OnClick_btnRestoreDefaults(object sender, EventArgs e)
        {
            Logger.WriteEmptyLineOperator();
            Logger.WriteOperator(FileManager.AppGuiVersion, this.Text + " > Defaults");
            // Replaces the collection's contents with the defaults; the job file stays unchanged
            // until Save. Because the collection is no longer empty, the reload below does not
            // reopen the job file.
            this.wirelineSettings.Open(FileManager.AssemblyPath + FileManager.WLSettingsFileName);
            ReloadSliders();
        }

        private void ReloadSliders()
        {
            // Reuses the load handler for each slider, so limits, initial value and value all come
            // from the newly opened defaults.
            SliderControl[] sliders = new SliderControl[] { this.sliderCheckVoltage, this.sliderCheckCurrent, this.sliderFireCurrent };
            foreach (SliderControl slider in sliders)
            {
                OnLoad_SliderSetting(slider, new EventArgs());
            }
        }
    }
}
