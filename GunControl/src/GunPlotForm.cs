using System;
using System.IO;
using System.Threading;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

using Talvevex.Communication;
using Talvevex.CFSoftware;
using Telerik.WinControls;
using Telerik.WinControls.UI;


namespace GunControl
{
    public partial class GunPlotForm : RadForm
    {
        #region Constants
        private const string STRING_ABORT_WaitText = "Abor&t";
        private const string STRING_ABORT_CloseText = "&Close Dialog";
        private const string STRING_ABORT_GunCheckText = "Abor&t && run Gun Check";  //G2
        private const string STRING_CLOSE_GunCheckText = "Close && run &Gun Check";  //G2

        private const int TIMER_PLOT_DATA_DELAY = 12;  //12 seconds
        #endregion


        #region Private fields
        private bool m_IsSuccessful;  //The shooting capture was successful.
        private bool m_IsTimerExpired;  //Shooting data plot timer expired.
        private bool m_IsSequenceAborted;  //The sequence was aborted.
        /// <summary>
        /// When set, the plot window and the close cutoff use 30 seconds instead of
        /// TIMER_PLOT_DATA_DELAY.
        /// </summary>
        private bool m_IsDetoWin30Sec;  //Keep the plot open for 30 seconds
        private bool m_IsHRTB;
        private bool m_IsTimeVisible;
        private int m_GunIndex;
        private DateTime m_TimerStartHPT;
        private DateTime m_TimerStartArt;
        private PerfUnitComPort m_ComPortNew;
        private VIPointCollection m_VIPointCollection = new VIPointCollection();
        #endregion


        #region GunPlotForm constructor
        /// <summary>
        /// Create an instance of the class.
        /// </summary>
        /// <param name="gunIndex">Gun number.</param>
        public GunPlotForm(int gunIndex)
        {
            //Set the gun index.
            m_GunIndex = gunIndex;

            //Required for Windows Form Designer support.
            InitializeComponent();
        }
        #endregion


        #region Public properties
        /// <summary>
        /// The hut CF board has been capture data successfully.
        /// </summary>
        public bool IsSuccessful
        {
            get { return m_IsSuccessful; }
            private set { m_IsSuccessful = value; }
        }
        #endregion


        #region GunPlotForm event - Load
        /// <summary>
        /// GunPlotForm Load event handler.
        /// </summary>
        /// <param name="sender">Object that triggered the event.</param>
        /// <param name="e">Event arguments.</param>
        private void GunPlot_Load(object sender, EventArgs e)
        {
            try
            {
                //Set colors for this form.
                BackColor = AppContext.FormBackColor;

                //Set the title text.
                Text = Text + " - " + FileManager.Version;

                //Determine the active string.
                ToolNode gun = AppContext.Session.ActiveString[m_GunIndex];
                // The `as` cast gives null for any tool that is not a GunNode, and the catch below
                // then skips the rest of the setup and ends the capture with the error.
                m_IsDetoWin30Sec = (gun as GunNode).IsDetoWin30Sec;

                //G6
                m_IsHRTB = (gun is PlugNode) || 
                           (gun is H1PlugNode);

                //Add the appropriate text to the abort button.
                buttonAbortClose.Text = (AppContext.Session.AppSettings.Data.IsGunControlAutomated &&
                                         !m_IsHRTB) ?  //G6
                                         STRING_ABORT_GunCheckText :
                                         STRING_ABORT_WaitText;

                //Add gun information to the chart.
                string statusText = gun.Status.ToString(TextFormatter.TextFormat);
                // The status text is changed for display only, so "Fired" reads as "Fire Enabled"
                // before the shot has been confirmed.
                statusText = statusText.Replace("Fired", "Fire Enabled");
                // The plot window length is 30 seconds or 12 seconds, matching the limit used by
                // timerPlotData_Tick.
                chart.RenderPlot(gun.ToString() + ": " + statusText,
                                 m_IsDetoWin30Sec ? 30 : TIMER_PLOT_DATA_DELAY);

                //Show EFI lines on the chart? 
                if (gun is EFIGunNode)                  
                {
                    chart.DrawLabelAt(350, "Min EFI Firing voltage", true);
                    chart.DrawLabelAt(450, "Max EFI Firing voltage", false);
                } 
                else
                {
                    // The HRT-B voltage line is drawn only when the release tool is the only
                    // ballistic device in the string, meaning no gun, plug, H1 plug or EFI gun is
                    // present.
                    if ((gun is ReleaseToolBallisticNode) &&
                        AppContext.Session.ActiveString.FirstIndexOf(typeof(GunNode)) == -1 &&
                        AppContext.Session.ActiveString.FirstIndexOf(typeof(PlugNode)) == -1 &&
                        AppContext.Session.ActiveString.FirstIndexOf(typeof(H1PlugNode)) == -1 &&
                        AppContext.Session.ActiveString.FirstIndexOf(typeof(EFIGunNode)) == -1)
                    {
                        //G1 - Show 100V trip point.
                        chart.DrawLabelAt(100, "Max HRT-B Voltage", true);
                    }
                }
                   
                //Capture V/I points in the background.
                m_TimerStartHPT = DateTime.Now;
                // This must be set before the capture starts filling the collection.
                m_VIPointCollection.IsDepthEnabled = AppContext.Session.AppSettings.Data.IsWarriorDepthEnabled;  //T887 G13
                AppContext.Session.CaptureShootingData(gun, m_VIPointCollection,
                                                       new EventHandler<ShootingCaptureEventArgs>(EventHandler_Captured));
                // The timer starts after the capture call so that the elapsed time is measured
                // from m_TimerStartHPT.
                timerPlotData.Start();
            }
            catch (Exception x)
            {
                IsSuccessful = false;
                Logger.WriteOperator("Shooting V/I Capture",
                                     "Exception caught. " + x.Message);
                EventHandler_Complete(this, new SequenceEventArgs(false, x.Message));
            }
        }
        #endregion


        #region GunPlotForm event - FormClosing
        /// <summary>
        /// GunPlotForm FormClosing event handler.
        /// </summary>
        /// <param name="sender">Object that triggered the event.</param>
        /// <param name="e">Event arguments.</param>
        private void GunPlot_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The dialog cannot be closed while a capture or its recovery is still running. Only
            // EventHandler_Complete sets m_IsTimerExpired.
            if (m_IsTimerExpired)
            {
                timerPlotData.Stop();
                DialogResult = DialogResult.OK;
            }
            else e.Cancel = true;
        }
        #endregion


        #region Shooting capture
        /// <summary>
        /// Event handler shooting data captured.
        /// </summary>
        /// <param name="sender">Object that triggered the event.</param>
        /// <param name="e">Event arguments.</param>
        void EventHandler_Captured(object sender, ShootingCaptureEventArgs e)
        {
            //Check for cross thread operation.
            EventHandler<ShootingCaptureEventArgs> capturedEvent = new EventHandler<ShootingCaptureEventArgs>(EventHandler_Captured);
            // Capture completion can be raised from a worker thread; the handler re-posts itself
            // onto the UI thread with Invoke and returns, so every line below it runs on the UI
            // thread.
            if (buttonAbortClose.InvokeRequired) { Invoke(capturedEvent, capturedEvent, e); return; }

            try
            {
                buttonAbortClose.Enabled = false;  //Disable the close button.

                if (e.SequencePassed)  //Shooting V/I capture was successful.
                {
                    this.IsSuccessful = true;
                    timerPlotData.Stop();  //Stop the timer object.
                    // timerArt makes the status text blink until EventHandler_Complete stops it.
                    timerArt.Start();

                    if (e.IsAbortRequested)
                    {
                        //Thread was aborted by the user while waiting for response.
                        m_IsSequenceAborted = true;
                        Logger.WriteOperator("Shooting V/I Capture",
                                             "Thread was aborted by the user.");

                        //Communication response wait aborted by the user.
                        labelStatus.Text = "Aborting..please wait.";
                        // The port work runs on a separate thread so the UI thread stays free to
                        // handle the Invoke calls the sequences make.
                        Thread thread = new Thread(ThreadMethod_AbortWaitForResponse);
                        thread.Start();
                    }
                    else
                    {
                        //Close ports.
                        labelStatus.Text = "Trying to communicate..please wait.";
                        Thread thread = new Thread(ThreadMethod_Recover);
                        thread.Start();
                    }
                }
                else //Shooting V/I capture was canceled or failed
                {
                    // Start time for the error pause. ThreadMethod_ErrorRecovery subtracts from
                    // it, so it must be set before that thread starts.
                    m_TimerStartArt = DateTime.Now;  //Start the error/abort timer.
                    
                    Logger.WriteOperator("Shooting V/I Capture",
                                         "Capture was stopped by an error. " + e.ErrorMessage);
                    // This message box is modal and blocks the UI thread. The time it stays open
                    // counts toward the recovery pause.
                    MessageBox.Show(e.ErrorMessage, "Shooting V/I Capture Error",
                                    MessageBoxButtons.OK, MessageBoxIcon.Error); 

                    timerPlotData.Stop();  //Stop the timer object.
                    timerArt.Start();

                    //Recover from error.
                    labelStatus.Text = "Recovering from error..please wait.";
                    Thread thread = new Thread(ThreadMethod_ErrorRecovery);
                    thread.Start();
                }
            }
            catch (Exception x)
            {
                IsSuccessful = false;
                Logger.WriteOperator("Shooting V/I Capture",
                                     "Exception caught. " + x.Message);
                // The capture failed inside this handler, so the form is finished directly with a
                // failed result so that it can still be closed.
                EventHandler_Complete(this, new SequenceEventArgs(false, x.Message));
            }
        }
        #endregion


        #region Thread methods
        /// <summary>
        /// Thread method used to get data.
        /// </summary>
        private void ThreadMethod_Recover()
        {
            try
            {
                //Open communication port
                m_ComPortNew = new PerfUnitComPort(AppContext.Session.AppSettings.Data.ComPort);
                PutControlFireInOperatingMode();

                //Send sequence shooting capture end
                new SequenceShootingCaptureEnd(m_ComPortNew,
                                               AppContext.Session.WLSettings.CurrentLimit,
                                               EventHandler_Complete);  //Monitor UARTMessageType
            }
            catch (Exception x)
            {
                IsSuccessful = false;  //G35
                EventHandler_Complete(this, new SequenceEventArgs(false, x.Message));
            }
        }

        /// <summary>
        /// Thread method used to abort sequence.
        /// </summary>
        private void ThreadMethod_AbortWaitForResponse()
        {
            try
            {
                //Open communication port
                m_ComPortNew = new PerfUnitComPort(AppContext.Session.AppSettings.Data.ComPort);
                PutControlFireInOperatingMode();

                //Send sequence shooting capture abort
                Logger.WriteOperatorSequenceStart("Sequence Shooting Capture Abort");  //Log the start only
                new SequenceShootingCaptureAbort(m_ComPortNew,
                                                 AppContext.Session.WLSettings.CurrentLimit,
                                                 EventHandler_AbortComplete);  //Don't monitor UARTMessageType
            }
            catch (Exception x)
            {
                IsSuccessful = false;  //G35
                EventHandler_Complete(this, new SequenceEventArgs(false, x.Message));
            }
        }
        #endregion


        #region EventHandler_AbortComplete
        /// <summary>
        /// Delegate method for the UARTMessageSequence.
        /// </summary>
        /// <param name="sender">Object that triggered the event.</param>
        /// <param name="e">Sequence UART completed event arguments.</param>
        void EventHandler_AbortComplete(object sender, SequenceEventArgs e)
        {
            Logger.WriteOperatorSequenceEnd("Sequence Shooting Capture Abort");  //Log the end
            // Power-off runs before completion and writes its result into the same event args, so
            // a WL_OFF failure reaches EventHandler_Complete as SequencePassed false with its
            // error message.
            EventHandler_TurnWLPowerOff(this, e);  //Turn the W/L power off
            EventHandler_Complete(this, e);  //All done.  Clean up and close form
        }
        #endregion


        #region ThreadMethod_ErrorRecovery
        /// <summary>
        /// Thread method used to recover after an error.
        /// </summary>
        private void ThreadMethod_ErrorRecovery()
        {
            try
            {
                //Determine the elapsed time since the plot was stopped.
                int elapsedArtTime = (int)DateTime.Now.Subtract(m_TimerStartArt).TotalSeconds;
                // The wait is measured from when the error was reported, not from when this thread
                // started. With the 12 second delay and 3 seconds already spent on the error box,
                // the countdown shows 9 down to 0, which is 10 ticks of one second.
                int delayTime = TIMER_PLOT_DATA_DELAY - elapsedArtTime;

                //Pause after error
                if (delayTime > 0)
                {
                    // The countdown includes 0, so it sleeps delayTime + 1 seconds in total.
                    for (int i = delayTime; i >= 0; i--)
                    {
                        EventHandler_SequenceProgress(this, new TextEventArgs(string.Format("Remaining time: {0} seconds..please wait.", i)));
                        System.Threading.Thread.Sleep(1000);
                    }
                }

                //Open communication port
                EventHandler_SequenceProgress(this, new TextEventArgs("Trying to communicate..please wait."));
                // The session capture is recovered before the new port is opened.
                AppContext.Session.CaptureShootingDataRecover();

                m_ComPortNew = new PerfUnitComPort(AppContext.Session.AppSettings.Data.ComPort);
                PutControlFireInOperatingMode();

                //Send sequence shooting capture end
                new SequenceShootingCaptureEnd(m_ComPortNew,
                                               AppContext.Session.WLSettings.CurrentLimit,
                                               EventHandler_Complete);  //Monitor UARTMessageType
            }
            catch (Exception x)
            {
                EventHandler_Complete(this, new SequenceEventArgs(false, x.Message));
            }
        }
        #endregion


        #region PutControlFireInOperatingMode
        //G1
        /// <summary>
        /// The W/L voltage might be still on.  Make sure it's OFF!!
        /// </summary>
        private void PutControlFireInOperatingMode()
        {
            try
            {
                //Mask the message box errors
                m_ComPortNew.IsMessageBoxSilent = true;

                //Send the nullcommand
                SequenceGenericEventArgs eInfo;
                // A null command is sent before the end or abort sequence to bring the ControlFire
                // board into operating mode; the result in eInfo is ignored.
                new SequenceGeneric(m_ComPortNew, CommandId.NULLCOMM, out eInfo);
            }
            catch { }
            finally { m_ComPortNew.IsMessageBoxSilent = false; }
        }
        #endregion


        #region EventHandler_SequenceProgress
        /// <summary>
        /// Delegate method for the UARTMessageSequence.
        /// </summary>
        /// <param name="o">Object that triggered the event.</param>
        /// <param name="e">Sequence UART progress event arguments.</param>
        void EventHandler_SequenceProgress(object o, TextEventArgs e)
        {
            //Check for cross thread operation.
            if (buttonAbortClose.InvokeRequired)
            {
                EventHandler<TextEventArgs> progressEvent = new EventHandler<TextEventArgs>(EventHandler_SequenceProgress);
                Invoke(progressEvent, progressEvent, e); return;
            }

            //Process the response.
            labelStatus.Text = e.Text;
            statusBar.Refresh();
        }
        #endregion


        #region EventHandler_TurnWLPowerOff
        /// <summary>
        /// Turn the W/L power supply off and pass the result on.
        /// </summary>
        /// <param name="o">Object that triggered the event.</param>
        /// <param name="e">Sequence UART completed event arguments.</param>
        void EventHandler_TurnWLPowerOff(object o, SequenceEventArgs e)
        {
            //Check for cross thread operation.
            if (buttonAbortClose.InvokeRequired)
            {
                EventHandler<SequenceEventArgs> powerOffEvent = new EventHandler<SequenceEventArgs>(EventHandler_TurnWLPowerOff);
                Invoke(powerOffEvent, powerOffEvent, e); return;
            }

            try
            {
                //Send the W/L power off command
                SequenceGenericEventArgs eInfo;
                new SequenceGeneric(m_ComPortNew, CommandId.WL_OFF, out eInfo);
                // The power-off result overwrites the abort result, so an abort that passed still
                // ends as a failure if WL_OFF fails.
                e.SequencePassed = eInfo.SequencePassed;
                e.ErrorMessage = eInfo.ErrorMessage;
            }
            catch (Exception x)
            {
                e.SequencePassed = false;
                e.ErrorMessage = x.Message;
            }
        }
        #endregion


        #region EventHandler_Complete
        /// <summary>
        /// Delegate method for the UARTMessageSequence.
        /// </summary>
        /// <param name="o">Object that triggered the event.</param>
        /// <param name="e">Sequence UART completed event arguments.</param>
        void EventHandler_Complete(object o, SequenceEventArgs e)
        {
            //Check for cross thread operation.
            if (buttonAbortClose.InvokeRequired)
            {
                EventHandler<SequenceEventArgs> completeEvent = new EventHandler<SequenceEventArgs>(EventHandler_Complete);
                Invoke(completeEvent, completeEvent, e); return;
            }

            timerArt.Stop();
            labelStatus.Visibility = ElementVisibility.Visible; //G27

            //G26 - Save the captured data.
            ProcessCapturedData();

            // The close-and-gun-check caption appears only when gun control is automated, the
            // capture succeeded and the tool is not an HRT-B plug; otherwise the button just
            // closes the dialog.
            if (AppContext.Session.AppSettings.Data.IsGunControlAutomated && IsSuccessful && !m_IsHRTB  //G6
                )
            {
                buttonAbortClose.Text = STRING_CLOSE_GunCheckText;
            }
            else
            {
                buttonAbortClose.Text = STRING_ABORT_CloseText;
            }

            buttonAbortClose.Enabled = true;
            labelStatus.Text = "Data capture done.";

            buttonAbortClose.Focus();
            // Setting this flag is what allows GunPlot_FormClosing to let the form close; until
            // this handler runs, every close attempt is cancelled.
            m_IsTimerExpired = true;

            bool isPowerOffError = false;
            // A power-off failure is spotted only by its message text: either it names the W/L off
            // command or it contains "OPEN PORT". Any other failure goes through the normal close
            // path.
            if (!e.SequencePassed && !string.IsNullOrEmpty(e.ErrorMessage))
            {
                if (e.ErrorMessage.Contains(Command.GetDescription(CommandId.WL_OFF)) ||
                    e.ErrorMessage.ToUpperInvariant().Contains("OPEN PORT"))
                {
                    IsSuccessful = false;
                    MessageBox.Show("An error was encountered while turning the W/L power supply off. Power-cycle the ControlFire board to ensure that the W/L is turned off.\n\n" + e.ErrorMessage,
                                    "Shooting V/I Capture Error",
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning); //G35

                    isPowerOffError = true;
                    if (m_ComPortNew != null) { m_ComPortNew.Close(); }
                }
            }

            // After a power-off error the forced gun check is skipped, so the operator must read
            // the warning and close the dialog by hand.
            if (!isPowerOffError)
            {
                //Close the communication port.
                if (m_ComPortNew != null) { m_ComPortNew.Close(); }

                // An aborted sequence in automated mode closes the form right away.
                // m_IsTimerExpired is already true at this point, so buttonAbortClose_Click closes instead
                // of aborting again.
                if (AppContext.Session.AppSettings.Data.IsGunControlAutomated && 
                    m_IsSequenceAborted)  //G6 - Force close and run GunCheck
                {
                    //Force closing and gun check, broadside tone for current gun
                    buttonAbortClose_Click(this, System.EventArgs.Empty);
                }
            }

            Logger.WriteOperator("Shooting V/I Capture",
                                 "End of data capture.");
        }
        #endregion


        #region Timers
        /// <summary>
        /// Shooting data capture time elapsed.
        /// </summary>
        /// <param name="sender">Object that triggered the event.</param>
        /// <param name="e">Event arguments.</param>
        private void timerPlotData_Tick(object sender, EventArgs e)
        {
            // Closing is blocked 3 seconds before the plot window ends: after 9 seconds with the
            // 12 second delay, or after 27 seconds with the 30 second setting.
            int closeCutoffSec = (m_IsDetoWin30Sec ? 30 : TIMER_PLOT_DATA_DELAY) - 3;
            int elapsedHPTTime = (int)DateTime.Now.Subtract(m_TimerStartHPT).TotalSeconds;

            // This only disables the button. It is enabled again only in EventHandler_Complete.
            if (buttonAbortClose.Enabled && elapsedHPTTime >= closeCutoffSec)
            {
                buttonAbortClose.Enabled = false;  //Disable the close button.
            }

            labelStatus.Text = TextFormatter.Format("Time elapsed: {0} sec", elapsedHPTTime);

            //Update the number of data points captured on the status bar.
            labelDataPoints.Text = TextFormatter.Format("Captured V/I points: {0}",
                                                        m_VIPointCollection.Count);

            //Update the chart.
            chart.SetPoints(m_VIPointCollection);
        }

        /// <summary>
        /// Error time elapsed.
        /// </summary>
        /// <param name="sender">Object that triggered the event.</param>
        /// <param name="e">Event arguments.</param>
        private void timerArt_Tick(object sender, EventArgs e)
        {
            // The label visibility flips on each 500 ms tick, so the status text blinks once per
            // second.
            labelStatus.Visibility = m_IsTimeVisible ? ElementVisibility.Visible : ElementVisibility.Hidden;
            m_IsTimeVisible = !m_IsTimeVisible;
        }
        #endregion


        #region Button events
        /// <summary>
        /// Click event handler for buttonAbortClose button.
        /// </summary>
        /// <param name="sender">Object that triggered the event.</param>
        /// <param name="e">Event arguments.</param>
        void buttonAbortClose_Click(object sender, System.EventArgs e)
        {
            if (m_IsTimerExpired)
            {
                Close();  //Close the form.
            }
            else
            {
                buttonAbortClose.Enabled = false;  //Disable the close button.

                // Clicking before completion only asks the session to abort. Completion arrives
                // later through EventHandler_Captured.
                if (AppContext.Session.IsOperationInProgress)
                {
                    AppContext.Session.AbortOperation(); //Abort the operation.
                }
            }
        }
        #endregion

        #region Helper methods
        /// <summary>
        /// Process the captured data.
        /// </summary>
        private void ProcessCapturedData()
        {
            //Sortie name.
            string sortieInfo;

            // If no CSV name is available, the points are not saved and the operator is told that
            // the plot limit has been reached.
            if (AppContext.Session.ActiveString.GetCsvFileName(m_GunIndex, out sortieInfo))
            {
                //Save the V/I data.
                Logger.WriteOperator(FileManager.Version,
                                     "Saving " + m_VIPointCollection.Count + " V/I points to " + Path.GetFileName(sortieInfo));
                m_VIPointCollection.Save(sortieInfo);
            }
            else
            {
                //Display an error in case the collection wasn't processed.
                string message = "Unable to save " + m_VIPointCollection.Count +
                                 " V/I points. The maximum number of plots has been reached.";
                Logger.WriteOperator(FileManager.Version, message);
                MessageBox.Show(message, "Save V/I Plot",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion
    }
}
