using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Telerik.WinControls.Data;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Talvevex.GenericHIDUSB;
using Talvevex.Communication;

namespace GunControl
{
    public partial class GunControlForm : Telerik.WinControls.UI.RadForm
    {

        private void UpdateToolStatus()
        {
            // Voltage and temperature labels are shared between the safety sub and the motorized
            // release tool, so either tool being present shows them.
            bool isSafetySubFound = AppContext.Session.ActiveString.IsToolFound(typeof(Talvevex.Communication.SafetySubNode));
            bool isMotorizedReleaseToolFound = AppContext.Session.ActiveString.IsToolFound(typeof(Talvevex.Communication.MotorizedReleaseToolNode));
            ElementVisibility vis = (isSafetySubFound || isMotorizedReleaseToolFound) ? ElementVisibility.Visible : ElementVisibility.Collapsed;
            toolVoltageLabel.Visibility =
                temperatureLabel.Visibility =
                    sixthSeparator.Visibility =
                        seventhSeparator.Visibility =
                            vis;
            
            if (isSafetySubFound || isMotorizedReleaseToolFound)
            {
                // Placeholders stay until a reading arrives through the six-argument
                // UpdateReadings, which the tooltip tells the user is triggered by a Gun Check or
                // Skip.
                toolVoltageLabel.Text = string.Format("Tool: {0} V", "NaN");
                temperatureLabel.Text = Talvevex.Communication.TextFormatter.Format("{0} {1}", "NaN", AppContext.Session.AppSettings.Data.IsTemperatureInCelsius ? "°C" : "°F");

                // When both tools are present the labels show whichever reported last, so the
                // tooltip says "most recent" instead of naming one tool.
                if (isSafetySubFound && isMotorizedReleaseToolFound == true)
                {
                    toolVoltageLabel.ToolTipText = "Most recent Voltage for Safety Sub/Talvevex Release Tool - Electronic.";
                    temperatureLabel.ToolTipText = "Most recent Temperature for Safety Sub/Talvevex Release Tool - Electronic.";
                }
                else if (isSafetySubFound)
                {
                    toolVoltageLabel.ToolTipText = "Safety Sub Voltage.";
                    temperatureLabel.ToolTipText = "Safety Sub Temperature.";
                }
                else
                {
                    toolVoltageLabel.ToolTipText = "Voltage for Talvevex Release Tool - Electronic.";
                    temperatureLabel.ToolTipText = "Temperature for Talvevex Release Tool - Electronic.";
                }

                toolVoltageLabel.ToolTipText += "\n\nInitiate a Gun Check or Skip to update this value.";
                temperatureLabel.ToolTipText += "\n\nInitiate a Gun Check or Skip to update this value.";
            }
        }

        private void UpdateReadings(short voltage, short current, short maxCurrent, bool updateProgress = true)
        {
            voltageLabel.Text = Talvevex.Communication.TextFormatter.Format("{0} V", voltage);
            currentLabel.Text = Talvevex.Communication.TextFormatter.Format("{0} mA", current);
            // The max reading turns red only when it is strictly above the wireline current limit;
            // a value equal to the limit stays black.
            maxCurrentLabel.ForeColor = maxCurrent > AppContext.Session.WLSettings.CurrentLimit ? Color.Red : Color.Black;
            // The property is set before the label is formatted, so the text shows the stored
            // value rather than the raw argument.
            MaxCurrentMilliamps = maxCurrent;
            maxCurrentLabel.Text = Talvevex.Communication.TextFormatter.Format("Max: {0} mA", MaxCurrentMilliamps);
            if (updateProgress)
            {
                int value;
                try
                {
                    // Integer division by zero is not involved: the operands are decimal, so
                    // armedToolIndex == 0 throws DivideByZeroException, which the catch below
                    // turns into 100%. Example: switch 3 of 4 armed tools gives (3m / 4m) * 100 =
                    // 75.
                    value = (int)(((decimal)currentSwitchIndex / (decimal)armedToolIndex) * 100);
                }
                catch
                {
                    value = 100;
                }

                // A negative or above-100 ratio, for example when currentSwitchIndex passes
                // armedToolIndex, is shown as a full bar labelled unknown instead of being clamped
                // to a wrong percentage.
                if (value < 0 || value > 100)
                {
                    progressBar.Value1 = 0;
                    progressBar.Value2 = 100;
                    progressBar.Text = "% Unknown";
                }
                else
                {
                    // Only Value1 is set here; Value2 and the "% Unknown" text set by the
                    // out-of-range branch are left as they were.
                    progressBar.Value1 = value;
                }
            }
        }

        private void UpdateReadings(short voltage, short current, short maxCurrent, double toolVoltage, double toolTemperature, bool updateProgress = true)
        {
            // The base overload runs first so current and progress are refreshed before the tool
            // voltage and temperature labels replace the "NaN" placeholders set by
            // UpdateToolStatus.
            UpdateReadings(voltage, current, maxCurrent, updateProgress);
            // The value is rounded to two places before formatting. For example, 12.345 becomes
            // "Tool: 12.35 V" under default midpoint rounding, or 12.34 if binary representation
            // puts it just below the midpoint.
            toolVoltageLabel.Text = Talvevex.Communication.TextFormatter.Format("Tool: {0:0.00} V", Math.Round(toolVoltage, 2));
            string suffix = AppContext.Session.AppSettings.Data.IsTemperatureInCelsius ? "°C" : "°F";
            temperatureLabel.Text = Talvevex.Communication.TextFormatter.Format("{0:0.00} {1}", Math.Round(toolTemperature, 2), suffix);
        }

        private void ApplyFormState()
        {
            // Any exception while switching controls is swallowed, so a failure can leave some
            // controls in the previous state's configuration.
            try
            {
                switch (CurrentFormState)
                {
                    case FormState.OperationInProgress:
                    case FormState.OperationLocked:
                        actionButton.Enabled = false;
                        errorDialogButton.Enabled = false;
                        onTheFlyToggle.Enabled = false;
                        onTheFlyLabel.Enabled = false;
                        armGroup.Enabled = false;
                        SetArmButtonState(false, false);
                        SetFireButtonState(false, false);
                        // OperationLocked shares this branch, but abort stays enabled only in OperationInProgress.
                        abortButton.Enabled = CurrentFormState == FormState.OperationInProgress;
                        abortButton.Focus();
                        UpdateToolDisplay(switchToFireTextBox.Visible, -1);
                        break;
                    case FormState.GunsNotChecked:
                        actionButton.Enabled = true;
                        actionButton.Focus();
                        errorDialogButton.Enabled = errorSimulator == null;
                        onTheFlyToggle.Enabled = true;
                        onTheFlyLabel.Enabled = true;
                        armGroup.Enabled = false;
                        SetArmButtonState(false, false);
                        SetFireButtonState(false, false);
                        abortButton.Enabled = false;
                        // Entering GunsNotChecked clears the tool string selection as a side effect, so
                        // calling ApplyFormState again in this state repeats that clear.
                        toolStringDisplay.ClearSelection();
                        UpdateToolDisplay(false, -1);
                        break;
                    case FormState.GunsChecked:
                        actionButton.Enabled = true;
                        onTheFlyToggle.Enabled = true;
                        errorDialogButton.Enabled = errorSimulator == null;
                        onTheFlyLabel.Enabled = true;
                        armGroup.Enabled = true;
                        SetArmButtonState(true, true);
                        SetFireButtonState(false, false);
                        abortButton.Enabled = false;
                        // currentSwitchIndex is treated as one-based here; at 0 no tool is
                        // selected, so the display is left unchanged.
                        if (currentSwitchIndex > 0)
                        {
                            UpdateToolDisplay(true, currentSwitchIndex - 1);
                        }
                        break;
                    case FormState.GunArmed:
                    case FormState.PlugArmed:
                        actionButton.Enabled = false;
                        errorDialogButton.Enabled = errorSimulator == null;
                        onTheFlyToggle.Enabled = false;
                        onTheFlyLabel.Enabled = false;
                        armGroup.Enabled = true;
                        SetArmButtonState(true, false);
                        // Fire is enabled here only when the Warrior depth or stop-depth setting
                        // is off. Otherwise the fire button keeps the state it had before.
                        if (!AppContext.Session.AppSettings.Data.IsWarriorDepthEnabled || !AppContext.Session.AppSettings.Data.IsWarriorStopDepthEnabled)
                        {
                            SetFireButtonState(true, true);
                        }
                        abortButton.Enabled = true;
                        // Unlike GunsChecked there is no guard: a currentSwitchIndex of 0 passes -1,
                        // which UpdateToolDisplay treats as "no tool" and leaves the text
                        // unchanged.
                        UpdateToolDisplay(true, currentSwitchIndex - 1);
                        break;
                    case FormState.ReleaseArmed:
                        actionButton.Enabled = false;
                        onTheFlyToggle.Enabled = false;
                        onTheFlyLabel.Enabled = false;
                        armGroup.Enabled = true;
                        SetArmButtonState(true, false);
                        SetFireButtonState(true, true);
                        abortButton.Enabled = true;
                        UpdateToolDisplay(true, currentSwitchIndex - 1);
                        break;
                    case FormState.Aborting:
                        actionButton.Enabled = false;
                        onTheFlyToggle.Enabled = false;
                        errorDialogButton.Enabled = false;
                        onTheFlyLabel.Enabled = false;
                        armGroup.Enabled = false;
                        SetArmButtonState(false, false);
                        SetFireButtonState(false, false);
                        abortButton.Enabled = false;
                        abortButton.Focus();
                        UpdateToolDisplay(switchToFireTextBox.Visible, -1);
                        break;
                    case FormState.FireEnabled:
                        actionButton.Enabled = false;
                        errorDialogButton.Enabled = false;
                        onTheFlyToggle.Enabled = false;
                        onTheFlyLabel.Enabled = false;
                        armGroup.Enabled = true;
                        SetArmButtonState(false, false);
                        SetFireButtonState(true, false);
                        abortButton.Enabled = false;
                        UpdateToolDisplay(true, -1);
                        break;
                    case FormState.ReleaseEnabled:
                        actionButton.Enabled = false;
                        onTheFlyToggle.Enabled = false;
                        onTheFlyLabel.Enabled = false;
                        armGroup.Enabled = true;
                        SetArmButtonState(false, false);
                        SetFireButtonState(true, false);
                        abortButton.Enabled = false;
                        UpdateToolDisplay(true, -1);
                        break;
                    case FormState.AttachEnabled:
                        actionButton.Enabled = false;
                        onTheFlyToggle.Enabled = false;
                        onTheFlyLabel.Enabled = false;
                        armGroup.Enabled = true;
                        SetArmButtonState(false, false);
                        SetFireButtonState(true, false);
                        abortButton.Enabled = false;
                        UpdateToolDisplay(true, -1);
                        break;
                    default:
                        break;
                }
            }
            catch
            {
            }
        }

        private void UpdateToolDisplay(bool visible, int index = -1)
        {
            // The stop-depth title and value are shown only while warriorStopDepthActive is set;
            // the comment box follows the visible flag alone.
            stopDepthLabel.Visible = !warriorStopDepthActive ? false : visible;
            stopDepthTextBox.Visible = !warriorStopDepthActive ? false : visible;
            switchToFireTextBox.Visible = visible;
            // An index of -1 changes only visibility and keeps the previous text.
            if (index >= 0)
            {
                ToolNode toolNode = AppContext.Session.ActiveString[index];
                if ((object)toolNode != null)
                {
                    switchToFireTextBox.Text = toolNode.ToString();
                    // Release tools have no stop depth, so "Any" is shown and the unit conversion
                    // is skipped.
                    if (toolNode is ReleaseToolBallisticNode || toolNode is MotorizedReleaseToolNode)
                    {
                        stopDepthTextBox.Text = "Any";
                        return;
                    }
                    // StopDepth is cast to int before conversion, so fractional inches are dropped
                    // before the value is shown with one decimal.
                    float stopDepth = AppContext.Session.AppSettings.ConvertInchesToUnit((int)toolNode.StopDepth);
                    stopDepthTextBox.Text = stopDepth.ToString("0.0", Talvevex.Communication.TextFormatter.TextFormat);
                }
            }
        }

        /// <summary>
        /// The fill and caption colours are set before Enabled, then RefreshAppearance repaints the
        /// control. Enabled but not clickable shows the armed look.
        /// </summary>
        private void SetArmButtonState(bool enabled, bool clickable = false)
        {
            if (enabled)
            {
                armButton.IsClickable = clickable;
                if (clickable)
                {
                    armButton.Caption = "ARM";
                    armButton.CaptionColor = Color.White;
                    armButton.FillColor = Color.Blue;
                }
                else
                {
                    armButton.Caption = "ARMED";
                    armButton.CaptionColor = Color.Red;
                    armButton.FillColor = Color.Yellow;
                }
            }
            else
            {
                armButton.IsClickable = false;
                armButton.Caption = "ARM";
                armButton.CaptionColor = Color.DarkGray;
                armButton.FillColor = Color.Gray;
            }
            armButton.RefreshAppearance();
            armButton.Enabled = enabled;
        }

        private void SetFireButtonState(bool enabled, bool clickable)
        {
            if (enabled)
            {
                enableButton.IsClickable = clickable;
                if (clickable)
                {
                    enableButton.CaptionColor = Color.White;
                    enableButton.FillColor = Color.Blue;
                    enableButton.CaptionSize = 12;
                }
                else
                {
                    enableButton.CaptionColor = Color.Yellow;
                    enableButton.FillColor = Color.Red;
                    enableButton.CaptionSize = 10;
                }
            }
            else
            {
                enableButton.IsClickable = false;
                enableButton.CaptionColor = Color.DarkGray;
                enableButton.CaptionSize = 12;
                enableButton.FillColor = Color.Gray;
            }

            // The caption depends on the form state, not on the arguments. States not listed here,
            // such as OperationLocked and PlugArmed, keep whatever caption was there before.
            switch (CurrentFormState)
            {
                case FormState.OperationInProgress:
                case FormState.GunsNotChecked:
                case FormState.GunsChecked:
                case FormState.Aborting:
                    enableButton.Caption = "Enable";
                    enableButton.SubCaption = "";
                    break;
                case FormState.GunArmed:
                    enableButton.Caption = "Enable";
                    enableButton.SubCaption = "Fire";
                    break;
                case FormState.ReleaseArmed:
                    enableButton.Caption = "Enable";
                    enableButton.SubCaption = "Release";
                    break;
                case FormState.AttachArmed:
                    enableButton.Caption = "Enable";
                    enableButton.SubCaption = "Attach";
                    break;
                case FormState.FireEnabled:
                    enableButton.Caption = "Fire";
                    enableButton.SubCaption = "Enabled";
                    break;
                case FormState.ReleaseEnabled:
                    enableButton.Caption = "Release";
                    enableButton.SubCaption = "Enabled";
                    break;
                case FormState.AttachEnabled:
                    enableButton.Caption = "Attach";
                    enableButton.SubCaption = "Enabled";
                    break;
            }
            enableButton.RefreshAppearance();
            enableButton.Enabled = enabled;
        }

        /// <summary>
        /// This never returns null; a state without an entry in StateMessages is reported as
        /// "Unknown".
        /// </summary>
        private static string GetStateName(FormState state)
        {
            string value;
            if (!StateMessages.TryGetValue(state, out value))
            {
                value = "Unknown";
            }

            return value;
        }

        #region Methods - Events
        private void OnContextMenuOpening(object sender, TreeViewContextMenuOpeningEventArgs e)
        {
            if (!NoToolsFound())
            {
                // The node index is used as a one-based string position, hence the -1 below. A
                // node at index 0 would look up position -1.
                menuSwitchNumber = e.Node.Index;
                // Motorized release tools get their own menu and skip the tree expansion.
                if (AppContext.Session.ActiveString[menuSwitchNumber - 1] is Talvevex.Communication.MotorizedReleaseToolNode)
                {
                    this.skipContextMenu.Show(System.Windows.Forms.Control.MousePosition.X, System.Windows.Forms.Control.MousePosition.Y);
                    return;
                }

                menuItemSkip_Click(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// True when the menu has nothing to act on: no switch is left that is not skipped, or an
        /// operation holds the controls (the Gun Check button is off).
        /// </summary>
        private bool NoToolsFound()
        {
            return AppContext.Session.ActiveString.AvailableTools == 0 || !actionButton.Enabled;
        }

        /// <summary>
        /// Skips the switch at menuSwitchNumber and all the switches below: they are marked skipped and
        /// the switches above are checked again (ControlFire.Skip), ending as a gun check does.
        /// </summary>
        private void menuItemSkip_Click(object sender, EventArgs e)
        {
            ToolNode t = AppContext.Session.ActiveString[menuSwitchNumber - 1];
            if (MessageBox.Show(Talvevex.Communication.TextFormatter.Format("You are about to skip this switch and all the switches below: {0} '{1}'.\n\nDo you want to proceed?", t.ToString(), t.Name),
                                "Skip", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }

            Logger.WriteEmptyLineOperator();
            Logger.WriteOperator(Talvevex.CFSoftware.FileManager.AppGuiVersion, "Gun Control > Skip " + t.ToString() + " and below");
            for (int index = menuSwitchNumber - 1; index < AppContext.Session.ActiveString.Count; index++)
            {
                AppContext.Session.ActiveString[index].IsSkipped = true;
            }

            errorText = "";
            armedToolIndex = AppContext.Session.ActiveString.AvailableTools;
            currentSwitchIndex = 0;
            SelectedToolNumber = 0;
            sequencePassed = true;
            // Skipping has no layout of its own: the controls stay locked as in OperationInProgress.
            CurrentFormState = FormState.OperationInProgress;
            CurrentFormState = FormState.Skipping;
            ResetProgressBar();
            ResetReadings();
            ResetToolStates();
            AppContext.Session.Skip(menuSwitchNumber,
                HandleGunCheckStart, HandleSwitchAndPsResult, HandleAllSwitchesResult,
                HandleSequenceResult, HandlePsResult, HandleGunCheckEnd, DisableFireButton);
        }

        /// <summary>
        /// Attach the fishing neck: the release tool is armed (HandleArmToolClick asks first), then
        /// HandleGunArmEnd attaches it (ControlFire.CloseERT).
        /// </summary>
        private void menuItemAttach_Click(object sender, EventArgs e)
        {
            SelectedToolNumber = menuSwitchNumber;
            isAttachRequested = true;
            HandleArmToolClick(this, EventArgs.Empty);
            // The arm did not start (declined), so the request is dropped.
            if (CurrentFormState != FormState.OperationInProgress)
            {
                isAttachRequested = false;
            }
        }
        #endregion
    }
}
