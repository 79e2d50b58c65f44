/*
 * A settings dialog that edits the depth options in AppContext.Session.AppSettings.Data: the unit
 * (feet or meters), the Warrior library file and whether Warrior depth runs, and whether stop
 * depth is on with its delta range. Load copies the stored settings into the controls and only
 * then hooks the two check-box handlers, so loading does not start the library or show stop-depth
 * messages. The delta is always stored in whole inches and shown in the current unit by
 * UpdateDeltaDepth, which the Leave, unit and Load paths all call. Each handler writes its setting
 * at once, so OK only closes the form.
 */
using System;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Telerik.WinControls.Themes;

using Talvevex.CFSoftware;
using Talvevex.Communication;

namespace GunControl
{
    public class DepthSettingsForm : Telerik.WinControls.UI.RadForm
    {
        /// <summary>
        /// Delta limits are held in inches, whatever the display unit, and are checked after the
        /// typed value is converted and cut to a whole number.
        /// </summary>
        private const int MinDeltaDepthInInches = 2;
        private const int MaxDeltaDepthInInches = 240;
        private const int DefaultDeltaDepthInInches = 72;
        /// <summary>
        /// The delta as last shown in the box, in the current unit; TextBoxDelta_Leave compares the
        /// parsed text with it to skip input that has not changed.
        /// </summary>
        private float deltaDepth;
        /// <summary>
        /// True only while CheckBoxWarriorDepth_ToggleStateChanging runs, so the stop-depth handler
        /// can tell its own forced change apart from an operator click.
        /// </summary>
        private bool isChangingWarriorDepth;
        /// <summary>
        /// Used only to turn the fire relay back on when stop depth is switched off.
        /// </summary>
        private SpsDataDisplay spsDataDisplay;

        public DepthSettingsForm(SpsDataDisplay spsDataDisplay)
        {
            InitializeComponent();

            this.spsDataDisplay = spsDataDisplay;
        }

        private void FormDepthSettings_Load(object sender, System.EventArgs e)
        {
            BackColor = AppContext.FormBackColor;

            SetLibraryFileName(AppContext.Session.AppSettings.Data.WarriorLibraryFileName);

            // The state is set before ToggleStateChanging is hooked, so this does not call
            // WarriorDepth.Start on load.
            checkBoxWarriorDepth.ToggleState = AppContext.Session.AppSettings.Data.IsWarriorDepthEnabled ? Telerik.WinControls.Enumerations.ToggleState.On : Telerik.WinControls.Enumerations.ToggleState.Off;

            labelFile.Enabled = !AppContext.Session.AppSettings.Data.IsWarriorDepthEnabled;

            textBoxFile.Enabled = !AppContext.Session.AppSettings.Data.IsWarriorDepthEnabled;

            buttonBrowse.Enabled = !AppContext.Session.AppSettings.Data.IsWarriorDepthEnabled;

            checkBoxWarriorDepth.ToggleStateChanging += CheckBoxWarriorDepth_ToggleStateChanging;

            checkBoxStopDepth.Enabled = AppContext.Session.AppSettings.Data.IsWarriorDepthEnabled;

            checkBoxStopDepth.ToggleState = AppContext.Session.AppSettings.Data.IsWarriorStopDepthEnabled ? Telerik.WinControls.Enumerations.ToggleState.On : Telerik.WinControls.Enumerations.ToggleState.Off;
            // Hooked after the initial state is set, so loading shows no stop-depth message and
            // does not touch the fire relay.
            checkBoxStopDepth.ToggleStateChanged += CheckBoxStopDepth_ToggleStateChanged;

            // The feet handler is wired in InitializeComponent, so if this turns feet Off it runs
            // RadioButtonFeet_ToggleStateChanged, which writes back the same unit and refreshes
            // the delta.
            radioButtonFeet.ToggleState = AppContext.Session.AppSettings.Data.IsDepthInFeet ? Telerik.WinControls.Enumerations.ToggleState.On : Telerik.WinControls.Enumerations.ToggleState.Off;

            radioButtonMeters.ToggleState = AppContext.Session.AppSettings.Data.IsDepthInFeet ? Telerik.WinControls.Enumerations.ToggleState.Off : Telerik.WinControls.Enumerations.ToggleState.On;
            UpdateDeltaDepth();

        }

        /// <summary>
        /// Shows the stored inch value converted to the current unit, so a unit switch changes only
        /// the display, never the stored delta.
        /// </summary>
        private void UpdateDeltaDepth()
        {

            labelDelta.Enabled = AppContext.Session.AppSettings.Data.IsWarriorStopDepthEnabled;

            labelDeltaUnit.Text = AppContext.Session.AppSettings.Data.DepthUnit;

            textBoxDelta.Enabled = AppContext.Session.AppSettings.Data.IsWarriorStopDepthEnabled;

            deltaDepth = AppContext.Session.AppSettings.ConvertInchesToUnit(AppContext.Session.AppSettings.Data.DeltaWarriorDepthInInches);
            textBoxDelta.Text = deltaDepth.ToString(TextFormatter.TextFormat);
        }

        private void SetLibraryFileName(string fileName)
        {

            textBoxFile.Text = fileName;

            // Skipped on empty text, where the caret position would come out as -1; otherwise the
            // caret goes just before the last character.
            if (textBoxFile.Text.Length > 0)
            {
                textBoxFile.SelectionStart = textBoxFile.Text.Length - 1;
                textBoxFile.SelectionLength = 0;
            } // end if
        }

        /// <summary>
        /// Parses with NumberStyles.Any and TextFormatter.TextFormat, then converts to inches by
        /// the current unit and stores the result cut to an int. If the conversion gives 18.9
        /// inches, 18 is stored and the box is redrawn from that.
        /// </summary>
        private void TextBoxDelta_Leave(object sender, System.EventArgs e)
        {
            float value;
            if (float.TryParse(textBoxDelta.Text, System.Globalization.NumberStyles.Any, TextFormatter.TextFormat, out value))
            {
                // Text that parses to the shown value writes nothing, so leaving the box untouched
                // never rounds the stored value again.
                if (deltaDepth != value)
                {
                    if (IsDeltaDepthInRange(value))
                    {
                        AppContext.Session.AppSettings.Data.DeltaWarriorDepthInInches = AppContext.Session.AppSettings.Data.IsDepthInFeet ? (int)DepthConverter.FeetToInches(value) : (int)DepthConverter.MetersToInches(value);
                    } // end if
                    else
                    {
                        // Out-of-range input falls back to the 72-inch default, not to the value
                        // stored before.
                        AppContext.Session.AppSettings.Data.DeltaWarriorDepthInInches = DefaultDeltaDepthInInches;

                        var format = "The delta depth must be in the range: {0}-{1} {2}. It will be reset to {3}.";

                        var message = TextFormatter.Format(format, AppContext.Session.AppSettings.ConvertInchesToUnit(MinDeltaDepthInInches), AppContext.Session.AppSettings.ConvertInchesToUnit(MaxDeltaDepthInInches), AppContext.Session.AppSettings.Data.DepthUnit, AppContext.Session.AppSettings.ConvertInchesToUnit(DefaultDeltaDepthInInches));

                        System.Windows.Forms.MessageBox.Show(message, "Delta Depth Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                        textBoxDelta.Focus();
                    }
                } // end if
            } // end if
            else
            {
                // Text that does not parse also resets the stored delta to the default.
                AppContext.Session.AppSettings.Data.DeltaWarriorDepthInInches = DefaultDeltaDepthInInches;

                System.Windows.Forms.MessageBox.Show(textBoxDelta.Text + " is not a number.", "Delta Depth Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                textBoxDelta.Focus();
            } // end else

            // This always redisplays the stored value in the current unit, so the box shows the
            // truncated or reset value rather than what was typed. Focus returns to the delta box
            // only after an error message.
            UpdateDeltaDepth();

        }

        private void CheckBoxWarriorDepth_ToggleStateChanging(object sender, Telerik.WinControls.UI.StateChangingEventArgs e)
        {
            // Set for the whole handler because its last step forces the stop-depth box Off. That
            // raises CheckBoxStopDepth_ToggleStateChanged, which reads this flag and shows no
            // message for that side effect.
            isChangingWarriorDepth = true;
            // The Changing event is used so that a failed Start can cancel the toggle and leave
            // the box as it was.
            if (e.NewValue == Telerik.WinControls.Enumerations.ToggleState.On)
            {
                // The path in the box is saved only once Start accepts it; on failure the box goes
                // back to the saved path.
                if (AppContext.Session.WarriorDepth.Start(textBoxFile.Text))
                {
                    AppContext.Session.AppSettings.Data.WarriorLibraryFileName = textBoxFile.Text;

                    System.Windows.Forms.MessageBox.Show("The Warrior Depth was successfully enabled.", "Warrior Depth", MessageBoxButtons.OK);
                } // end if
                else
                {
                    e.Cancel = true;
                    SetLibraryFileName(AppContext.Session.AppSettings.Data.WarriorLibraryFileName);

                    System.Windows.Forms.MessageBox.Show("The Warrior library cannot be loaded.", "Warrior Depth Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
            } // end if
            else
            {
                AppContext.Session.WarriorDepth.Stop();
            } // end else

            // The enabled setting follows IsStarted, not the requested state, so after a failed or
            // cancelled start it stays false.
            AppContext.Session.AppSettings.Data.IsWarriorDepthEnabled = AppContext.Session.WarriorDepth.IsStarted;

            checkBoxStopDepth.Enabled = AppContext.Session.AppSettings.Data.IsWarriorDepthEnabled;

            // The delta controls need both Warrior depth and stop depth on, while the file
            // controls are enabled only while Warrior depth is off.
            labelDelta.Enabled = AppContext.Session.AppSettings.Data.IsWarriorDepthEnabled && AppContext.Session.AppSettings.Data.IsWarriorStopDepthEnabled;

            textBoxDelta.Enabled = AppContext.Session.AppSettings.Data.IsWarriorDepthEnabled && AppContext.Session.AppSettings.Data.IsWarriorStopDepthEnabled;

            labelFile.Enabled = !AppContext.Session.AppSettings.Data.IsWarriorDepthEnabled;

            textBoxFile.Enabled = !AppContext.Session.AppSettings.Data.IsWarriorDepthEnabled;

            buttonBrowse.Enabled = !AppContext.Session.AppSettings.Data.IsWarriorDepthEnabled;

            // Every Warrior-depth toggle clears stop depth. If that box was On, its handler runs
            // under the flag, turns the relay back on and shows no message.
            checkBoxStopDepth.ToggleState = Telerik.WinControls.Enumerations.ToggleState.Off;
            isChangingWarriorDepth = false;

        }

        private void CheckBoxStopDepth_ToggleStateChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs e)
        {
            // Stop depth can only be stored as on while Warrior depth is enabled, whatever state
            // the box reports.
            AppContext.Session.AppSettings.Data.IsWarriorStopDepthEnabled = (AppContext.Session.AppSettings.Data.IsWarriorDepthEnabled && (e.ToggleState == Telerik.WinControls.Enumerations.ToggleState.On));

            labelDelta.Enabled = AppContext.Session.AppSettings.Data.IsWarriorStopDepthEnabled;

            textBoxDelta.Enabled = AppContext.Session.AppSettings.Data.IsWarriorStopDepthEnabled;

            if (AppContext.Session.AppSettings.Data.IsWarriorStopDepthEnabled)
            {
                if (!isChangingWarriorDepth)
                {
                    System.Windows.Forms.MessageBox.Show("The SPS Fire switch will be disabled once you open the Gun Control screen. It will " +
                        "be enabled again within the Gun Control screen only when the armed switch is within the Stop depth range.",
                        "Stop Depth", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                }
                // Turning stop depth on does not call the relay here; only turning it off calls
                // EnableFireRelay.
                return;
            }

            // With stop depth off, the fire relay is enabled again. The message is shown only when
            // the operator changed the box, not when the depth check box handler did.
            if (spsDataDisplay.EnableFireRelay(true) && !isChangingWarriorDepth)
            {
                System.Windows.Forms.MessageBox.Show("The SPS Fire switch is enabled. ControlFire will not control the Fire switch during operation.",
                    "Stop Depth", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Only the feet button is handled, since the meters button toggles with it; the stored
        /// inch delta is then shown again in the new unit.
        /// </summary>
        private void RadioButtonFeet_ToggleStateChanged(object sender, Telerik.WinControls.UI.StateChangedEventArgs e)
        {

            AppContext.Session.AppSettings.Data.IsDepthInFeet = (e.ToggleState == Telerik.WinControls.Enumerations.ToggleState.On);

            UpdateDeltaDepth();
        }

        /// <summary>
        /// An empty box is filled from the path the registry lookup returns; if the lookup fails,
        /// the box stays empty.
        /// </summary>
        private void TextBoxFile_Leave(object sender, System.EventArgs e)
        {
            string fileName;
            if (string.IsNullOrEmpty(textBoxFile.Text) && WarriorDepth.GetLibraryFileNameFromRegistry(out fileName))
            {

                SetLibraryFileName(fileName);
            }

        }

        private void ButtonBrowse_Click(object sender, System.EventArgs e)
        {

            using (System.Windows.Forms.OpenFileDialog dialog = new System.Windows.Forms.OpenFileDialog())
            {

                try
                {
                    // GetDirectoryName can throw on a malformed saved path, so the catch falls
                    // back to an empty start directory.
                    dialog.InitialDirectory = System.IO.Path.GetDirectoryName(AppContext.Session.AppSettings.Data.WarriorLibraryFileName);
                }
                catch
                {
                    dialog.InitialDirectory = "";
                }
                dialog.DefaultExt = "DLL";
                dialog.Title = "Open File";
                dialog.FileName = "WDBase32.dll";

                // The filter's label names one file, but its pattern lists every DLL in the
                // folder.
                dialog.Filter = "WDBase32.dll|*.DLL";
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    // The chosen path only fills the box; it is stored when Warrior depth is next
                    // enabled.
                    SetLibraryFileName(dialog.FileName);
                } // end if
            } // end using

        }

        private void ButtonOK_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        private static bool IsDeltaDepthInRange(float depth)
        {

            // Uses the same conversion and int cast as TextBoxDelta_Leave, so the range check sees
            // the value that would be stored. A converted 1.9 inches becomes 1 and fails the
            // minimum of 2.
            int depthInInches = AppContext.Session.AppSettings.Data.IsDepthInFeet ? (int)DepthConverter.FeetToInches(depth) : (int)DepthConverter.MetersToInches(depth);
            return (depthInInches >= MinDeltaDepthInInches) && (depthInInches <= MaxDeltaDepthInInches);
        }

        /// <summary>
        /// Unhooks the handlers wired here and in InitializeComponent before base disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                buttonOK.Click -= ButtonOK_Click;
                textBoxFile.Leave -= TextBoxFile_Leave;
                textBoxDelta.Leave -= TextBoxDelta_Leave;

                radioButtonFeet.ToggleStateChanged -= RadioButtonFeet_ToggleStateChanged;
                checkBoxStopDepth.ToggleStateChanged -= CheckBoxStopDepth_ToggleStateChanged;
                checkBoxWarriorDepth.ToggleStateChanging -= CheckBoxWarriorDepth_ToggleStateChanging;

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. It hooks the feet radio button, OK, Browse and both Leave handlers,
        /// but not the check boxes, which Load hooks after setting their state.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DepthSettingsForm));
            this.buttonOK = new Telerik.WinControls.UI.RadButton();
            this.groupBox = new Telerik.WinControls.UI.RadGroupBox();
            this.labelDeltaUnit = new Telerik.WinControls.UI.RadLabel();
            this.labelDelta = new Telerik.WinControls.UI.RadLabel();
            this.labelFile = new Telerik.WinControls.UI.RadLabel();
            this.textBoxDelta = new Telerik.WinControls.UI.RadTextBox();
            this.buttonBrowse = new Telerik.WinControls.UI.RadButton();
            this.textBoxFile = new Telerik.WinControls.UI.RadTextBox();
            this.checkBoxStopDepth = new Telerik.WinControls.UI.RadCheckBox();
            this.checkBoxWarriorDepth = new Telerik.WinControls.UI.RadCheckBox();
            this.labelUnit = new Telerik.WinControls.UI.RadLabel();
            this.radioButtonMeters = new Telerik.WinControls.UI.RadRadioButton();
            this.radioButtonFeet = new Telerik.WinControls.UI.RadRadioButton();
            this.office2010BlueTheme = new Telerik.WinControls.Themes.Office2010BlueTheme();
            ((System.ComponentModel.ISupportInitialize)(this.buttonOK)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox)).BeginInit();
            this.groupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.labelDeltaUnit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelDelta)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelFile)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxDelta)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonBrowse)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxFile)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxStopDepth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxWarriorDepth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelUnit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioButtonMeters)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioButtonFeet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            this.buttonOK.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.buttonOK.Location = new System.Drawing.Point(259, 284);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(85, 32);
            this.buttonOK.TabIndex = 4;
            this.buttonOK.Text = "OK";
            this.buttonOK.ThemeName = "Office2010Blue";
            this.buttonOK.Click += new System.EventHandler(this.ButtonOK_Click);
            // 
            // groupBox
            // 
            this.groupBox.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.groupBox.Controls.Add(this.labelDeltaUnit);
            this.groupBox.Controls.Add(this.labelDelta);
            this.groupBox.Controls.Add(this.labelFile);
            this.groupBox.Controls.Add(this.textBoxDelta);
            this.groupBox.Controls.Add(this.buttonBrowse);
            this.groupBox.Controls.Add(this.textBoxFile);
            this.groupBox.Controls.Add(this.checkBoxStopDepth);
            this.groupBox.Controls.Add(this.checkBoxWarriorDepth);
            this.groupBox.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.groupBox.HeaderText = "Warrior Settings";
            this.groupBox.Location = new System.Drawing.Point(19, 67);
            this.groupBox.Name = "groupBox";
            this.groupBox.Size = new System.Drawing.Size(325, 192);
            this.groupBox.TabIndex = 3;
            this.groupBox.Text = "Warrior Settings";
            this.groupBox.ThemeName = "ControlDefault";
            // 
            // labelDeltaUnit
            // 
            this.labelDeltaUnit.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.labelDeltaUnit.Location = new System.Drawing.Point(260, 145);
            this.labelDeltaUnit.MaximumSize = new System.Drawing.Size(0, 30);
            this.labelDeltaUnit.Name = "labelDeltaUnit";
            this.labelDeltaUnit.RootElement.MaxSize = new System.Drawing.Size(0, 30);
            this.labelDeltaUnit.Size = new System.Drawing.Size(36, 25);
            this.labelDeltaUnit.TabIndex = 7;
            this.labelDeltaUnit.Text = "feet";
            this.labelDeltaUnit.ThemeName = "Office2010Blue";
            this.labelDeltaUnit.UseMnemonic = false;
            // 
            // labelDelta
            // 
            this.labelDelta.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.labelDelta.Location = new System.Drawing.Point(14, 145);
            this.labelDelta.Name = "labelDelta";
            this.labelDelta.Size = new System.Drawing.Size(183, 25);
            this.labelDelta.TabIndex = 5;
            this.labelDelta.Text = "Delta Depth Range: +/−";
            this.labelDelta.ThemeName = "Office2010Blue";
            this.labelDelta.UseMnemonic = false;
            // 
            // labelFile
            // 
            this.labelFile.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.labelFile.Location = new System.Drawing.Point(14, 65);
            this.labelFile.Name = "labelFile";
            this.labelFile.Size = new System.Drawing.Size(90, 25);
            this.labelFile.TabIndex = 1;
            this.labelFile.Text = "Library File:";
            this.labelFile.ThemeName = "Office2010Blue";
            this.labelFile.UseMnemonic = false;
            // 
            // textBoxDelta
            // 
            this.textBoxDelta.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.textBoxDelta.Location = new System.Drawing.Point(201, 144);
            this.textBoxDelta.Name = "textBoxDelta";
            this.textBoxDelta.Size = new System.Drawing.Size(56, 27);
            this.textBoxDelta.TabIndex = 6;
            this.textBoxDelta.ThemeName = "Office2010Blue";
            this.textBoxDelta.Leave += new System.EventHandler(this.TextBoxDelta_Leave);
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.buttonBrowse.Location = new System.Drawing.Point(269, 64);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(27, 27);
            this.buttonBrowse.TabIndex = 3;
            this.buttonBrowse.Text = "&...";
            this.buttonBrowse.TextWrap = true;
            this.buttonBrowse.ThemeName = "Office2010Blue";
            this.buttonBrowse.Click += new System.EventHandler(this.ButtonBrowse_Click);
            // 
            // textBoxFile
            // 
            this.textBoxFile.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.textBoxFile.Location = new System.Drawing.Point(109, 64);
            this.textBoxFile.Name = "textBoxFile";
            this.textBoxFile.Size = new System.Drawing.Size(148, 27);
            this.textBoxFile.TabIndex = 2;
            this.textBoxFile.ThemeName = "Office2010Blue";
            this.textBoxFile.Leave += new System.EventHandler(this.TextBoxFile_Leave);
            // 
            // checkBoxStopDepth
            // 
            this.checkBoxStopDepth.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.checkBoxStopDepth.Location = new System.Drawing.Point(14, 105);
            this.checkBoxStopDepth.Name = "checkBoxStopDepth";
            this.checkBoxStopDepth.Size = new System.Drawing.Size(158, 25);
            this.checkBoxStopDepth.TabIndex = 4;
            this.checkBoxStopDepth.Text = "Enable &Stop Depth";
            this.checkBoxStopDepth.ThemeName = "Office2010Blue";
            // 
            // checkBoxWarriorDepth
            // 
            this.checkBoxWarriorDepth.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.checkBoxWarriorDepth.Location = new System.Drawing.Point(14, 25);
            this.checkBoxWarriorDepth.Name = "checkBoxWarriorDepth";
            this.checkBoxWarriorDepth.Size = new System.Drawing.Size(183, 25);
            this.checkBoxWarriorDepth.TabIndex = 0;
            this.checkBoxWarriorDepth.Text = "Display Warrior &Depth";
            this.checkBoxWarriorDepth.ThemeName = "Office2010Blue";
            // 
            // labelUnit
            // 
            this.labelUnit.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.labelUnit.Location = new System.Drawing.Point(19, 23);
            this.labelUnit.Name = "labelUnit";
            this.labelUnit.Size = new System.Drawing.Size(166, 25);
            this.labelUnit.TabIndex = 0;
            this.labelUnit.Text = "Unit of Measurement:";
            this.labelUnit.ThemeName = "Office2010Blue";
            this.labelUnit.UseMnemonic = false;
            // 
            // radioButtonMeters
            // 
            this.radioButtonMeters.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.radioButtonMeters.Location = new System.Drawing.Point(276, 23);
            this.radioButtonMeters.Name = "radioButtonMeters";
            this.radioButtonMeters.Size = new System.Drawing.Size(72, 25);
            this.radioButtonMeters.TabIndex = 2;
            this.radioButtonMeters.Text = "&Meters";
            this.radioButtonMeters.ThemeName = "Office2010Blue";
            // 
            // radioButtonFeet
            // 
            this.radioButtonFeet.CheckState = System.Windows.Forms.CheckState.Checked;
            this.radioButtonFeet.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.radioButtonFeet.Location = new System.Drawing.Point(215, 23);
            this.radioButtonFeet.Name = "radioButtonFeet";
            this.radioButtonFeet.Size = new System.Drawing.Size(53, 25);
            this.radioButtonFeet.TabIndex = 1;
            this.radioButtonFeet.Text = "F&eet";
            this.radioButtonFeet.ThemeName = "Office2010Blue";
            this.radioButtonFeet.ToggleState = Telerik.WinControls.Enumerations.ToggleState.On;
            this.radioButtonFeet.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.RadioButtonFeet_ToggleStateChanged);
            // 
            // FormDepthSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(362, 342);
            this.Controls.Add(this.radioButtonMeters);
            this.Controls.Add(this.radioButtonFeet);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.labelUnit);
            this.Controls.Add(this.groupBox);
            this.ForeColor = System.Drawing.Color.Black;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(370, 375);
            this.MinimumSize = new System.Drawing.Size(370, 375);
            this.Name = "FormDepthSettings";
            this.RootElement.ApplyShapeToControl = true;
            this.RootElement.MaxSize = new System.Drawing.Size(370, 375);
            this.Text = "Depth Settings";
            this.ThemeName = "Office2010Blue";
            this.Load += new System.EventHandler(this.FormDepthSettings_Load);
            ((System.ComponentModel.ISupportInitialize)(this.buttonOK)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox)).EndInit();
            this.groupBox.ResumeLayout(false);
            this.groupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.labelDeltaUnit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelDelta)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelFile)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxDelta)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonBrowse)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxFile)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxStopDepth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxWarriorDepth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelUnit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioButtonMeters)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioButtonFeet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components;

        private Telerik.WinControls.UI.RadButton buttonOK;
        private Telerik.WinControls.UI.RadGroupBox groupBox;
        private Telerik.WinControls.UI.RadCheckBox checkBoxStopDepth;
        private Telerik.WinControls.UI.RadCheckBox checkBoxWarriorDepth;
        private Telerik.WinControls.UI.RadButton buttonBrowse;
        private Telerik.WinControls.UI.RadTextBox textBoxFile;
        private Telerik.WinControls.UI.RadLabel labelFile;
        private Telerik.WinControls.UI.RadLabel labelUnit;
        private Telerik.WinControls.UI.RadRadioButton radioButtonMeters;
        private Telerik.WinControls.UI.RadRadioButton radioButtonFeet;
        private Telerik.WinControls.UI.RadLabel labelDelta;
        private Telerik.WinControls.UI.RadTextBox textBoxDelta;
        private Telerik.WinControls.UI.RadLabel labelDeltaUnit;
        private Telerik.WinControls.Themes.Office2010BlueTheme office2010BlueTheme;
    }
}
