/*
 * Lets the operator set three delta-current limits in mA, one each for switches, the ballistic
 * release tool and the ControlFire safety sub, and stores them in the session's app settings. Load
 * gives each slider a lower bound from the default limit of a newly created node of the matching
 * type, an upper bound of MaximumDeltaCurrent, and the saved value. Default moves every slider
 * back to its lower bound, and Save copies the three values into the settings, logs them, persists
 * the settings and closes.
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
    /// Edits the three delta-current limits that ActiveToolString.UpdateDeltaCurrents pushes onto
    /// the tools. Each limit is kept at or above the default limit of its kind of tool.
    /// </summary>
    public class DeltaCurrentDialog : RadForm
    {
        /// <summary>
        /// The fixed limit the library uses for new switches and the motorized release tool.
        /// </summary>
        private const float MaximumDeltaCurrent = 150f;

        private System.ComponentModel.IContainer components = null;
        private Telerik.WinControls.Themes.Office2010BlueTheme office2010BlueTheme;
        private SliderControl sliderRegular;
        private SliderControl sliderBallistic;
        private SliderControl sliderSafetySub;
        private RadButton buttonDefault;
        private RadButton buttonSave;
        private RadButton buttonCancel;

        public DeltaCurrentDialog()
        {
            InitializeComponent();
        }

        private void DeltaCurrentDialog_Load(object sender, EventArgs e)
        {
            this.BackColor = AppContext.FormBackColor;
            this.buttonSave.ButtonElement.ToolTipText = "Saves the delta current limits.";
            this.buttonCancel.ButtonElement.ToolTipText = "Discards the changes and closes the dialog.";
            this.buttonDefault.ButtonElement.ToolTipText = "Resets the limits to the default values.";
            // The new GunNode is built only to read its DefaultDeltaCurrentLimit; the next two
            // lines do the same with a ballistic release tool node and a safety sub node.
            SetSlider(this.sliderRegular, new GunNode().DefaultDeltaCurrentLimit, AppContext.Session.AppSettings.Data.RegularSwitchesDeltaCurrent);
            SetSlider(this.sliderBallistic, new ReleaseToolBallisticNode().DefaultDeltaCurrentLimit, AppContext.Session.AppSettings.Data.ReleaseToolBallisticDeltaCurrent);
            SetSlider(this.sliderSafetySub, new SafetySubNode().DefaultDeltaCurrentLimit, AppContext.Session.AppSettings.Data.ControlFireSafetySubDeltaCurrent);
        }

        /// <summary>
        /// Both limits are set before Value so the range is in place when the saved value is
        /// applied. InitialValue is set to the minimum, which is what buttonDefault_Click restores.
        /// For example, a default of 80 and a saved value of 120 give a slider from 80 to 150 that
        /// shows 120.
        /// </summary>
        private static void SetSlider(SliderControl slider, int minimum, int value)
        {
            slider.MinimumLimit = minimum;
            slider.MaximumLimit = MaximumDeltaCurrent;
            slider.InitialValue = minimum;
            slider.Value = value;
        }

        private void buttonDefault_Click(object sender, EventArgs e)
        {
            Logger.WriteOperator(FileManager.AppGuiVersion, this.Text + " > Default");
            // Default only moves the sliders and writes nothing to the settings until Save, so
            // Cancel after Default keeps the stored limits.
            this.sliderRegular.Value = this.sliderRegular.InitialValue;
            this.sliderBallistic.Value = this.sliderBallistic.InitialValue;
            this.sliderSafetySub.Value = this.sliderSafetySub.InitialValue;
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            // The cast to int drops any fractional part of a slider value, so 120.7 would be
            // stored as 120.
            AppContext.Session.AppSettings.Data.RegularSwitchesDeltaCurrent = (int)this.sliderRegular.Value;
            AppContext.Session.AppSettings.Data.ReleaseToolBallisticDeltaCurrent = (int)this.sliderBallistic.Value;
            AppContext.Session.AppSettings.Data.ControlFireSafetySubDeltaCurrent = (int)this.sliderSafetySub.Value;
            Logger.WriteOperator(FileManager.AppGuiVersion, TextFormatter.Format("{0} > Save: switches {1} mA, ballistic release tool {2} mA, safety sub {3} mA",
                                 this.Text, AppContext.Session.AppSettings.Data.RegularSwitchesDeltaCurrent,
                                 AppContext.Session.AppSettings.Data.ReleaseToolBallisticDeltaCurrent,
                                 AppContext.Session.AppSettings.Data.ControlFireSafetySubDeltaCurrent));
            AppContext.Session.AppSettings.Save();
            this.Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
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

        /// <summary>
        /// Applies the layout shared by the three sliders; the callers place them at y 16, 56 and
        /// 96, each 34 pixels high.
        /// </summary>
        private static void InitializeSlider(SliderControl slider, string name, string text, int y, int tabIndex)
        {
            slider.IsActive = true;
            slider.LabelText = text;
            slider.LargeChange = 10;
            slider.Location = new Point(13, y);
            slider.Name = name;
            slider.Size = new Size(284, 34);
            slider.SmallChange = 1;
            slider.TabIndex = tabIndex;
            slider.Tag = text;
            slider.Units = "mA";
        }

        private void InitializeComponent()
        {
            this.office2010BlueTheme = new Telerik.WinControls.Themes.Office2010BlueTheme();
            this.sliderRegular = new SliderControl();
            this.sliderBallistic = new SliderControl();
            this.sliderSafetySub = new SliderControl();
            this.buttonDefault = new RadButton();
            this.buttonSave = new RadButton();
            this.buttonCancel = new RadButton();
            ((System.ComponentModel.ISupportInitialize)(this.buttonDefault)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonSave)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            InitializeSlider(this.sliderRegular, "sliderRegular", "Switches", 16, 0);
            InitializeSlider(this.sliderBallistic, "sliderBallistic", "Release Tool - Ballistic", 56, 1);
            InitializeSlider(this.sliderSafetySub, "sliderSafetySub", "ControlFire Safety Sub", 96, 2);
            //
            // buttonDefault
            //
            this.buttonDefault.Font = new Font("Segoe UI", 9F);
            this.buttonDefault.Location = new Point(13, 140);
            this.buttonDefault.Name = "buttonDefault";
            this.buttonDefault.Size = new Size(85, 32);
            this.buttonDefault.TabIndex = 3;
            this.buttonDefault.Text = "&Default";
            this.buttonDefault.ThemeName = "Office2010Blue";
            this.buttonDefault.Click += new EventHandler(this.buttonDefault_Click);
            //
            // buttonSave
            //
            this.buttonSave.Font = new Font("Segoe UI", 9F);
            this.buttonSave.Location = new Point(118, 140);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new Size(85, 32);
            this.buttonSave.TabIndex = 4;
            this.buttonSave.Text = "&Save";
            this.buttonSave.ThemeName = "Office2010Blue";
            this.buttonSave.Click += new EventHandler(this.buttonSave_Click);
            //
            // buttonCancel
            //
            this.buttonCancel.Font = new Font("Segoe UI", 9F);
            this.buttonCancel.Location = new Point(223, 140);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(85, 32);
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.ThemeName = "Office2010Blue";
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            //
            // DeltaCurrentDialog
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(320, 186);
            this.Controls.Add(this.sliderRegular);
            this.Controls.Add(this.sliderBallistic);
            this.Controls.Add(this.sliderSafetySub);
            this.Controls.Add(this.buttonDefault);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormDeltaCurrent";
            this.RootElement.ApplyShapeToControl = true;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Delta Current Limits";
            this.ThemeName = "Office2010Blue";
            this.Load += new EventHandler(this.DeltaCurrentDialog_Load);
            ((System.ComponentModel.ISupportInitialize)(this.buttonDefault)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonSave)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
