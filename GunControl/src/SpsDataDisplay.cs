/*
 * Shows live readings from an SPS device in a WinForms control: a rolling two-axis chart of volts
 * and amps, plus labels for the knobs, polarity, firmware and connection state. ConfigureDevice
 * builds the device and passes UpdateUI to it. Each sample that reaches UpdateUI is moved to the
 * UI thread, filtered by FilterPanelData and stored in SPSPanelData under SyncLockData, so
 * GetPanelData can copy it from another thread. A timer ticks every four seconds and calls
 * RestartDevice when the device is closed or its data has gone stale. RestartDevice always runs in
 * the same order: disconnect, shut down, rebuild, connect.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using Talvevex.CFSoftware;
using Talvevex.Communication;
using Talvevex.GenericHIDUSB;

#endregion //Using Directives

namespace GunControl
{
    public class SpsDataDisplay : UserControl
    {
        #region Fields

        /// <summary>
        /// Number of recent fire-enabled samples that must all agree before FilterPanelData accepts
        /// a change.
        /// </summary>
        private const int MaxQueueDepth = 8;
        /// <summary>
        /// Number of recent arm and drum knob samples that must all agree before FilterPanelData
        /// accepts a new knob position.
        /// </summary>
        private const int KnobQueueDepth = 3;
        /// <summary>
        /// Number of points per chart series. InitializeChart fills each series to 500 points.
        /// UpdateUI then drops one point once the count is over 500 and adds one, so each series
        /// settles at 501 points.
        /// </summary>
        private const int ChartRetention = 500;

        /// <summary>
        /// Background used to highlight the arm knob, drum knob and polarity labels when they are
        /// in their flagged states.
        /// </summary>
        private static readonly Color OutOfRangeColor = Color.Yellow;
        /// <summary>
        /// Serves as both the staleness limit for OutOfRange and the timer period. Load turns it
        /// into a 4000 ms tick.
        /// </summary>
        private static readonly TimeSpan OutOfRangeTimeSpan = new TimeSpan(0, 0, 4);
        /// <summary>
        /// Equal to DateTime.MinValue. It marks that no sample has arrived since start or since a
        /// disconnect that stopped the timer, and OutOfRange reads false while it is set.
        /// </summary>
        private static readonly DateTime NoUpdateTimeStamp = new DateTime(1, 1, 1, 0, 0, 0);

        private const double ChartMinAmps = 0.2;
        private const double ChartMaxAmps = 5.0;
        private const double ChartMinVolts = 50.0;
        private const double ChartMaxVolts = 500.0;

        private const string TooltipMessageDefault = "Right-click to display the menu";

        /// <summary>
        /// Counts consecutive ticks spent disconnected. Its parity makes the "Offline..." label
        /// blink.
        /// </summary>
        private int ConnectionCounter;
        /// <summary>
        /// When false, UpdateUI still updates the labels but adds no chart points. Calibration and
        /// firmware update clear it while they run.
        /// </summary>
        private bool DisplayV_I;
        
        private SPSDevice SPSDevice;
        /// <summary>
        /// Null until the first sample arrives. UpdateUI then creates it once and updates it in
        /// place on later samples. It also holds the last accepted knob and fire states that
        /// FilterPanelData falls back on.
        /// </summary>
        private SPSPanelData SPSPanelData;
        private readonly object SyncLockData = new object();
        /// <summary>
        /// The constructor argument is only an initial capacity. FilterPanelData's explicit Dequeue
        /// is what keeps each queue at its depth.
        /// </summary>
        private Queue<bool> QFireEnabled = new Queue<bool>(SpsDataDisplay.MaxQueueDepth);
        private Queue<ArmKnobState> QArmKnobState = new Queue<ArmKnobState>(SpsDataDisplay.KnobQueueDepth);
        private Queue<DrumKnobState> QDrumKnobState = new Queue<DrumKnobState>(SpsDataDisplay.KnobQueueDepth);

        /// <summary>
        /// Set on the UI thread at the start of each UpdateUI. It is also the source of the mm:ss X
        /// labels on the chart.
        /// </summary>
        private DateTime UpdateTimeStamp = NoUpdateTimeStamp;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.DataVisualization.Charting.Chart chart;
        private System.Windows.Forms.ContextMenuStrip contextMenu;
        private System.Windows.Forms.ToolStripMenuItem menuItemReconnect;
        private System.Windows.Forms.ToolStripMenuItem menuItemMaxVolts;
        private System.Windows.Forms.ToolStripMenuItem menuItemMaxAmps;
        private System.Windows.Forms.ToolStripMenuItem menuItemAudio;
        private System.Windows.Forms.ToolStripMenuItem menuItemFirmware;
        private System.Windows.Forms.ToolStripMenuItem menuItemRecord;
        private System.Windows.Forms.Label labelDrumKnob;
        private System.Windows.Forms.Label labelArmKnob;
        private System.Windows.Forms.Label labelFirmware;
        private System.Windows.Forms.Label labelStatus;
        private System.Windows.Forms.Label labelPolarity;
        private System.Windows.Forms.ToolTip ToolTipControls;
        private System.Windows.Forms.Timer timer;
        private System.Windows.Forms.PictureBox pictureBoxConnection;

        #endregion //Fields

        #region Constructors

        /// <summary>
        /// Only builds the child controls. The device, timer and chart are set up later, in the
        /// Load handler.
        /// </summary>
        public SpsDataDisplay()
        {
            InitializeComponent();
        }

        #endregion //Constructors

        #region Properties

        public bool IsDeviceOpen
        {
            get { return null != this.SPSDevice && this.SPSDevice.IsOpen; }
        }

        /// <summary>
        /// The getter reports true whenever the chart has any tooltip text. Setting false stores an
        /// empty string, which removes the tooltip.
        /// </summary>
        public bool ShowHelpText
        {
            get { return !string.IsNullOrEmpty(this.ToolTipControls.GetToolTip(this.chart)); }
            set { this.ToolTipControls.SetToolTip(this.chart, value ? TooltipMessageDefault : ""); }
        }

        /// <summary>
        /// True only after at least one sample has arrived and more than four seconds have passed
        /// since the last one. Example: last sample at 10:00:00, checked at 10:00:05, gives 5 s
        /// &gt; 4 s, so true.
        /// </summary>
        private bool OutOfRange
        {
            get { return NoUpdateTimeStamp != this.UpdateTimeStamp 
                            && DateTime.Now - this.UpdateTimeStamp > OutOfRangeTimeSpan; }
        }

        #endregion //Properties

        #region Methods

        #region Event Handlers

        /// <summary>
        /// Runs once when the control loads. It hides the indicators, starts the timer, builds the
        /// device and applies the saved axis limits, then fills the chart with blank points. If the
        /// device is not open by the first tick, that tick calls RestartDevice to connect.
        /// </summary>
        private void InitialDataDisplay_Load(object sender, EventArgs e)
        {
            //When control loads set everything to default settings.
            this.DisplayBoard = false;
            // Uses the Seconds component of the four-second span, so 4 × 1000 = 4000 ms. This
            // replaces the 2000 ms set in InitializeComponent.
            this.timer.Interval = OutOfRangeTimeSpan.Seconds * 1000;
            this.timer.Start();
            ConfigureDevice();
            this.chart.BackColor = AppContext.FormBackColor;
            ConfigureChart();
            this.DisplayV_I = true;
            InitializeChart();
            this.ShowHelpText = true;
        }

        private void menuClicked_Reconnect(object sender, EventArgs e)
        {
            // RestartDevice(true) ends with an immediate tick that restarts the timer. The 250 ms
            // sleep blocks the UI thread while the wait cursor shows.
            Cursor.Current = Cursors.WaitCursor;
            RestartDevice(true);
            Thread.Sleep(250);
            Cursor.Current = Cursors.Default;
        }

        private void menuClicked_SetMaximumVolts(object sender, EventArgs ea)
        {
            double data;
            // The user is limited to 50–500 V. The value is saved and the axes redrawn only when
            // the query succeeds. Example: 300 gives a volts axis of −300 to 300 with gridlines
            // every 150.
            if (AppContext.QueryUserForDoubleValue("Volts", SpsDataDisplay.ChartMinVolts,
                                                   SpsDataDisplay.ChartMaxVolts, out data))
            {
                AppContext.Session.AppSettings.Data.SpsMaxVolts = data;
                ConfigureChart();
            }
        }

        private void menuClicked_SetMaximumAmps(object sender, EventArgs e)
        {
            double data;
            // The user is limited to 0.2–5.0 A. Example: 2 gives a current axis of −2 to 2 with
            // gridlines every 1.
            if (AppContext.QueryUserForDoubleValue("Amps", SpsDataDisplay.ChartMinAmps,
                                                   SpsDataDisplay.ChartMaxAmps, out data))
            {
                AppContext.Session.AppSettings.Data.SpsMaxAmps = data;
                ConfigureChart();
            }
        }

        private void menuClicked_Record(object sender, EventArgs e)
        {
            // The item has CheckOnClick set, so its check state is already toggled when this
            // handler reads it. The setting saved here follows that new state.
            AppContext.Session.AppSettings.Data.IsSpsRecordingEnabled =
                this.menuItemRecord.CheckState == CheckState.Checked;
            MessageBox.Show("Recording is now " +
                            (AppContext.Session.AppSettings.Data.IsSpsRecordingEnabled ? "enabled." : "disabled."),
                            "Record V/I Data While Shooting", MessageBoxButtons.OK,
                            MessageBoxIcon.Information);
        }

        private void menuClicked_Audio(object sender, EventArgs e)
        {
            DialogResult result = MessageBox.Show("Do you want to turn on Audio?\n\nYes=Audio ON, " +
                                                  "No=Audio OFF, Cancel=No Change",
                                                  "Audio While Shooting", MessageBoxButtons.YesNoCancel,
                                                  MessageBoxIcon.Question);
            // Cancel matches no case, so the device's audio setting is left as it was.
            switch (result)
            {
                case DialogResult.No:
                    this.SPSDevice.EnableAudioWhileShooting(false);
                    break;

                case DialogResult.Yes:
                    this.SPSDevice.EnableAudioWhileShooting(true);
                    break;
            }
        }

        /// <summary>
        /// Disconnects and shuts down the device and hides the display, with plotting off while the
        /// update form runs. After a successful update it waits for a power cycle, then calibrates
        /// and clears the chart if the device reports open; otherwise it shows an error. Whatever
        /// the outcome, it ends with RestartDevice(true) and turns the display and plotting back
        /// on.
        /// </summary>
        private void menuClicked_UpdateFirmware(object sender, EventArgs e)
        {
            //Close the board.
            DisconnectSPS(true);
            Shutdown();
            //Turn following flags off to indicate we are not connected.
            DisplayBoard = false;
            DisplayV_I = false;
            //Open the firmware update form.
            using (var form = new ShootingPsFirmwareUpdateForm())
            {
                form.ShowDialog();
                if (form.IsFirmwareUpdated)
                {
                    //Give the user a chance to manually cycle power before reopening the board.
                    using (var notification = new PowerCycleForm())
                    {
                        notification.ShowDialog();
                        // The device was shut down above and has not been rebuilt yet. This check
                        // reads the open state the old device instance reports after the
                        // power-cycle dialog closes.
                        if (IsDeviceOpen)
                        {
                            DisplayBoard = false;
                            using (var calibration = new CalibrateSpsForm())
                            {
                                calibration.ShowDialog();
                            }
                            //clear of the chart.
                            InitializeChart();
                        }
                        else
                        {
                            MessageBox.Show(
                                "Unable to connect to the SPS. Power cycle the SPS and repeat the " +
                                "Upgrade procedure.",
                                "Update the Contoso Shooting PS Board Firmware", MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                        }
                    }
                }
            }
            //Reopen the board.
            RestartDevice(true);
            this.DisplayBoard = true;
            //Turn following flags on to indicate we are connected.
            this.DisplayV_I = true;
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            //When the timer ticks disable the timer, recheck the connection, and then restart the timer - if
            //timer is not stopped we'll get several of these events in the queue when a disconnect occurs,
            //as in after a firmware update.
            this.timer.Stop();
            if (this.IsDeviceOpen)
            {
                //Got a good connection so DisplayBoard flag must be true.
                if (!this.DisplayBoard)
                {
                    this.DisplayBoard = true;
                }
                // Covers a link that reports open but has sent nothing for over four seconds. The
                // counter is reset so the status label stays steady rather than blinking.
                if (this.OutOfRange)
                {
                    //Reset the connection counter and reconnect.
                    this.ConnectionCounter = 0;
                    // Passing false keeps the timer running and stops ConnectToSPS from calling
                    // timer_Tick again, which would recurse.
                    RestartDevice(false);
                }
            }
            else
            {
                //Not connected.
                RestartDevice(false);
                //Only increment the counter as long as we are not connected.
                this.ConnectionCounter = (this.IsDeviceOpen ? 0 : this.ConnectionCounter + 1);
            }
            //Set the visibility of the "Offline..", it will blink on and of every other interval.
            this.labelStatus.Text = (this.IsDeviceOpen ? "" : "Offline...");
            //Will be invisible only when we need to blink it.
            this.labelStatus.Visible = (this.DisplayBoard ? this.ConnectionCounter % 2 == 0 : false);
            //Set the picture based on whether or not we're connected.
            this.pictureBoxConnection.Image = (this.IsDeviceOpen ? ButtonImages.circle_green : ButtonImages.circle_red);

            this.timer.Start();
        }

        private void contextMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Sets Cancel to false so the menu opens. No menu items are changed here.
            e.Cancel = false;
        }

        #endregion //Event Handlers

        #region Private Methods

        #region Chart Methods

        /// <summary>
        /// Replaces both series with 500 zero-valued points whose X labels are blank spaces. The
        /// chart therefore starts as a full-width flat line, and real samples scroll in from the
        /// right as UpdateUI drops the oldest points.
        /// </summary>
        private void InitializeChart()
        {
            //Clear the chart and fill it with blank points.
            this.chart.Series["Volts"].Points.Clear();
            this.chart.Series["Amps"].Points.Clear();
            string empty = "         ";
            for (int i = 0; i < ChartRetention; i++)
            {
                this.chart.Series["Volts"].Points.AddXY(empty, 0);
                this.chart.Series["Amps"].Points.AddXY(empty, 0);
            }
        }

        /// <summary>
        /// Both axes are symmetric about zero, with gridlines at half the maximum. Example: 500 V
        /// gives −500, −250, 0, 250, 500. This replaces the ±530 V and ±3 A limits and the offset
        /// of 30 set in InitializeComponent.
        /// </summary>
        private void ConfigureChart()
        {
            //Configure the Volts Axis.
            this.chart.ChartAreas[0].AxisY.IntervalOffset = 0;
            this.chart.ChartAreas[0].AxisY.Minimum = -AppContext.Session.AppSettings.Data.SpsMaxVolts;
            this.chart.ChartAreas[0].AxisY.Maximum = AppContext.Session.AppSettings.Data.SpsMaxVolts;
            this.chart.ChartAreas[0].AxisY.Interval = AppContext.Session.AppSettings.Data.SpsMaxVolts/2;
            this.chart.ChartAreas[0].AxisY.LabelStyle.ForeColor = Color.Blue;

            //Configure the Amps Axis.
            this.chart.ChartAreas[0].AxisY2.Minimum = -AppContext.Session.AppSettings.Data.SpsMaxAmps;
            this.chart.ChartAreas[0].AxisY2.Maximum = AppContext.Session.AppSettings.Data.SpsMaxAmps;
            this.chart.ChartAreas[0].AxisY2.Interval = AppContext.Session.AppSettings.Data.SpsMaxAmps/2;
            this.chart.ChartAreas[0].AxisY2.LabelStyle.ForeColor = Color.Red;
        }

        #endregion //Chart Methods

        #region Main Interface

        /// <summary>
        /// Each call disposes and replaces SPSDevice and registers UpdateUI as its data callback.
        /// </summary>
        private void ConfigureDevice()
        {
            // Disposing the previous instance first means only one device is held at a time.
            if (null != this.SPSDevice)
            {
                this.SPSDevice.Dispose();
            }
            this.SPSDevice = new SPSDevice(AppContext.Session.AppSettings.Data, 
                AppContext.Session.WarriorDepth, UpdateUI);
            if (null != this.SPSDevice)
            {
                this.SPSDevice.Initialize();
            }
        }

        /// <summary>
        /// Leaves the SPSDevice reference in place. ConfigureDevice disposes it later.
        /// </summary>
        private void Shutdown()
        {
            if (null != this.SPSDevice)
            {
                this.SPSDevice.Shutdown();
            }
        }

        /// <summary>
        /// On success it clears the status text and shows the indicators; on failure their
        /// visibility is left unchanged. The connection image is set either way. reScan runs a tick
        /// at once, which refreshes the status and restarts the timer.
        /// </summary>
        private bool ConnectToSPS(bool reScan)
        {
            var result = (null != this.SPSDevice ? this.SPSDevice.Connect() : false);
            if (result)
            {
                labelStatus.Text = "";
                this.DisplayBoard = true;
            }
            this.pictureBoxConnection.Image = (result ? ButtonImages.circle_green : ButtonImages.circle_red);
            if (reScan)
            {
                timer_Tick(this, EventArgs.Empty);
            }
            return result;
        }

        /// <summary>
        /// Returns false when there is no device. The UI changes only when Disconnect reports
        /// success. With stopTimer, the timestamp is also reset, so OutOfRange stays false until
        /// new data arrives.
        /// </summary>
        private bool DisconnectSPS(bool stopTimer)
        {
            var result = (null != this.SPSDevice ? this.SPSDevice.Disconnect() : false);
            if (result)
            {
                if (stopTimer)
                {
                    this.timer.Stop();
                    this.UpdateTimeStamp = NoUpdateTimeStamp;
                }
                labelStatus.Text = "Offline...";
                this.pictureBoxConnection.Image = ButtonImages.circle_red;
            }
            return result;
        }

        private void UpdateUI(object sender, DataReceivedEventArgs ea)
        {
            try
            {
                // Samples can arrive on a thread other than the UI thread. The call is then re-run
                // on the UI thread through Invoke, which blocks the calling thread until it
                // finishes. The delegate is passed as the unused sender.
                if (this.labelArmKnob.InvokeRequired)
                {
                    EventHandler<DataReceivedEventArgs> dlg = UpdateUI;
                    this.Invoke(dlg, new object[]
                                         {
                                             dlg, ea
                                         });
                    return;
                }

                this.UpdateTimeStamp = DateTime.Now;
                bool lockAcquired = false;
                // The lock guards SPSPanelData against GetPanelData, which may copy it
                // from another thread while it is being replaced or updated.
                try
                {
                    Monitor.Enter(this.SyncLockData, ref lockAcquired);
                    // Filtering runs inside the lock because it reads the previous SPSPanelData
                    // values.
                    var data = FilterPanelData(ea.Data);
                    if (this.SPSPanelData == null)
                    {
                        this.SPSPanelData = new SPSPanelData(data);
                    }
                    else
                    {
                        this.SPSPanelData.Update(data);
                    }
                }
                finally
                {
                    if (lockAcquired)
                    {
                        Monitor.Exit(this.SyncLockData);
                    }
                }

                // These reads happen outside the lock. SPSPanelData is written only by this
                // method, on the UI thread.
                labelArmKnob.Text = this.SPSPanelData.ArmKnobState.ToString();
                // The arm knob label is highlighted for every state except Unknown. The drum label
                // is highlighted only for CF2, and polarity only when positive.
                labelArmKnob.BackColor = (this.SPSPanelData.ArmKnobState == ArmKnobState.Unknown
                                              ? BackColor
                                              : SpsDataDisplay.OutOfRangeColor);

                labelDrumKnob.Text = this.SPSPanelData.DrumKnobState.ToString();
                labelDrumKnob.BackColor = (this.SPSPanelData.DrumKnobState == DrumKnobState.CF2
                                               ? SpsDataDisplay.OutOfRangeColor
                                               : BackColor);

                labelFirmware.Text = TextFormatter.Format("Firmware v. {0}.{1}",
                                                          this.SPSPanelData.MajorRevision,
                                                          this.SPSPanelData.MinorRevision);

                labelPolarity.Text = (this.SPSPanelData.IsPositive ? "+" : "-");
                labelPolarity.BackColor = (this.SPSPanelData.IsPositive
                                               ? SpsDataDisplay.OutOfRangeColor
                                               : BackColor);

                // To preserve memory in chart, remove old items
                if (this.chart.Series["Volts"].Points.Count >
                    SpsDataDisplay.ChartRetention)
                {
                    this.chart.Series["Volts"].Points.RemoveAt(0);
                }
                if (this.chart.Series["Amps"].Points.Count >
                    SpsDataDisplay.ChartRetention)
                {
                    this.chart.Series["Amps"].Points.RemoveAt(0);
                }
                if (this.DisplayV_I)
                {
                    this.chart.Series["Volts"].Points.AddXY(
                        this.UpdateTimeStamp.ToString("mm:ss", TextFormatter.TextFormat), this.SPSPanelData.ActualVoltage);

                    this.chart.Series["Amps"].Points.AddXY(
                        this.UpdateTimeStamp.ToString("mm:ss", TextFormatter.TextFormat), this.SPSPanelData.Amps);
                }
            }
            catch
            {
                // Ignore…
            }
        }

        /// <summary>
        /// Builds a new SPSPanelData from the raw bytes and pushes each state into its queue. If
        /// any entry differs from the oldest one, the previously accepted value is used instead.
        /// Example for the arm knob: [A,A,B] and [A,B,B] keep A, while [B,B,B] accepts B. On the
        /// first sample each queue holds one entry, so the null SPSPanelData is never read.
        /// </summary>
        private SPSPanelData FilterPanelData(byte[] samples)
        {
            var data = new SPSPanelData(samples);
            //Handle EMI affects by creating Queues that hold the last three interrogations.
            this.QArmKnobState.Enqueue(data.ArmKnobState);
            if (this.QArmKnobState.Count > KnobQueueDepth)
            {
                this.QArmKnobState.Dequeue();
            }
            // Check the items in the queue and if not all the same we'll opt to use the last valid value.
            //Improves EMI immunity where these settings only change with user intervention.
            if (this.QArmKnobState.Any(a => a != QArmKnobState.ElementAt(0)))
            {
                data.ArmKnobState = this.SPSPanelData.ArmKnobState;
            }
            this.QDrumKnobState.Enqueue(data.DrumKnobState);
            if (this.QDrumKnobState.Count > KnobQueueDepth)
            {
                this.QDrumKnobState.Dequeue();
            }
            if (this.QDrumKnobState.Any(a => a != QDrumKnobState.ElementAt(0)))
            {
                data.DrumKnobState = this.SPSPanelData.DrumKnobState;
            }
            this.QFireEnabled.Enqueue(data.IsFireEnabled);
            if (this.QFireEnabled.Count > MaxQueueDepth)
            {
                this.QFireEnabled.Dequeue();
            }
            if (this.QFireEnabled.Any(a => a != this.QFireEnabled.ElementAt(0)))
            {
                data.IsFireEnabled = this.SPSPanelData.IsFireEnabled;
            }
            return data;
        }

        /// <summary>
        /// Has no null check, so it needs the device that Load creates. EnableFireRelay below has
        /// the same requirement.
        /// </summary>
        public void LogMessage(string msg)
        {
            this.SPSDevice.LogMessage(msg);
        }

        public bool EnableFireRelay(bool enable)
        {
            return this.SPSDevice.EnableFireRelay(enable);
        }

        /// <summary>
        /// Operation events go to the Shooting PS log next to the panel data.
        /// </summary>
        public void WriteConsole(string msg)
        {
            LogMessage(msg);
        }

        /// <summary>
        /// Passes the message unchanged to LogMessage, the same as WriteConsole.
        /// </summary>
        public void AddEvent(string msg)
        {
            LogMessage(msg);
        }

        /// <summary>
        /// Only logs the message; no error state in this control is changed.
        /// </summary>
        public void ClearErrorOperation(string msg)
        {
            LogMessage(msg);
        }

        /// <summary>
        /// With stop depth on, the SPS Fire switch is enabled only while the armed switch is within
        /// the stop depth range; the three calls below switch it accordingly.
        /// </summary>
        public void EnableStopDepth(bool enable)
        {
            // The relay call's result is dropped.
            EnableFireRelay(enable);
        }

        public void StartReadingWarriorData(bool start)
        {
            EnableStopDepth(start);
        }

        public void Last_WST_Depth_Tool_Index_Selected(bool selected)
        {
            EnableStopDepth(selected);
        }

        public void RequestFirmwareUpdate()
        {
            // Runs only when the status label is blank. ConnectToSPS and the tick clear that label
            // while the device is open, so "Offline..." blocks the update.
            if (string.IsNullOrEmpty(this.labelStatus.Text))
            {
                this.menuClicked_UpdateFirmware(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Turns plotting off during calibration and sets it to true on exit, whatever its earlier
        /// value. It returns true only when the device is open, ready and Calibrate succeeds.
        /// Otherwise message names the failing step; on success message is empty.
        /// </summary>
        public bool TryCalibrate(out string message)
        {
            message = "";
            bool calibrated = false;
            this.DisplayV_I = false;
            if (this.IsDeviceOpen)
            {
                if (null != this.SPSDevice && this.SPSDevice.IsReadyToCalibrate)
                {
                    calibrated = this.SPSDevice.Calibrate();
                    if (!calibrated)
                    {
                        message = "ERROR: The Calibrate command failed.";
                    }
                }
                else
                {
                    message = "ERROR: Incorrect knob positions detected.";
                }
            }
            else
            {
                message = "ERROR: Unable to connect to the SPS. Power cycle the SPS and try again.";
            }
            this.DisplayV_I = true;
            return calibrated;
        }

        public SPSPanelData GetPanelData()
        {
            SPSPanelData data = null;
            bool lockAcquired = false;
            try
            {
                Monitor.Enter(this.SyncLockData, ref lockAcquired);
                // Copying under the lock gives the caller a snapshot that later updates do not
                // change. Before the first sample, the field passed here is null.
                data = new SPSPanelData(this.SPSPanelData);
            }
            finally
            {
                if (lockAcquired)
                {
                    Monitor.Exit(this.SyncLockData);
                }
            }
            return data;
        }

        /// <summary>
        /// The flag serves as both stopTimer and reScan. True, as from the menu items, stops the
        /// timer and then runs an immediate tick that restarts it. False, as from the tick, leaves
        /// the timer alone and avoids re-entering timer_Tick.
        /// </summary>
        public void RestartDevice(bool toggleDisplay)
        {
            // Close the board.
            DisconnectSPS(toggleDisplay);
            // Re-configure the device.
            Shutdown();
            ConfigureDevice();
            // Re-initialize connection to the board.
            ConnectToSPS(toggleDisplay);
        }

        #endregion //Main Interface

        #endregion //Private Methods

        #region Data Display/Chart Mechanization

        /// <summary>
        /// The picture box's visibility doubles as the flag. The setter shows or hides every
        /// indicator and the chart together, then forces a repaint.
        /// </summary>
        private bool DisplayBoard
        {
            get { return this.pictureBoxConnection.Visible; }
            set
            {
                this.labelFirmware.Visible =
                    this.pictureBoxConnection.Visible =
                    this.labelStatus.Visible = this.labelArmKnob.Visible =
                                                this.labelDrumKnob.Visible =
                                                this.labelPolarity.Visible =
                                                this.chart.Visible = value;
                this.Refresh();
            }
        }

        #endregion //Data Display

        #region Component Designer

        /// <summary>
        /// Disconnects and shuts down the device before disposing it, then unsubscribes the timer
        /// and menu handlers, and finally disposes the designer components.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                DisconnectSPS(true);
                Shutdown();
                if (null != this.SPSDevice)
                {
                    this.SPSDevice.Dispose();
                }
                this.timer.Tick -= new System.EventHandler(this.timer_Tick);
                this.menuItemMaxVolts.Click -= new System.EventHandler(this.menuClicked_SetMaximumVolts);
                this.menuItemMaxAmps.Click -= new System.EventHandler(this.menuClicked_SetMaximumAmps);
                this.menuItemAudio.Click -= new System.EventHandler(this.menuClicked_Audio);
                this.menuItemRecord.Click -= new System.EventHandler(this.menuClicked_Record);
                this.menuItemFirmware.Click -= new System.EventHandler(this.menuClicked_UpdateFirmware);
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. All indicators and the chart start hidden. Volts are drawn on the
        /// primary blue axis and amps on the secondary red axis, and the context menu is attached
        /// to the whole control. Load later replaces the timer interval, the axis limits, the
        /// interval offset and the chart colour.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Series seriesVolts = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series seriesAmps = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SpsDataDisplay));
            this.chart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuItemReconnect = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemMaxVolts = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemMaxAmps = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemAudio = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemFirmware = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemRecord = new System.Windows.Forms.ToolStripMenuItem();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.labelDrumKnob = new System.Windows.Forms.Label();
            this.labelArmKnob = new System.Windows.Forms.Label();
            this.labelFirmware = new System.Windows.Forms.Label();
            this.pictureBoxConnection = new System.Windows.Forms.PictureBox();
            this.labelStatus = new System.Windows.Forms.Label();
            this.labelPolarity = new System.Windows.Forms.Label();
            this.ToolTipControls = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.chart)).BeginInit();
            this.contextMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxConnection)).BeginInit();
            this.SuspendLayout();
            // 
            // chart
            // 
            this.chart.BackColor = System.Drawing.SystemColors.Control;
            chartArea.AxisX.LineColor = System.Drawing.Color.Transparent;
            chartArea.AxisX2.LineColor = System.Drawing.Color.Transparent;
            chartArea.AxisY.Interval = 250D;
            chartArea.AxisY.IntervalOffset = 30D;
            chartArea.AxisY.IntervalType = System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.Number;
            chartArea.AxisY.LineColor = System.Drawing.Color.Blue;
            chartArea.AxisY.MajorGrid.LineColor = System.Drawing.Color.Blue;
            chartArea.AxisY.MajorTickMark.LineColor = System.Drawing.Color.Blue;
            chartArea.AxisY.Maximum = 530D;
            chartArea.AxisY.Minimum = -530D;
            chartArea.AxisY.MinorGrid.LineColor = System.Drawing.Color.Blue;
            chartArea.AxisY.MinorTickMark.LineColor = System.Drawing.Color.Blue;
            chartArea.AxisY.Title = "Voltage V";
            chartArea.AxisY.TitleFont = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            chartArea.AxisY.TitleForeColor = System.Drawing.Color.Blue;
            chartArea.AxisY2.Enabled = System.Windows.Forms.DataVisualization.Charting.AxisEnabled.True;
            chartArea.AxisY2.Interval = 1.5D;
            chartArea.AxisY2.LineColor = System.Drawing.Color.Red;
            chartArea.AxisY2.MajorGrid.LineColor = System.Drawing.Color.Red;
            chartArea.AxisY2.MajorTickMark.LineColor = System.Drawing.Color.Red;
            chartArea.AxisY2.Maximum = 3D;
            chartArea.AxisY2.Minimum = -3D;
            chartArea.AxisY2.MinorGrid.LineColor = System.Drawing.Color.Red;
            chartArea.AxisY2.MinorTickMark.LineColor = System.Drawing.Color.Red;
            chartArea.AxisY2.Title = "Current A";
            chartArea.AxisY2.TitleFont = new System.Drawing.Font("Segoe UI", 8.25F);
            chartArea.AxisY2.TitleForeColor = System.Drawing.Color.Red;
            chartArea.BackColor = System.Drawing.SystemColors.Control;
            chartArea.InnerPlotPosition.Auto = false;
            chartArea.InnerPlotPosition.Height = 80F;
            chartArea.InnerPlotPosition.Width = 70F;
            chartArea.InnerPlotPosition.X = 15F;
            chartArea.InnerPlotPosition.Y = 2F;
            chartArea.Name = "ChartArea";
            this.chart.ChartAreas.Add(chartArea);
            this.chart.Location = new System.Drawing.Point(0, 0);
            this.chart.Name = "chart";
            seriesVolts.ChartArea = "ChartArea";
            seriesVolts.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
            seriesVolts.Color = System.Drawing.Color.Blue;
            seriesVolts.LabelForeColor = System.Drawing.Color.Blue;
            seriesVolts.Name = "Volts";
            seriesVolts.XValueType = System.Windows.Forms.DataVisualization.Charting.ChartValueType.DateTime;
            seriesAmps.ChartArea = "ChartArea";
            seriesAmps.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
            seriesAmps.Color = System.Drawing.Color.Red;
            seriesAmps.LabelForeColor = System.Drawing.Color.Red;
            seriesAmps.Name = "Amps";
            seriesAmps.XValueType = System.Windows.Forms.DataVisualization.Charting.ChartValueType.DateTime;
            seriesAmps.YAxisType = System.Windows.Forms.DataVisualization.Charting.AxisType.Secondary;
            this.chart.Series.Add(seriesVolts);
            this.chart.Series.Add(seriesAmps);
            this.chart.Size = new System.Drawing.Size(283, 190);
            this.chart.TabIndex = 0;
            this.chart.Visible = false;
            // 
            // contextMenu
            // 
            this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemReconnect,
            this.menuItemMaxVolts,
            this.menuItemMaxAmps,
            this.menuItemAudio,
            this.menuItemFirmware,
            this.menuItemRecord});
            this.contextMenu.Name = "contextMenu";
            this.contextMenu.Size = new System.Drawing.Size(275, 158);
            this.contextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenu_Opening);
            // 
            // menuItemReconnect
            // 
            this.menuItemReconnect.Name = "menuItemReconnect";
            this.menuItemReconnect.Size = new System.Drawing.Size(274, 22);
            this.menuItemReconnect.Text = "Reconnect";
            this.menuItemReconnect.Click += new System.EventHandler(this.menuClicked_Reconnect);
            // 
            // menuItemMaxVolts
            // 
            this.menuItemMaxVolts.Name = "menuItemMaxVolts";
            this.menuItemMaxVolts.Size = new System.Drawing.Size(274, 22);
            this.menuItemMaxVolts.Text = "Set Max Volts...";
            this.menuItemMaxVolts.Click += new System.EventHandler(this.menuClicked_SetMaximumVolts);
            // 
            // menuItemMaxAmps
            // 
            this.menuItemMaxAmps.Name = "menuItemMaxAmps";
            this.menuItemMaxAmps.Size = new System.Drawing.Size(274, 22);
            this.menuItemMaxAmps.Text = "Set Max Amps...";
            this.menuItemMaxAmps.Click += new System.EventHandler(this.menuClicked_SetMaximumAmps);
            // 
            // menuItemAudio
            // 
            this.menuItemAudio.Name = "menuItemAudio";
            this.menuItemAudio.Size = new System.Drawing.Size(274, 22);
            this.menuItemAudio.Text = "Audio while Shooting...";
            this.menuItemAudio.Click += new System.EventHandler(this.menuClicked_Audio);
            // 
            // menuItemFirmware
            // 
            this.menuItemFirmware.Name = "menuItemFirmware";
            this.menuItemFirmware.Size = new System.Drawing.Size(274, 22);
            this.menuItemFirmware.Text = "Update Shooting PS Board Firmware...";
            this.menuItemFirmware.Click += new System.EventHandler(this.menuClicked_UpdateFirmware);
            // 
            // menuItemRecord
            // 
            this.menuItemRecord.Checked = true;
            this.menuItemRecord.CheckOnClick = true;
            this.menuItemRecord.CheckState = System.Windows.Forms.CheckState.Checked;
            this.menuItemRecord.Name = "menuItemRecord";
            this.menuItemRecord.Size = new System.Drawing.Size(274, 22);
            this.menuItemRecord.Text = "Record V/I Data while Shooting";
            this.menuItemRecord.Click += new System.EventHandler(this.menuClicked_Record);
            // 
            // timer
            // 
            this.timer.Interval = 2000;
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // labelDrumKnob
            // 
            this.labelDrumKnob.AutoSize = true;
            this.labelDrumKnob.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.labelDrumKnob.Location = new System.Drawing.Point(197, 190);
            this.labelDrumKnob.MaximumSize = new System.Drawing.Size(41, 13);
            this.labelDrumKnob.MinimumSize = new System.Drawing.Size(41, 13);
            this.labelDrumKnob.Name = "labelDrumKnob";
            this.labelDrumKnob.Size = new System.Drawing.Size(41, 13);
            this.labelDrumKnob.TabIndex = 3;
            this.labelDrumKnob.Text = "Drum1";
            this.labelDrumKnob.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelDrumKnob.Visible = false;
            // 
            // labelArmKnob
            // 
            this.labelArmKnob.AutoSize = true;
            this.labelArmKnob.BackColor = System.Drawing.SystemColors.Control;
            this.labelArmKnob.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.labelArmKnob.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelArmKnob.Location = new System.Drawing.Point(241, 190);
            this.labelArmKnob.MaximumSize = new System.Drawing.Size(40, 13);
            this.labelArmKnob.MinimumSize = new System.Drawing.Size(40, 13);
            this.labelArmKnob.Name = "labelArmKnob";
            this.labelArmKnob.Size = new System.Drawing.Size(40, 13);
            this.labelArmKnob.TabIndex = 4;
            this.labelArmKnob.Text = "ArmCF";
            this.labelArmKnob.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelArmKnob.Visible = false;
            // 
            // labelFirmware
            // 
            this.labelFirmware.AutoSize = true;
            this.labelFirmware.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.labelFirmware.Location = new System.Drawing.Point(0, 190);
            this.labelFirmware.MaximumSize = new System.Drawing.Size(90, 13);
            this.labelFirmware.MinimumSize = new System.Drawing.Size(90, 13);
            this.labelFirmware.Name = "labelFirmware";
            this.labelFirmware.Size = new System.Drawing.Size(90, 13);
            this.labelFirmware.TabIndex = 1;
            this.labelFirmware.Text = "Firmware v. 0.00";
            this.labelFirmware.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelFirmware.Visible = false;
            // 
            // pictureBoxConnection
            // 
            this.pictureBoxConnection.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxConnection.Image")));
            this.pictureBoxConnection.Location = new System.Drawing.Point(91, 190);
            this.pictureBoxConnection.MaximumSize = new System.Drawing.Size(13, 13);
            this.pictureBoxConnection.MinimumSize = new System.Drawing.Size(13, 13);
            this.pictureBoxConnection.Name = "pictureBoxConnection";
            this.pictureBoxConnection.Size = new System.Drawing.Size(13, 13);
            this.pictureBoxConnection.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxConnection.TabIndex = 5;
            this.pictureBoxConnection.TabStop = false;
            this.pictureBoxConnection.Visible = false;
            // 
            // labelStatus
            // 
            this.labelStatus.AutoSize = true;
            this.labelStatus.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.labelStatus.Location = new System.Drawing.Point(108, 190);
            this.labelStatus.MaximumSize = new System.Drawing.Size(68, 13);
            this.labelStatus.MinimumSize = new System.Drawing.Size(68, 13);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(68, 13);
            this.labelStatus.TabIndex = 2;
            this.labelStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelPolarity
            // 
            this.labelPolarity.AutoSize = true;
            this.labelPolarity.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPolarity.Location = new System.Drawing.Point(179, 187);
            this.labelPolarity.MaximumSize = new System.Drawing.Size(14, 14);
            this.labelPolarity.MinimumSize = new System.Drawing.Size(14, 14);
            this.labelPolarity.Name = "labelPolarity";
            this.labelPolarity.Size = new System.Drawing.Size(14, 14);
            this.labelPolarity.TabIndex = 6;
            this.labelPolarity.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // SpsDataDisplay
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ContextMenuStrip = this.contextMenu;
            this.Controls.Add(this.labelPolarity);
            this.Controls.Add(this.labelStatus);
            this.Controls.Add(this.pictureBoxConnection);
            this.Controls.Add(this.labelFirmware);
            this.Controls.Add(this.labelArmKnob);
            this.Controls.Add(this.labelDrumKnob);
            this.Controls.Add(this.chart);
            this.Name = "ControlSPSDataDisplay";
            this.Size = new System.Drawing.Size(283, 204);
            this.Load += new System.EventHandler(this.InitialDataDisplay_Load);
            ((System.ComponentModel.ISupportInitialize)(this.chart)).EndInit();
            this.contextMenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxConnection)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion //Component Designer

        #endregion //Methods
    }
}
