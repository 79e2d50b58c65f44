using System;
using System.Drawing;
using System.Windows.Forms;

using Talvevex.Communication;
using Talvevex.CFSoftware;
using Telerik.WinControls.UI;


namespace GunControl
{

    /// <summary>
    /// Gun Control Electronic allows to perform electronic control over guns and motorized release tools.
    /// </summary>
    public partial class GunControlForm : RadForm
    {
        /// <summary>
        /// Handles the Enable Fire Button Click event.
        /// Prompts the user to confirm they wish to proceed with the Enable Fire sequence.
        /// Then initiates the Enable Fire sequence, if confirmed.
        /// </summary>
        private void EnableButtonClick(object sender, EventArgs e)
        {
            try
            {
                Logger.WriteEmptyLineOperator();
                // Defaults to Yes, so a node that is neither a ReleaseToolBallisticNode nor a
                // MotorizedReleaseToolNode skips confirmation and goes straight on.
                DialogResult dlgRet = DialogResult.Yes;
                // SelectedToolNumber is 1-based and ActiveString is 0-based, so a
                // value of 3 selects ActiveString[2]. Handlers clear it to 0 once a sequence ends.
                int intGunIdx = SelectedToolNumber - 1;

                ToolNode activeNode = AppContext.Session.ActiveString[intGunIdx];

                if (activeNode is ReleaseToolBallisticNode)
                {
                    // Ask user if they really want to proceed with Enable Fire sequence.
                    dlgRet = MessageBox.Show(TextFormatter.Format("You are about to fire this gun: {0} '{1}'.\n\nDo you want to proceed?",
                                                activeNode.ToString(),
                                                activeNode.Name),
                                               "Enable Fire",
                                               MessageBoxButtons.YesNo,
                                               MessageBoxIcon.Question);
                }
                else if (activeNode is MotorizedReleaseToolNode)
                {
                    // Confirm it's ok to open the Motorized Release Tool
                    dlgRet = MessageBox.Show(TextFormatter.Format("You are about to release this tool: {0} '{1}'.\n\nDo you want to proceed?",
                                                                 activeNode.ToString(),
                                                                 activeNode.Name),
                                                                 "Open Motorized Release Tool",
                                                                 MessageBoxButtons.YesNo,
                                                                 MessageBoxIcon.Question);
                }

                // Nothing starts if the operator declines or AreToolsBusy() reports true. Busy
                // tools are checked only after the prompt has been answered.
                if ((dlgRet == DialogResult.Yes) && !AreToolsBusy())
                {
                    DisableArmAndFire();

                    // Only the node whose Id matches armedSwitchId may
                    // proceed. Any other node gets the "cannot be fired" message.
                    if (activeNode.Id == this.armedSwitchId)
                    {
                        this.armCompleted = false;
                        // Clears readouts and armCompleted before the
                        // sequence, so no values from a previous run remain on screen.
                        ResetReadings();

                        if (activeNode is GunNode)
                        {
                            // Only GunNode instances are marked EnablingFire. A release tool keeps
                            // its current state until ResetToolStates runs in its Done handler.
                            SetToolState(intGunIdx, ToolState.EnablingFire, true);
                        }

                        // Set before the sequence starts, so a later Abort click can replace it
                        // with Aborting before the Done handler reads it.
                        this.CurrentFormState = FormState.OperationInProgress;
                        if (activeNode is MotorizedReleaseToolNode)
                        {
                            AppContext.DataDisplay.WriteConsole("Open Contoso Release Tool - Electronic - Start");
                            Logger.WriteOperator(FileManager.AppGuiVersion, "Gun Control > Open Contoso Release Tool - Electronic");
                            AppContext.Session.OpenERT(activeNode,
                                                       this.armedStateId,
                                                       OpenERTSequence_Done);
                        }
                        else
                        {
                            AppContext.DataDisplay.WriteConsole("Enable Fire - Start");
                            // If this is a normal fire sequence or a band replacement, log the operator and 
                            // get going.
                            Logger.WriteOperator(FileManager.AppGuiVersion, "Gun Control > Enable Fire");
                            // EnableFire takes the 1-based number itself, while OpenERT takes the
                            // node.
                            AppContext.Session.EnableFire(SelectedToolNumber,
                                                          this.armedStateId,
                                                          EnableFire_Done,
                                                          EnableFire_Started);
                        }
                    }
                    else
                    {
                        // Lead Switch cannot be fired
                        MessageBox.Show(TextFormatter.Format("This switch cannot be fired: {0} '{1}'.",
                                                              activeNode.ToString(),
                                                              activeNode.Name),
                                                              "Enable Fire",
                                                              MessageBoxButtons.OK,
                                                              MessageBoxIcon.Hand);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteOperator(FileManager.Version, "Error found in the Gun Fire sequence. " + ex.Message);
                ErrorForm.ShowError("Enable Fire Error", ex.Message, "", 0);
            }
        }
        /// <summary>
        /// Handles the GUN ENABLED Event.
        /// Disables the Enable Fire button.
        /// </summary>
        private void EnableFire_Started(object objSender, EventArgs objEventArgs)
        {
            if (this.actionButton.InvokeRequired)
            {
                // Control.Invoke blocks the calling thread until this handler finishes on the UI
                // thread, so the sequence's callback thread waits here. The return stops the body
                // running a second time on the worker thread.
                EventHandler<EventArgs> objTmpEvent = EnableFire_Started;
                this.Invoke(objTmpEvent, new Object[] { objTmpEvent, objEventArgs });
                return;
            }
            // Disable the Enable Fire button.
            this.enableButton.Enabled = false;

        }

        /// <summary>
        /// Handles the end of the Open Release Tool sequence.
        /// Shows the release tool window on success, or reports the error.
        /// </summary>
        private void OpenERTSequence_Done(object objSender, SequenceGenericEventArgs objEventArgs)
        {
            if (this.actionButton.InvokeRequired)
            {
                EventHandler<SequenceGenericEventArgs> objTmpEvent = OpenERTSequence_Done;
                this.Invoke(objTmpEvent, new Object[] { objTmpEvent, objEventArgs });
                return;
            }

            if (objEventArgs.SequencePassed)
            {
                // The cast requires the selected slot to still hold a MotorizedReleaseToolNode.
                // The index is read here, before it is cleared to 0 further down.
                MotorizedReleaseToolNode releaseTool = (MotorizedReleaseToolNode)AppContext.Session.ActiveString[this.SelectedToolNumber - 1];

                this.CurrentFormState = FormState.ReleaseEnabled;
                this.toolStringDisplay.RefreshAllNodes();
                // The string is saved before the modal window opens, so the refreshed node states
                // are persisted even if the window is never closed normally.
                AppContext.Session.ActiveString.Save();

                using (ReleaseToolWindow display = new ReleaseToolWindow(true, releaseTool,
                                                                          this.PulseOnTime,
                                                                          this.PulseOffTime,
                                                                          this.PulseCount))
                {
                    // Places the window at the top-left corner of whichever screen shows this
                    // form.
                    Rectangle screenBounds = Screen.FromControl(this).Bounds;
                    display.SetBounds(screenBounds.X, screenBounds.Y, display.Width, display.Height);
                    display.StartPosition = FormStartPosition.Manual;

                    display.ShowDialog();

                    // Runs whenever the window closes, however it was closed.
                    releaseTool.ReleaseState = ERTState.Ready;
                }

                System.GC.Collect(3, GCCollectionMode.Forced);
                System.GC.WaitForPendingFinalizers();

                this.CurrentFormState = FormState.GunsNotChecked;
                // Tool states and the index are cleared only after releaseTool has been read and
                // the window has closed.
                ResetToolStates();

                // Clear the current to fire value
                this.SelectedToolNumber = 0;

                Logger.WriteOperator("Contoso Release Tool - Electronic", TextFormatter.Format("{0} - Done", releaseTool.ToString()));
                Logger.WriteOperatorSequenceEnd("Contoso Release Tool - Electronic");
            }
            else
            {
                Logger.WriteOperator(FileManager.Version, "Contoso Release Tool - Electronic");

                // Aborting means the operator pressed Abort while this sequence was running, so the
                // Abort sequence is issued and OnAbortDone returns the form to GunsNotChecked.
                if (this.CurrentFormState == FormState.Aborting)
                {
                    AppContext.Session.Abort(OnAbortDone);
                }
                else
                {
                    MessageBox.Show(objEventArgs.ErrorMessage,
                                    "Contoso Release Tool - Electronic",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Hand);
                    this.CurrentFormState = FormState.GunsNotChecked;
                }

                Logger.WriteOperatorSequenceEnd("Open Contoso Release Tool - Electronic");
            }

            // Warrior reading is stopped on both pass and failure.
            if (AppContext.Session.AppSettings.Data.IsWarriorStopDepthEnabled)
            {
                //Stop reading Warrior information
                AppContext.DataDisplay.StartReadingWarriorData(false);
            }

            // log sequence completion state to message window
            AppContext.DataDisplay.WriteConsole("End of Open Contoso Release Tool - Electronic");
        }

        /// <summary>
        /// Handles the end of the Attach Release Tool sequence.
        /// Shows the release tool window on success, or reports the error.
        /// </summary>
        private void AttachERTSequence_Done(object objSender, SequenceGenericEventArgs objEventArgs)
        {
            if (this.actionButton.InvokeRequired)
            {
                EventHandler<SequenceGenericEventArgs> objTmpEvent = AttachERTSequence_Done;
                this.Invoke(objTmpEvent, new Object[] { objTmpEvent, objEventArgs });
                return;
            }

            if (objEventArgs.SequencePassed)
            {
                // Same rule as the open handler: the selected slot must hold a
                // MotorizedReleaseToolNode, and it is read before the index is cleared.
                MotorizedReleaseToolNode releaseTool = (MotorizedReleaseToolNode)AppContext.Session.ActiveString[this.SelectedToolNumber - 1];

                this.CurrentFormState = FormState.AttachEnabled;
                this.toolStringDisplay.RefreshAllNodes();
                AppContext.Session.ActiveString.Save();

                using (ReleaseToolWindow display = new ReleaseToolWindow(false, releaseTool,
                                                                          this.PulseOnTime,
                                                                          this.PulseOffTime,
                                                                          this.PulseCount))
                {
                    Rectangle screenBounds = Screen.FromControl(this).Bounds;
                    display.SetBounds(screenBounds.X, screenBounds.Y, display.Width, display.Height);
                    display.StartPosition = FormStartPosition.Manual;

                    display.ShowDialog();

                    // The window was built with false here, where the open handler passes true.
                    // The state returns to Ready once it closes.
                    releaseTool.ReleaseState = ERTState.Ready;
                }

                System.GC.Collect(3, GCCollectionMode.Forced);
                System.GC.WaitForPendingFinalizers();

                this.CurrentFormState = FormState.GunsNotChecked;
                ResetToolStates();

                // Clear the current to fire value
                this.SelectedToolNumber = 0;

                Logger.WriteOperator("Contoso Release Tool - Electronic", TextFormatter.Format("{0} - Done", releaseTool.ToString()));
                Logger.WriteOperatorSequenceEnd("Contoso Release Tool - Electronic");
            }
            else
            {
                Logger.WriteOperator(FileManager.Version, "Contoso Release Tool - Electronic");

                if (this.CurrentFormState == FormState.Aborting)
                {
                    AppContext.Session.Abort(OnAbortDone);
                }
                else
                {
                    MessageBox.Show(objEventArgs.ErrorMessage,
                                    "Contoso Release Tool - Electronic",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Hand);
                    this.CurrentFormState = FormState.GunsNotChecked;
                }

                Logger.WriteOperatorSequenceEnd("Open Contoso Release Tool - Electronic");
            }

            if (AppContext.Session.AppSettings.Data.IsWarriorStopDepthEnabled)
            {
                //Stop reading Warrior information
                AppContext.DataDisplay.StartReadingWarriorData(false);
            }

            // log sequence completion state to message window
            AppContext.DataDisplay.WriteConsole("End of Attach Contoso Release Tool - Electronic");
        }

        /// <summary>
        /// Handles the ENABLE FIRE DONE Event.
        /// Records the status of the sequence and resets the display.
        /// </summary>
        private void EnableFire_Done(object objSender, PSEventArgs objEventArgs)
        {
            try
            {
                if (this.actionButton.InvokeRequired)
                {
                    EventHandler<PSEventArgs> objTmpEvent = EnableFire_Done;
                    // Invoke is synchronous, so the sequence callback thread stays blocked while
                    // the plot window below is open as a modal dialog.
                    this.Invoke(objTmpEvent, new Object[] { objTmpEvent, objEventArgs });
                    return;
                }
                // Stop the progress bar updates.
                ResetProgressBar();

                if (objEventArgs.SequencePassed)
                {
                    // Set the Voltage, Current, and Current Max fields   
                    UpdateReadings(objEventArgs.Voltage, objEventArgs.CurrentNow, 0, false);
                    // Keeps the 0-based index in FiredGunIndex, because
                    // SelectedToolNumber is zeroed while the plot window is still
                    // in use.
                    this.FiredGunIndex = this.SelectedToolNumber - 1;
                    GunNode node = (GunNode)AppContext.Session.ActiveString[this.FiredGunIndex];

                    // Marked fired before Save, so the persisted string records the shot even if
                    // the plot window fails.
                    node.SetFired();

                    this.CurrentFormState = FormState.FireEnabled;
                    this.toolStringDisplay.RefreshAllNodes();

                    AppContext.Session.ActiveString.Save();
                    Logger.WriteOperator("Enable Fire", "Switch " + node.ToString() + " - Fired");
                    Logger.WriteOperatorSequenceEnd("Enable Fire");

                    using (GunPlotForm display = new GunPlotForm(this.FiredGunIndex))
                    {
                        display.SetBounds(Screen.FromControl(this).Bounds.X, Screen.FromControl(this).Bounds.Y,
                                          display.Width, display.Height);
                        display.StartPosition = FormStartPosition.Manual;

                        display.ShowDialog();

                        System.GC.Collect(3, GCCollectionMode.Forced);
                        System.GC.WaitForPendingFinalizers();

                        this.CurrentFormState = FormState.GunsNotChecked;
                        ResetToolStates();

                        // Clear the current to fire value
                        this.SelectedToolNumber = 0;

                        // Automation starts only if the plot window reports success, the automated
                        // setting is on, and the fired node is neither a PlugNode nor an
                        // H1PlugNode.
                        if (display.IsSuccessful && AppContext.Session.AppSettings.Data.IsGunControlAutomated
                            && !(node is PlugNode) && !(node is H1PlugNode))
                        {
                            // These two controls stay disabled while the automation timer is
                            // pending.
                            this.actionButton.Enabled = false;
                            this.onTheFlyToggle.Enabled = false;
                            
                            StartTimerControlAutomation();
                        }
                    }
                }
                else
                {

                    // The PS sequence has resulted in failure.
                    // Report the error.
                    Logger.WriteOperator(FileManager.Version, "Error found in the Gun Fire sequence. " + objEventArgs.ErrorMessage);

                    // Aborting is set only by AbortButtonClick, so a failure after the operator
                    // pressed Abort issues the Abort sequence, and OnAbortDone resets the
                    // form instead of an error box being shown.
                    if (this.CurrentFormState == FormState.Aborting)
                    {
                        AppContext.Session.Abort(OnAbortDone);
                    }
                    else
                    {
                        ErrorForm.ShowError("Enable Fire Error", objEventArgs.ErrorMessage, "", 0);

                        // Re-runs the on-the-fly toggle handler, so the controls it sets are
                        // restored before the form goes back to GunsNotChecked.
                        OnTheFlyToggled(this, EventArgs.Empty);
                        // Return the state of the form to neutral.
                        this.CurrentFormState = FormState.GunsNotChecked;
                    }

                    Logger.WriteOperatorSequenceEnd("Enable Fire");
                }
                if (AppContext.Session.AppSettings.Data.IsWarriorStopDepthEnabled)
                {
                    //Stop reading Warrior information
                    AppContext.DataDisplay.StartReadingWarriorData(false);
                }

                // log sequence completion state to message window
                AppContext.DataDisplay.WriteConsole("End of Enable Fire");
            }
            catch (Exception ex)
            {
                Logger.WriteOperator(FileManager.Version, "Error found in the Gun Fire sequence. " + ex.Message);
                ErrorForm.ShowError("Enable Fire Error", ex.Message, "", 0);
                this.CurrentFormState = FormState.GunsNotChecked;
            }
        }

        private void StartTimerControlAutomation()
        {
            // The label shows the OperationInProgress name while the timer is pending, even though
            // CurrentFormState is already GunsNotChecked.
            this.statusLabel.Text = GetStateName(FormState.OperationInProgress);
            // The interval depends on whether the active string contains a SafetySubNode:
            // LongPollInterval if it does, HalfSecondDelayMs if
            // not.
            this.automationTimer.Interval = AppContext.Session.ActiveString.IsToolFound(typeof(SafetySubNode)) ? LongPollInterval : HalfSecondDelayMs;
            this.automationTimer.Start();
        }

        /// <summary>
        /// Handles the clicks of the Abort Test button.  Stops the automation timer if it is running.
        /// Also ends any other operations that might be in progress.
        /// </summary>
        private void AbortButtonClick(object sender, EventArgs e)
        {
            try
            {
                //Set the selection to "None"
                DisableArmAndFire();
                // The index is kept while an operation runs: its Done handler still reads it if the
                // sequence passes, and that handler or OnAbortDone clears it.
                if (!AppContext.Session.IsOperationInProgress)
                    this.SelectedToolNumber = 0;

                // Save the abort state.
                this.CurrentFormState = FormState.Aborting;

                ResetProgressBar();
                ResetReadings();

                if (AppContext.Session.AppSettings.Data.IsGunControlAutomated)
                {
                    // The timer is only started when automation is enabled, so it is only stopped
                    // under the same setting.
                    this.automationTimer.Stop();
                }

                // See if an operation is in progress that we need to cancel.
                if (AppContext.Session.IsOperationInProgress)
                {
                    // An operation in progress is cancelled instead. If that makes its sequence
                    // fail, the Done handler sees Aborting and issues the Abort sequence itself.
                    AppContext.Session.AbortOperation();
                }
                else
                {
                    AppContext.Session.Abort(OnAbortDone);
                }

            }
            catch { }
        }

        /// <summary>
        /// Handles the Abort Sequence Done event.  Reports the results that we do know.
        /// </summary>
        private void OnAbortDone(object objSender, AbortDoneEventArgs objEventArgs)
        {
            // Any control created on this form's thread answers InvokeRequired the same way, so
            // this checks a different control from the other handlers.
            if (this.enableButton.InvokeRequired)
            {
                // It's on another thread, so we have to wrap in a delegate and call it.
                EventHandler<AbortDoneEventArgs> objTmpEvent = OnAbortDone;
                this.Invoke(objTmpEvent, new Object[] { objTmpEvent, objEventArgs });
                return;
            }
            

            if (AppContext.Session.AppSettings.Data.IsWarriorStopDepthEnabled)
            {
                //Stop reading Warrior information
                AppContext.DataDisplay.StartReadingWarriorData(false);
            }

            // Clear the current to fire value
            this.SelectedToolNumber = 0;
            // The form returns to GunsNotChecked whether the abort passed or failed.
            this.CurrentFormState = FormState.GunsNotChecked;

            ResetToolStates();
            
            if (objEventArgs.SequencePassed)
            {
                // Power is marked off and readings are refreshed only on a passed abort. On
                // failure the readouts keep their last values.
                this.toolStringDisplay.PowerOn = false;

                // Update the power data
                UpdateReadings(objEventArgs.Voltage, objEventArgs.CurrentNow, objEventArgs.CurrentMax, false);
            }
            else
            {
                // report the error.
                CurrentFormState = FormState.GunsNotChecked;
                Logger.WriteOperator(FileManager.Version, "Error found in Abort Sequence. " + objEventArgs.ErrorMessage);
            }

            // update message window
            Logger.WriteOperatorSequenceEnd("Sequence Abort");
            // log sequence completion state to message window
            AppContext.DataDisplay.WriteConsole("End of Abort");

           
        }

        private void RefreshStateLabel()
        {
            this.statusLabel.Text = GetStateName(CurrentFormState);
        }

        private void ResetProgressBar()
        {
            // Both values are zeroed so neither segment keeps progress from the last sequence.
            this.progressBar.Value1 = 0;
            this.progressBar.Value2 = 0;
            this.progressBar.Text = "Ready";
        }

        private void ResetReadings()
        {
            this.voltageLabel.Text = TextFormatter.Format("0 V");
            this.currentLabel.Text = TextFormatter.Format("0 mA");
            this.maxCurrentLabel.ForeColor = Color.Black;
            // The stored maximum is zeroed together with the "Max: 0 mA" text, so the label and
            // field stay in step.
            this.MaxCurrentMilliamps = 0;
            this.maxCurrentLabel.Text = TextFormatter.Format("Max: 0 mA");
        }
    }

}
