/*
 * Runs the gun control screen. It lays out the buttons for manual or automated ("On-the-Fly")
 * mode, starts a gun check through AppContext.Session.GunCheck with callback handlers, and tracks
 * progress in CurrentFormState, whose setter calls ApplyFormState and RefreshStateLabel. Three
 * WinForms timers drive the flow. automationTimer reruns the gun check once no operation is in
 * progress, and pollTimer calls HandleArmToolClick after a check ends. depthTimer shows the
 * Warrior depth, gates the fire button by stop depth and aborts when the armed time runs out.
 * Operator log lines are marshalled to the UI thread. Closing is refused while an operation runs;
 * otherwise the timers stop, the log subscription is removed and the Finished handlers are raised.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Talvevex.Communication;
using Telerik.WinControls.Themes;
using Telerik.WinControls.UI;
using System.Threading;
using Talvevex.CFSoftware;
// ------------------------------------------------
namespace GunControl
{
    //--------------------------------------------------------------------------------------------------------------
    public partial class GunControlForm : RadForm
    {
        #region Protected constants
        // --------------------------------------------------
        private const int DefaultArmTimeoutSec = 15;
        private const int ExtendedArmTimeoutSec = 300; // Allow an extended arm time if selected in Settings->Application

        /// <summary>
        /// Interval for depthTimer when Warrior stop depth is off; with it on, ShowWarriorDepth
        /// uses 40 ms instead.
        /// </summary>
        private const int SlowPollIntervalMs = 250;
        private const int HalfSecondDelayMs = 500;
        private const int LongPollInterval = 3000;
        #endregion
        //--------------------------------------------------------------------------------------------------------------
        #region Private variables
        // --------------------------------------------------
        private short PulseOnTime;
        private short PulseOffTime;
        private short MaxCurrentMilliamps;
        private short PulseCount;
        private int currentSwitchIndex;
        private int FiredGunIndex;
        /// <summary>
        /// Set to ActiveString.AvailableTools each time a gun check starts.
        /// </summary>
        private int armedToolIndex;
        /// <summary>
        /// One-based: depthTimer_Tick reads the tool at SelectedToolNumber - 1, and a gun check
        /// resets it to 0.
        /// </summary>
        private int SelectedToolNumber;
        private int menuSwitchNumber;
        /// <summary>
        /// Starts true and is set back to true at the start of every gun check.
        /// </summary>
        private bool sequencePassed = true;
        private string errorText = "";
        private byte gunCheckRetries;
        private string lastComment = "";
        /// <summary>
        /// Set by ShowWarriorDepth from HasWarriorStopDepth when the depth display is turned on.
        /// </summary>
        private bool warriorStopDepthActive;
        private bool armCompleted;
        private string armedSwitchId;
        private byte armedStateId;
        private bool isAttachRequested;
        private FormState currentFormState;
        /// <summary>
        /// Reset and restarted together with depthTimer in ShowWarriorDepth.
        /// </summary>
        private Stopwatch depthStopwatch = new Stopwatch();
        /// <summary>
        /// Start of the armed countdown: depthTimer_Tick subtracts the whole seconds elapsed since
        /// this time from ArmTimeoutSec.
        /// </summary>
        private DateTime lastUpdateTime;
        /// <summary>
        /// Non-null only while an error simulator window is open; OnErrorSimulatorClosed sets it
        /// back to null.
        /// </summary>
        private ErrorSimulatorForm errorSimulator;
        /// <summary>
        /// Backing delegate for the Finished event, changed lock-free by its accessors and read
        /// once when the form closes.
        /// </summary>
        private EventHandler<EventArgs> finishedHandlers;
        private IContainer components;
        private ToolStringDisplay toolStringDisplay;
        /// <summary>
        /// Its interval is set by UpdateAutomationButtons: 10 ms in automated mode, 1000 ms
        /// otherwise.
        /// </summary>
        private System.Windows.Forms.Timer automationTimer;
        private RadGroupBox operatorLogGroup;
        private RadTextBox operatorLogTextBox;
        private RadGroupBox operationGroup;
        private RadButton actionButton;
        private RadGroupBox armGroup;
        private RadButton abortButton;
        private RadStatusStrip statusStrip;
        private RadLabelElement statusLabel;
        private CommandBarSeparator firstSeparator;
        private RadProgressBarElement progressBar;
        private CommandBarSeparator secondSeparator;
        private RadLabelElement voltageLabel;
        private CommandBarSeparator thirdSeparator;
        private RadLabelElement currentLabel;
        private CommandBarSeparator fourthSeparator;
        private RadLabelElement maxCurrentLabel;
        private CommandBarSeparator fifthSeparator;
        private RadLabelElement armedTimeLeftLabel;
        private RoundButton enableButton;
        private RoundButton armButton;
        private LegendControl gunLegend;
        /// <summary>
        /// Ticks at 40 ms or SlowPollIntervalMs (see ShowWarriorDepth) and stops itself once
        /// neither depth display nor armed state needs it.
        /// </summary>
        private System.Windows.Forms.Timer depthTimer;
        private RadLabel warriorDepthLabel;
        private TextBox depthTextBox;
        /// <summary>
        /// Started by StartStatePolling and stopped by its own tick once the session is idle.
        /// </summary>
        private System.Windows.Forms.Timer pollTimer;
        private RadLabelElement toolVoltageLabel;
        private CommandBarSeparator sixthSeparator;
        private RadLabelElement temperatureLabel;
        private CommandBarSeparator seventhSeparator;
        private Office2010BlueTheme officeTheme;
        private TextBox switchToFireTextBox;
        private RadLabel stopDepthLabel;
        private RadContextMenu skipContextMenu;
        private RadMenuItem skipSwitchItem;
        private RadMenuItem attachItem;
        private RadToggleSwitch onTheFlyToggle;
        private RadLabel onTheFlyLabel;
        private TextBox stopDepthTextBox;
        private RadButton errorDialogButton;
        private PictureBox logoPictureBox;
        private PictureBox controlFirePictureBox;
        private Windows8Theme windowsTheme;
        // Lookup table of states and their text
        private static readonly Dictionary<FormState, string> StateMessages = new Dictionary<FormState, string>()
			{
			 {FormState.OperationInProgress, "Operation In Progress.."},
			 {FormState.GunsNotChecked, "Guns Not Checked"},
			 {FormState.GunsChecked, "Guns Checked"},
			 {FormState.GunArmed, "Gun Armed"},
			 {FormState.PlugArmed, "Plug ready to be Set"},
			 {FormState.Aborting, "Aborting Operation.."},
			 {FormState.FireEnabled, "Fire Enabled"},
			 {FormState.ReleaseArmed, "Release Armed"},
			 {FormState.AttachArmed, "Attach Armed"},
			 {FormState.ReleaseEnabled, "Release Enabled"},
			 {FormState.AttachEnabled, "Attach Enabled"},
			 {FormState.Skipping, "Skipping..."},
			};
        #endregion
        //--------------------------------------------------------------------------------------------------------------
        public GunControlForm(EventHandler<EventArgs> finishedHandler)
        {
            // The designer must build the controls before any handler can be raised against them.
            InitializeComponent();
            // The caller's handler is raised from GunForm_FormClosing once the form is allowed to
            // close.
            Finished += finishedHandler;
        }
        //--------------------------------------------------------------------------------------------------------------
        #region Public GUI event handlers
        // --------------------------------------------------
        /// <summary>
		/// Subscribe to this to be told when the form has finished
		/// </summary>
        public event EventHandler<EventArgs> Finished
        {
            // Lock-free add: the combined delegate is stored only if the field still holds the
            // snapshot it was built from; if another thread changed the field in between, the loop
            // retries with the newer value. With no subscribers the snapshot is null, and
            // Delegate.Combine(null, value) yields value.
            add
            {
                EventHandler<EventArgs> current;
                EventHandler<EventArgs> snapshot;
                current = this.finishedHandlers;
                do
                {
                    snapshot = current;
                    EventHandler<EventArgs> newValue = (EventHandler<EventArgs>)Delegate.Combine(snapshot, value);
                    // CompareExchange returns the value the field held before the call, which
                    // equals snapshot only when the swap took place.
                    current = Interlocked.CompareExchange(ref this.finishedHandlers, newValue, snapshot);
                }
                while ((object)current != (object)snapshot);
            }
            // Same compare-and-retry loop as add; Delegate.Remove returns the list unchanged when
            // value is not in it, so removing an unknown handler is harmless.
            remove
            {
                EventHandler<EventArgs> current;
                EventHandler<EventArgs> snapshot;
                current = this.finishedHandlers;
                do
                {
                    snapshot = current;
                    EventHandler<EventArgs> newValue = (EventHandler<EventArgs>)Delegate.Remove(snapshot, value);
                    current = Interlocked.CompareExchange(ref this.finishedHandlers, newValue, snapshot);
                }
                while ((object)current != (object)snapshot);
            }
        }
        #endregion
        //--------------------------------------------------------------------------------------------------------------
        #region Private properties
        // --------------------------------------------------
        private static int ArmTimeoutSec
        {
            get
            {
                // 300 seconds when the extended arm timer is selected, otherwise 15.
                return AppContext.Session.AppSettings.Data.IsArmTimerExtended ? ExtendedArmTimeoutSec : DefaultArmTimeoutSec;
            }
        }
        /// <summary>
        /// True when the stop depth setting is on; otherwise true if any tool in the active string
        /// has a nonzero StopDepth. For example, tools with stop depths 0, 0 and 4500 give true,
        /// and an empty string gives false.
        /// </summary>
        private bool HasWarriorStopDepth()
        {
            bool result = AppContext.Session.AppSettings.Data.IsWarriorStopDepthEnabled;
            if (!result)
            {
                foreach (ToolNode tool in AppContext.Session.ActiveString.Items)
                {
                    // The loop breaks on the first nonzero StopDepth, so result stays true.
                    result = tool.StopDepth != 0;
                    if (result)
                    {
                        break;
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// The setter reapplies controls and status text on every assignment, even when the value
        /// is unchanged.
        /// </summary>
        private FormState CurrentFormState
        {
            get
            {
                return currentFormState;
            }
            set
            {
                currentFormState = value;
                ApplyFormState();
                RefreshStateLabel();
            }
        }
        #endregion
        //--------------------------------------------------------------------------------------------------------------
        private void OnFormLoad(object sender, EventArgs e)
        {
            // Any failure while loading is logged and shown in an error dialog; the form stays
            // open in whatever state it reached.
            try
            {
                BackColor = AppContext.FormBackColor;
                Text = Text + " - " + FileManager.Version;
                UpdateAutomationButtons();
                // May run OnTheFlyToggled, which lays out the buttons again for the mode actually
                // stored after the voltage check.
                SyncAutomationToggle();
                toolStringDisplay.IsERTChecked = true;
                UpdateToolDisplay(false, -1);
                SetMotorizedReleaseStates();
                InitializeToolString();
                CurrentFormState = FormState.GunsNotChecked;
                ResetProgressBar();
                ResetReadings();
                // Paired with the unsubscribe in GunForm_FormClosing, so the logger does not keep
                // calling a closed form.
                Logger.OperatorLogDone += new EventHandler<OperatorLogDoneEventArgs>(OnOperatorLogDone);
                UpdateToolStatus();
                ShowWarriorDepth();
            }
            catch (Exception ex)
            {
                Logger.WriteOperator(FileManager.Version, "Error found while opening Gun Control. " + ex.Message);
                ErrorForm.ShowError("Gun Control Error", ex.Message);
            }
        }
        /// <summary>
        /// Switches the button layout between automated (Start/Stop with images) and manual (Gun
        /// Check/Abort text) modes. In both modes Abort starts disabled.
        /// </summary>
        private void UpdateAutomationButtons()
        {
            if (AppContext.Session.AppSettings.Data.IsGunControlAutomated)
            {
                actionButton.Font = new Font("Segoe UI", 11.25f);
                actionButton.Image = ButtonImages.Start;
                actionButton.Location = new Point(55, 35);
                actionButton.Size = new Size(90, 45);
                actionButton.Text = "&Start    ";
                actionButton.TextAlignment = ContentAlignment.MiddleRight;
                abortButton.Enabled = false;
                abortButton.Font = new Font("Segoe UI", 11.25f);
                abortButton.Image = ButtonImages.Stop;
                abortButton.Location = new Point(169, 35);
                abortButton.Size = new Size(90, 45);
                abortButton.Text = "St&op    ";
                abortButton.TextAlignment = ContentAlignment.MiddleRight;
                automationTimer.Interval = 10;
                statusLabel.Text = "Automation is enabled";
            }
            else
            {
                actionButton.Font = new Font("Segoe UI", 9);
                actionButton.Image = default(Image);
                actionButton.Location = new Point(58, 40);
                actionButton.Size = new Size(85, 32);
                actionButton.Text = "Gun &Check";
                actionButton.TextAlignment = ContentAlignment.MiddleCenter;
                abortButton.Enabled = false;
                abortButton.Font = new Font("Segoe UI", 9);
                abortButton.Size = new Size(85, 32);
                abortButton.Image = default(Image);
                abortButton.Location = new Point(172, 40);
                abortButton.Text = "Abor&t";
                abortButton.TextAlignment = ContentAlignment.MiddleCenter;
                automationTimer.Interval = 1000;
                statusLabel.Text = "Automation is disabled";
            }
            // Repaints at once so the new sizes and positions show before the next step.
            Refresh();
        }
        //--------------------------------------------------------------------------------------------------------------
        private void SyncAutomationToggle()
        {
            // When the toggle already shows the setting, the handler is called directly, so the
            // mode is applied in either case. Otherwise assigning Value raises ValueChanged, which
            // runs OnTheFlyToggled.
            if (onTheFlyToggle.Value == AppContext.Session.AppSettings.Data.IsGunControlAutomated)
            {
                OnTheFlyToggled(this, EventArgs.Empty);
            }
            else
            {
                onTheFlyToggle.Value = AppContext.Session.AppSettings.Data.IsGunControlAutomated;
            }
        }
        private void OnTheFlyToggled(object sender, EventArgs e)
        {
            // Automation cannot be turned on while the communication voltage is above
            // WirelineSettingsForm.MaxSafeVoltage. The handler is unhooked while the toggle is
            // forced back to false, so this forced change does not re-enter the method.
            if (AppContext.Session.WLSettings.Voltage > WirelineSettingsForm.MaxSafeVoltage && onTheFlyToggle.Value)
            {
                onTheFlyToggle.ValueChanged -= new EventHandler(OnTheFlyToggled);
                onTheFlyToggle.Value = false;
                onTheFlyToggle.ValueChanged += new EventHandler(OnTheFlyToggled);
                MessageBox.Show(
                    string.Format("On-the-Fly cannot be enabled because the Communication voltage is above {0}.", WirelineSettingsForm.MaxSafeVoltage),
                    "On-the-Fly",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
            }

            // Stores the toggle's final value, so after a refusal the setting is saved as not
            // automated.
            AppContext.Session.AppSettings.Data.IsGunControlAutomated = onTheFlyToggle.Value;
            Logger.WriteOperator(FileManager.AppGuiVersion, "Gun Control > On-the-Fly is " + (onTheFlyToggle.Value ? "enabled" : "disabled"));
            UpdateAutomationButtons();
            UpdateToolTips();
        }
        //--------------------------------------------------------------------------------------------------------------
        private void SetMotorizedReleaseStates()
        {
            // Every MotorizedReleaseToolNode in the active string is marked Detached; other tool
            // types are left unchanged.
            foreach (ToolNode tool in AppContext.Session.ActiveString.Items)
            {
                MotorizedReleaseToolNode release = tool as MotorizedReleaseToolNode;
                if (release != null)
                {
                    release.ReleaseState = ERTState.Detached;
                }
            }
        }
        /// <summary>
        /// Does nothing unless Warrior depth is enabled and the Warrior depth source is started.
        /// With stop depth on, the timer runs at 40 ms so the fire-range check in depthTimer_Tick
        /// follows the depth closely.
        /// </summary>
        private void ShowWarriorDepth()
        {
            if (AppContext.Session.AppSettings.Data.IsWarriorDepthEnabled && AppContext.Session.WarriorDepth.IsStarted)
            {
                warriorDepthLabel.Visible = true;
                depthTextBox.Visible = true;
                warriorDepthLabel.Text = TextFormatter.Format("Warrior Depth ({0})", AppContext.Session.AppSettings.Data.DepthUnit);
                warriorStopDepthActive = HasWarriorStopDepth();
                depthTimer.Interval = AppContext.Session.AppSettings.Data.IsWarriorStopDepthEnabled ? 40 : SlowPollIntervalMs;
                depthStopwatch.Reset();
                depthStopwatch.Start();
                depthTimer.Start();
                if (AppContext.Session.AppSettings.Data.IsWarriorStopDepthEnabled)
                {
                    // The main data display's own stop depth is turned off while this form gates
                    // firing by depth.
                    AppContext.DataDisplay.EnableStopDepth(false);
                }
            }
        }
        /// <summary>
        /// Tooltips follow the mode stored in the settings, so this runs after the mode changes.
        /// </summary>
        private void UpdateToolTips()
        {
            errorDialogButton.ButtonElement.ToolTipText = "Opens a dialog that generates W/L errors.";
            if (AppContext.Session.AppSettings.Data.IsGunControlAutomated)
            {
                actionButton.ButtonElement.ToolTipText = "Starts the Gun Check and Arm sequence.\n\nRight-click a switch to skip it.";
                abortButton.ButtonElement.ToolTipText = "Stops the sequence.\n\nRight-click a switch to skip it.";
            }
            else
            {
                actionButton.ButtonElement.ToolTipText = "Reads the status of the switches in the string.\n\nRight-click a switch to skip it.";
                abortButton.ButtonElement.ToolTipText = "Stops the current operation.\n\nRight-click a switch to skip it.";
            }
        }
        #region methods
        /// <summary>
        /// Powers the display off and marks every switch Disabled. Each node is refreshed with
        /// refresh set to false, leaving the redraw to a later call such as RebuildTree.
        /// </summary>
        private void ResetToolStates()
        {
            toolStringDisplay.PowerOn = false;
            for (int index = 0; index < AppContext.Session.ActiveString.Items.Count; index++)
            {
                SetToolState(index, ToolState.Disabled, false);
            }
        }
        //--------------------------------------------------------------------------------------------------------------
        private void SetToolState(int index, ToolState state, bool refresh = true)
        {
            // index is zero-based into the active string.
            ToolNode tool = AppContext.Session.ActiveString[index];
            tool.NodeState = state;
            toolStringDisplay.RefreshNode(index, refresh);
        }
        //--------------------------------------------------------------------------------------------------------------
        private void InitializeToolString()
        {
            // Every switch starts disabled with power off, and the display is rebuilt for the
            // active string with the release tool states shown.
            ResetToolStates();
            toolStringDisplay.RebuildTree();
        }
        //--------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// Set the selection to None: neither ARM nor Enable Fire can be clicked until the next
        /// state enables them.
        /// </summary>
        private void DisableArmAndFire()
        {
            SetArmButtonState(false, false);
            SetFireButtonState(false, false);
        }
        //--------------------------------------------------------------------------------------------------------------
        private bool AreToolsBusy()
        {
            return AppContext.Session.IsOperationInProgress;
        }
        //--------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// After a complete gun check in automated mode, pollTimer waits for the check to finish
        /// and then arms the checked switch (pollTimer_Tick).
        /// </summary>
        private void StartStatePolling()
        {
            // The session is still inside the gun check when this is called, so the arm step waits
            // for pollTimer_Tick to find it idle.
            pollTimer.Start();
        }
        //--------------------------------------------------------------------------------------------------------------
        #endregion
        //--------------------------------------------------------------------------------------------------------------
        #region Private event handlers
        // --------------------------------------------------
        private void OnGunCheckClicked(object sender, EventArgs e)
        {
            // Resets every per-sequence field before the session starts the check, because the
            // callbacks read them as the check runs. On an exception the state goes back to
            // GunsNotChecked.
            try
            {
                // ---------- initialize variables ----------
                CurrentFormState = FormState.GunsNotChecked;
                AppContext.DataDisplay.AddEvent("Gun Check - Start");
                Logger.WriteEmptyLineOperator();
                Logger.WriteOperator(FileManager.AppGuiVersion, "Gun Control > Gun Check");
                if (AppContext.Session.AppSettings.Data.IsWarriorStopDepthEnabled)
                {
                    AppContext.DataDisplay.EnableStopDepth(false);
                }
                errorText = "";
                // Before any switch is armed, the index equals the count of available tools.
                armedToolIndex = AppContext.Session.ActiveString.AvailableTools;
                currentSwitchIndex = 0;
                SelectedToolNumber = 0;
                sequencePassed = true;
                lastComment = "";
                // Set after the fields are reset, so ApplyFormState sees a clean sequence.
                CurrentFormState = FormState.OperationInProgress;
                ResetProgressBar();
                ResetReadings();
                SetMotorizedReleaseStates();
                UpdateToolStatus();
                ResetToolStates();
                // The session calls these eight handlers as the check proceeds. DisableFireButton
                // checks InvokeRequired, so it can run from a non-UI thread.
                AppContext.Session.GunCheck(
                    HandleGunCheckStart, HandleSwitchAndPsResult, HandleAllSwitchesResult,
                    HandleSequenceResult, HandlePsResult, HandleSwitchQuery,
                    HandleGunCheckEnd, DisableFireButton);
            }
            catch (Exception ex)
            {
                Logger.WriteOperator(FileManager.Version, "Error found in Gun Check Start Sequence. " + ex.Message);
                ErrorForm.ShowError("Gun Check Error", ex.Message, MaxCurrentMilliamps);
                CurrentFormState = FormState.GunsNotChecked;
            }
        }
        //--------------------------------------------------------------------------------------------------------------
        private void OnOperatorLogDone(object sender, OperatorLogDoneEventArgs e)
        {
            if (operatorLogTextBox.InvokeRequired)
            {
                // BeginInvoke, so a sequence thread that writes the log never waits on the UI
                // thread.
                BeginInvoke(new EventHandler<OperatorLogDoneEventArgs>(OnOperatorLogDone), new object[] { sender, e });
                return;
            }
            // Reached only on the UI thread, either directly or through the BeginInvoke above.
            operatorLogTextBox.AppendText(e.Text + Environment.NewLine);
        }
        //--------------------------------------------------------------------------------------------------------------
        private void DisableFireButton(object sender, EventArgs e)
        {
            // Invoke is synchronous, so the calling sequence thread waits until the button is
            // actually disabled.
            if (enableButton.InvokeRequired)
            {
                Invoke(new EventHandler<EventArgs>(DisableFireButton), new object[] { sender, e });
                return;
            }
            // The sequence is in its end steps; the next state enables the button again.
            enableButton.Enabled = false;
        }
        //--------------------------------------------------------------------------------------------------------------
        private void buttonErrorGenerator_Click(object sender, EventArgs e)
        {
            // One simulator at a time: ApplyFormState enables the button only while none is open.
            // It is owned by this form, so it closes (and resets the fault) with it.
            errorSimulator = new ErrorSimulatorForm(OnErrorSimulatorClosed);
            errorDialogButton.Enabled = false;
            errorSimulator.Show(this);
        }

        /// <summary>
        /// Clearing the reference before ApplyFormState lets it enable the simulator button again.
        /// </summary>
        private void OnErrorSimulatorClosed(object sender, EventArgs e)
        {
            errorSimulator = null;
            ApplyFormState();
        }
        //--------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// Automation step after a shot: once the previous operation has ended, the Gun Check runs
        /// again; a complete check then arms the next switch (StartStatePolling).
        /// </summary>
        private void automationTimer_Tick(object sender, EventArgs e)
        {
            // Polls at the automation interval (10 ms when automated) until the session is idle.
            // The timer is stopped before the check starts so it triggers only one check.
            if (!AppContext.Session.IsOperationInProgress)
            {
                automationTimer.Stop();
                OnGunCheckClicked(this, EventArgs.Empty);
            }
        }

        private void pollTimer_Tick(object sender, EventArgs e)
        {
            // The gun check thread is still ending when its end handler starts the polling.
            if (!AppContext.Session.IsOperationInProgress)
            {
                // Stopped first, so the arm step runs once per completed check.
                pollTimer.Stop();
                HandleArmToolClick(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// depthTimer: shows the Warrior depth, lets an armed gun fire only within its stop depth
        /// range while stop depth is on, and counts down the armed time (ArmTimeoutSec); when that
        /// runs out the operation is aborted.
        /// </summary>
        private void depthTimer_Tick(object sender, EventArgs e)
        {
            // ReleaseArmed counts as armed for the countdown but is excluded from stop-depth fire
            // gating below.
            bool isArmed = CurrentFormState == FormState.GunArmed || CurrentFormState == FormState.PlugArmed || CurrentFormState == FormState.ReleaseArmed;
            if (depthTextBox.Visible)
            {
                float depthInInches = AppContext.Session.WarriorDepth.DepthInInches;
                // The depth is truncated to whole inches before conversion; for example, 1234.7 in
                // becomes 1234 and is shown with one decimal.
                depthTextBox.Text = AppContext.Session.AppSettings.ConvertInchesToUnit((int)depthInInches).ToString("0.0", TextFormatter.TextFormat);
                if (AppContext.Session.AppSettings.Data.IsWarriorStopDepthEnabled && isArmed && CurrentFormState != FormState.ReleaseArmed)
                {
                    // For example, a stop depth of 5000 in with a delta of 12 in: a depth of 4990
                    // differs by 10 and is in range, while 4980 differs by 20 and is not.
                    bool isInRange = Math.Abs(depthInInches - AppContext.Session.ActiveString[SelectedToolNumber - 1].StopDepth) <= AppContext.Session.AppSettings.Data.DeltaWarriorDepthInInches;
                    // The relay and button are changed only when the range result differs from the
                    // button, not on every tick.
                    if (isInRange != enableButton.IsClickable)
                    {
                        AppContext.DataDisplay.EnableFireRelay(isInRange);
                        SetFireButtonState(true, isInRange);
                    }
                }
            }

            armedTimeLeftLabel.Visibility = isArmed ? Telerik.WinControls.ElementVisibility.Visible : Telerik.WinControls.ElementVisibility.Hidden;
            if (isArmed)
            {
                // The cast truncates elapsed seconds; with a 15 s timeout and 16.4 s elapsed, 15 -
                // 16 = -1 and the operation is aborted.
                int timeLeftSec = ArmTimeoutSec - (int)DateTime.Now.Subtract(lastUpdateTime).TotalSeconds;
                armedTimeLeftLabel.Text = TextFormatter.Format("Armed: {0} s", timeLeftSec);
                if (timeLeftSec <= 0)
                {
                    Logger.WriteOperator(FileManager.AppGuiVersion, "Gun Control > Armed time expired");
                    AbortButtonClick(this, EventArgs.Empty);
                }
            }
            else if (!depthTextBox.Visible)
            {
                // Reached only when the depth box is hidden and nothing is armed, so no further
                // ticks are needed.
                depthTimer.Stop();
            }
        }
        //--------------------------------------------------------------------------------------------------------------
        private void GunForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The running sequence still reports to this form, so it stays open until the
            // sequence has ended (Abort ends it).
            if (AppContext.Session.IsOperationInProgress)
            {
                // Cancelling keeps the form open; the user has to close it again once the sequence
                // ends.
                e.Cancel = true;
                return;
            }
            // Timers are stopped so no tick runs against a closing form.
            automationTimer.Stop();
            pollTimer.Stop();
            depthTimer.Stop();
            // A new delegate for the same method and target equals the one added in OnFormLoad, so
            // this removes that subscription.
            Logger.OperatorLogDone -= new EventHandler<OperatorLogDoneEventArgs>(OnOperatorLogDone);
            // Tells the main window that Gun Control is closed, so it unlocks.
            EventHandler<EventArgs> finished = finishedHandlers;
            // The field is read once into a local, so a concurrent remove cannot make it null
            // between the check and the call.
            if (finished != null)
            {
                finished(this, EventArgs.Empty);
            }
        }
        #endregion
        //--------------------------------------------------------------------------------------------------------------
    }
}
