using System;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Talvevex.CFSoftware;
using Talvevex.Communication;
using Talvevex.GenericHIDUSB;

namespace GunControl
{
    public partial class GunControlForm : RadForm
    {
        #region > Gun Check & Arm Operation Methods
        private void HandleGunCheckStart(object sender, PSEventArgs e)
        {
            if (actionButton.InvokeRequired)
            {
                // The event is raised off the UI thread. Re-dispatch to the UI thread and return
                // so the body runs only once, on the UI thread.
                Invoke(new EventHandler<PSEventArgs>(HandleGunCheckStart), new object[] { sender, e });
                return;
            }

            // Get Sequence Passed Status
            sequencePassed = e.SequencePassed;

           // Save Error Message
            if (!String.IsNullOrEmpty(e.ErrorMessage))
            {
                // Messages pile up with a leading space across all handlers of one check. The text
                // is cleared only when an arm starts.
                errorText += " " + e.ErrorMessage;
            }

            // Update Voltage & Currents
            UpdateReadings(e.Voltage, e.CurrentNow, 0, true);

            // Check if there was an Error
            if (sequencePassed)
                toolStringDisplay.PowerOn = true;
            else
            {
                // Verify if it is the end of string not finding but still valid
                // Parts of the string not reauires a Menu ID Query
                if (armedToolIndex == 0)
                {
                    // Set flag the ERT operation had succeded
                    sequencePassed = true;
                    // An armed index of 0 means no switches are expected. A failed start query
                    // then means the string ends where it should, so the failure is turned into a
                    // pass.
                    Logger.WriteOperator("Gun Check", e.ErrorMessage + " - Correct End of Gun String Found.");
                }
                else
                {
                    // Failed the Gun Check initial query
                    Logger.WriteOperator(FileManager.Version, "Error found in Gun Check Start Sequence. " + e.ErrorMessage);
                }
            }
        }

        /// <summary>
        /// This runs once for each switch that answers. On a pass it marks the switch at
        /// currentSwitchIndex as confirmed and moves the count on by one.
        /// </summary>
        private void HandleSwitchAndPsResult(object sender, SwitchAndPSEventArgs e)
        {
            if (actionButton.InvokeRequired)
            {
                Invoke(new EventHandler<SwitchAndPSEventArgs>(HandleSwitchAndPsResult), new object[] { sender, e });
                return;
            }

            // Save Error Message
            if (!String.IsNullOrEmpty(e.ErrorMessage))
            {
                // Save the error text even when the sequence has already failed, so the final
                // report still lists every message.
                errorText += " " + e.ErrorMessage;
            }

            // Check if the Sequence passed (pertains to className CheckOperationSequence)
            if (sequencePassed)
            {
                // Get Sequence Passed Status
                sequencePassed = e.SequencePassed;
                // A failed step is kept and never overwritten, because the check only moves on
                // while sequencePassed stays true.
                if (sequencePassed ==  true )
                {
                    // Update Grid with Tool confirmed
                    SetToolState(currentSwitchIndex, ToolState.Complete, true);

                    // Increment Tool Count
                    currentSwitchIndex++;

                    // Update Voltage & Currents
                    UpdateReadings(e.Voltage, e.CurrentNow, e.CurrentMax, true);
                } // End if sequence passed
            } // End sequence
        }

        /// <summary>
        /// This does the same as HandleSwitchAndPsResult, but it also reports safety-sub voltage
        /// and temperature.
        /// </summary>
        private void HandleAllSwitchesResult(object sender, AllSwitchesEventArgs e)
        {
            if (actionButton.InvokeRequired)
            {
                Invoke(new EventHandler<AllSwitchesEventArgs>(HandleAllSwitchesResult), new object[] { sender, e });
                return;
            }

            // Save Error Message
            if (!String.IsNullOrEmpty(e.ErrorMessage))
            {
                errorText += " " + e.ErrorMessage;
            }

            // Check if the Sequence passed (pertains to className CheckOperationSequence)
            if (sequencePassed)
            {
                // Get Sequence Passed Status
                sequencePassed = e.SequencePassed;
                if (sequencePassed == true)
                {
                    // Update Grid with Tool confirmed
                    SetToolState(currentSwitchIndex, ToolState.Complete, true);

                    // Increment Tool Count
                    currentSwitchIndex++;

                    // Update Voltage & Currents
                    UpdateReadings(e.Voltage, e.CurrentNow, e.CurrentMax, e.SafetySubVoltage, e.SafetySubTemperature, true);
                } // End if sequence passed
            } // End sequence
        }

        /// <summary>
        /// This handler sets sequencePassed directly rather than only lowering it, so it can bring
        /// back a flag that an earlier step cleared.
        /// </summary>
        private void HandleSequenceResult(object sender, SequenceEventArgs e)
        {
            if (actionButton.InvokeRequired)
            {
                Invoke(new EventHandler<SequenceEventArgs>(HandleSequenceResult), new object[] { sender, e });
                return;
            }

            // Save Error Message
            if (!String.IsNullOrEmpty(e.ErrorMessage))
            {
                // Append the message; errorText is not reset here.
                errorText += " " + e.ErrorMessage;
            }

            // Get Sequence Passed Status
            sequencePassed = e.SequencePassed;

            // Update Grid with the previous Tool verified
            if (sequencePassed)
                SetToolState(currentSwitchIndex - 1, ToolState.Verified, true);
        }

        /// <summary>
        /// This only ever moves the flag from true to false. A passing reading cannot undo an
        /// earlier failure.
        /// </summary>
        private void HandlePsResult(object sender, PSEventArgs e)
        {
            if (actionButton.InvokeRequired)
            {
                Invoke(new EventHandler<PSEventArgs>(HandlePsResult), new object[] { sender, e });
                return;
            }

            // Save Error Message
            if (!String.IsNullOrEmpty(e.ErrorMessage))
            {
                errorText += " " + e.ErrorMessage;
            }

            // Get Sequence Passed Status
            if (sequencePassed)
                sequencePassed = e.SequencePassed;

            // Update Voltage & Currents
            UpdateReadings(e.Voltage, e.CurrentNow, e.CurrentMax, true);
        }

        /// <summary>
        /// A passing query means nothing answered past the counted switches, so the string ended
        /// correctly. A failing query means one more switch answered.
        /// </summary>
        private void HandleSwitchQuery(object sender, QueryEventArgs e)
        {
            if (actionButton.InvokeRequired)
            {
                Invoke(new EventHandler<QueryEventArgs>(HandleSwitchQuery), new object[] { sender, e });
                return;
            }

            // Save Error Message
            if (!String.IsNullOrEmpty(e.ErrorMessage))
            {
                errorText += " " + e.ErrorMessage;
            }

            // The whole classification is skipped once the check has failed, so only the first
            // unexpected switch is reported.
            if (sequencePassed)
            {
                // Get Sequence Passed Status
                sequencePassed = e.SequencePassed;
                if (sequencePassed)
                {
                    Logger.WriteOperator("Gun Check", "Correct End of Gun String Found.");
                    // Return before the index moves, so the count stays equal to the number of
                    // confirmed switches.
                    return;
                }

                // If the extra switch falls inside the known string, report it against that node.
                // Otherwise there are more switches than the string holds.
                if (currentSwitchIndex < AppContext.Session.ActiveString.Count)
                {
                    ToolNode node = AppContext.Session.ActiveString[currentSwitchIndex];
                    node.Status = "";
                    SetToolState(currentSwitchIndex, ToolState.Error, true);

                    // The message text is replaced here, not appended to, which drops any earlier
                    // messages. ShowCheckResult looks for the phrase "plug switch found" to choose
                    // the plain dialog, so keep the two in step.
                    if (node is PlugNode || node is H1PlugNode)
                    {
                        errorText = "Plug switch found.\n\n1) If Plug set, skip the Plug switch to Arm next switch.\n\nOR\n\n";
                        if (AppContext.Session.AppSettings.Data.IsGunControlAutomated)
                            errorText += "2) To repeat firing Plug switch, click the Start button to Check and Arm Plug switch.";
                        else
                            errorText += "2) To repeat firing Plug switch, issue a Gun Check and Arm Plug switch.";
                    }
                    else if (node is GunNode)
                    {
                        errorText = "Potential Gun Misfire.";
                    }
                    else
                    {
                        errorText = "Skipped switch found.";
                    }

                    Logger.WriteOperator("Gun Check", "Switch:" + TextFormatter.UnitIdToString(e.UnitId) + " - " + errorText);
                }
                else
                {
                    errorText = "Extra Switch Found.";
                }

                // Move the count on even on an error, so a later unexpected answer is matched to
                // the next node, or to "Extra" once past the end.
                currentSwitchIndex++;
            }
        }

        /// <summary>
        /// This finishes a gun check. It decides whether the string is complete, saves it, updates
        /// the form and may start arming on its own.
        /// </summary>
        private void HandleGunCheckEnd(object sender, SequenceEventArgs e)
        {
            try
            {
                if (actionButton.InvokeRequired)
                {
                    Invoke(new EventHandler<SequenceEventArgs>(HandleGunCheckEnd),
                           new object[] { sender, e });
                    return;
                }

                // Power is shown as off only when the end sequence itself passed.
                if (e.SequencePassed)
                    toolStringDisplay.PowerOn = false;

                // Save Error Message
                if (!String.IsNullOrEmpty(e.ErrorMessage))
                {
                    errorText += " " + e.ErrorMessage;
                }

                // Gun Check Complete with all switches found
                if (sequencePassed == true && armedToolIndex == currentSwitchIndex)
                {
                    // Set parameter for Gun Arm Start Index to previous known tool count (Correct for retyping of Gun Check)
                    SelectedToolNumber = currentSwitchIndex;

                    // Loop and reset all valid tools in gridview
                    for (int loop = 0; loop < SelectedToolNumber; loop++)
                        SetToolState(loop, ToolState.QueryRangeStatus, false);

                    // The plural is built from the count: 1 gives "switch", any other count gives
                    // "switches".
                    Logger.WriteOperator(FileManager.Version,
                                            String.Format("Update Gun Check Count with {0} switch{1} found. ",
                                                          currentSwitchIndex,
                                                          currentSwitchIndex == 1 ? "" : "es"));

                    // Queries in Gun Check are valid and confirm the current state of the toolstring
                    AppContext.Session.ActiveString.Save();
                }

                ResetProgressBar();

                // Perform Post Check Operations
                UpdateFormState();
                ShowCheckResult();

                // Update Error Control - End of Gun Check
                AppContext.DataDisplay.ClearErrorOperation("End of Gun Check");
                // In automated mode a complete check goes straight on to arming the selected tool.
                if (AppContext.Session.AppSettings.Data.IsGunControlAutomated &&
                    CurrentFormState == FormState.GunsChecked &&
                    SelectedToolNumber > 0)
                {
                    // Start of Arm Range Operation(s)
                    ToolNode t = AppContext.Session.ActiveString[SelectedToolNumber - 1];
                    // Release tools need the operator to confirm, and a safety sub cannot be
                    // armed, so for these tools the automatic step stops and waits for the
                    // operator.
                    if (!(t is MotorizedReleaseToolNode) &&
                        !(t is ReleaseToolBallisticNode) &&
                        !(t is SafetySubNode))
                    {
                        // Lock the controls while polling drives the arm, so a second operation
                        // cannot be started at the same time.
                        actionButton.Enabled = false;
                        SetArmButtonState(false, false);
                        onTheFlyToggle.Enabled = false;
                        StartStatePolling();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteOperator(FileManager.Version, "Error found in Gun Check End Sequence. " + ex.Message);
                ErrorForm.ShowError("Gun Check Error", ex.Message, MaxCurrentMilliamps);
                CurrentFormState = FormState.GunsNotChecked;
            }
        }
        private void UpdateFormState()
        {
            // Check if sequencePassed flag returned true and tool count is equal to the end of string destination.
            if (sequencePassed && currentSwitchIndex == armedToolIndex)
            {
                CurrentFormState = FormState.GunsChecked;
                // Refresh the tool string display
                toolStringDisplay.RefreshAllNodes();

                // Check to see if the switch(s) strings queried are valid
                if (SelectedToolNumber == 0)
                {
                    // Disable Communication Controls
                    abortButton.Enabled = false;
                    SetArmButtonState(false, false);
                    SetFireButtonState(false, false);
                    armGroup.Enabled = false;
                }

                return;
            }

            // In the Aborting state the check ends by aborting the whole string instead of falling back to
            // GunsNotChecked.
            if (CurrentFormState == FormState.Aborting)
            {
                // Send Abort Command (Full) to all H Switches in string
                AppContext.Session.Abort(OnAbortDone);
                return;
            }
            
            CurrentFormState = FormState.GunsNotChecked;
        }

        private void ShowCheckResult()
        {
            // Nothing is shown in the Aborting state, because that path is handled by the abort.
            if (CurrentFormState != FormState.Aborting)
            {
                if (CurrentFormState == FormState.GunsChecked)
                {
                    // A valid string with no switches gets an information box. A valid string with
                    // switches shows nothing here.
                    if (SelectedToolNumber == 0)
                        MessageBox.Show("=== VALID TOOL STRING ===\n\n" + errorText + "\nNo switches found.", "Gun Check", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else if (errorText.ToLower().Contains("plug switch found"))
                {
                    MessageBox.Show(errorText, "", MessageBoxButtons.OK);
                }
                else
                {
                    // For a real check error, show the error form with the highest current seen,
                    // then reapply the on-the-fly toggle state.
                    ErrorForm.ShowError("Gun Check Error", errorText, MaxCurrentMilliamps);
                    OnTheFlyToggled(this, EventArgs.Empty);
                }


                // Log string and state
                Logger.WriteOperator("Gun Check", errorText);
                Logger.WriteOperator("Gun Check", CurrentFormState == FormState.GunsChecked ? "=== VALID TOOL STRING === " : "=== INVALID END OF STRING ===");
            }

        }
#endregion

        #region > Arm Operation Methods
        private void HandleArmToolClick(object sender, EventArgs e)
        {
            try
            {
                // SelectedToolNumber counts from 1, so 0 means no tool is selected and the node is
                // read at SelectedToolNumber - 1.
                if (SelectedToolNumber > 0)
                {
                    Logger.WriteEmptyLineOperator();
                    Logger.WriteOperator(FileManager.AppGuiVersion, "Gun Control > ARM Tool");

                    // Pause display of WST Tools since arm operation does not support tools deeper than
                    //  the currently armed frame.  WST is different and wants to arm 2 due to
                    //  mechanical interlock to hold magnet.   The Communication module will
                    //  also arm to frame 1 and then go beyond but causes an error for Arm user
                    if (AppContext.Session.AppSettings.Data.IsWarriorStopDepthEnabled)
                    {
                        AppContext.DataDisplay.Last_WST_Depth_Tool_Index_Selected(false);
                    }

                    // Confirm tool arm operation if ReleaseTools
                    DialogResult res = DialogResult.Yes;

                    // Arm Welcome Message
                    ToolNode t = AppContext.Session.ActiveString[SelectedToolNumber - 1];
                    // The form goes back to GunsNotChecked before the message, so it is not left waiting
                    // for an arm.
                    if (t is SafetySubNode)
                    {
                        // SafetySub cannot be armed
                        CurrentFormState = FormState.GunsNotChecked;
                        MessageBox.Show(TextFormatter.Format("This tool cannot be armed: {0} '{1}'.", t.ToString(), t.Name), "ARM Tool",
                                        MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        return;
                    }

                    // Confirmation is only requested for Ballistic Release Tool Unit(s) and Motorized Release Units
                    if (t is ReleaseToolBallisticNode || t is MotorizedReleaseToolNode)
                        res = MessageBox.Show(TextFormatter.Format("You are about to arm this tool: {0} '{1}'.\n\nDo you want to proceed?", t.ToString(), t.Name), 
                                              "ARM Tool", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                    // Other tools skip the confirmation because res starts as Yes.
                    if (res == DialogResult.Yes)
                    {
                        AppContext.DataDisplay.ClearErrorOperation("Arm - Start");

                        // Reset flag for Arming Status Change
                        armCompleted = false;

                        // Set parameter for Gun Arm Start Index
                        armedToolIndex = SelectedToolNumber;
                        // Reset the counters and text before the arm begins, because the arm
                        // callbacks use them the same way the gun-check handlers do.
                        currentSwitchIndex = 0;
                        lastComment = "";
                        gunCheckRetries = 0;

                        // Update Error Control
                        errorText = "";

                        CurrentFormState = FormState.OperationInProgress;

                        // Update Gun Gridview with default Values
                        ResetProgressBar();
                        ResetReadings();
                        ResetToolStates();

                        // Check if the tool is of type MotorizedReleaseToolNode
                        if (t is MotorizedReleaseToolNode)
                        {
                            // The motorized release tool is armed through ArmERT with all pulse
                            // settings cleared to zero.
                            PulseOnTime = PulseOffTime = PulseCount = 0;

                            // Arm Tool with option bank selected (Starting from tool index armedToolIndex)
                            AppContext.Session.ArmERT(armedToolIndex, HandleArmStepPs, HandleGunArmVerify, HandleGunArmEnd);
                        }
                        else
                        {
                            AppContext.Session.Arm(armedToolIndex, HandleArmStepPs, HandleGunArmVerify, HandleGunArmEnd, DisableFireButton);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteOperator(FileManager.Version, "Error found in Gun Arm Start Sequence. " + ex.Message);
                ErrorForm.ShowError("Gun Arm Error", ex.Message, MaxCurrentMilliamps);
                CurrentFormState = FormState.GunsNotChecked;
            }
        }
        /// <summary>
        /// This is the start notification of the arm sequence. A failure here means communication
        /// could not start.
        /// </summary>
        private void HandleArmStepPs(object sender, PSEventArgs e)
        {
            // This handler checks armButton rather than actionButton to decide whether to
            // re-dispatch to the UI thread.
            if (armButton.InvokeRequired)
            {
                Invoke(new EventHandler<PSEventArgs>(HandleArmStepPs), new object[] { sender, e });
                return;
            }
            // Check if the start sequence was successful. If not, means that communication problems
            //  exist (only need that check when notification related to starting the sequence).
            //  The Gun Arm class will propagate this message to the Arm thread when the Arm operation
            //  starts, and the Arm thread raises this event.

            // Get Sequence Passed Status
            sequencePassed = e.SequencePassed;

            // Check if there was an Error
            if (sequencePassed)
            {
                toolStringDisplay.PowerOn = true;

                // Update Voltage & Currents
                UpdateReadings(e.Voltage, e.CurrentNow, 0, true);
            }
            else
            {
                // This replaces the accumulated text instead of appending, so only the arm start
                // failure is reported.
                errorText = "Error found in Gun Arm Start Sequence. " + e.ErrorMessage;
                Logger.WriteOperator(FileManager.Version, errorText);
            }
        }

        /// <summary>
        /// This runs once for each switch above the one being armed. On a pass the switch is
        /// marked verified and the count moves on by one.
        /// </summary>
        private void HandleGunArmVerify(object sender, SwitchAndPSEventArgs e)
        {
            if (armButton.InvokeRequired)
            {
                Invoke(new EventHandler<SwitchAndPSEventArgs>(HandleGunArmVerify), new object[] { sender, e });
                return;
            }

            // Save Error Message
            if (!String.IsNullOrEmpty(e.ErrorMessage))
            {
                errorText += " " + e.ErrorMessage;
            }

            if (sequencePassed)
            {
                sequencePassed = e.SequencePassed;
                if (sequencePassed)
                {
                    SetToolState(currentSwitchIndex, ToolState.Verified, true);
                    currentSwitchIndex++;
                    UpdateReadings(e.Voltage, e.CurrentNow, e.CurrentMax, true);
                }
            }
        }

        /// <summary>
        /// End of arming. A pass keeps the armed switch id and state id that Enable Fire needs and
        /// starts the armed time (depthTimer_Tick). A release tool then waits for Enable Release,
        /// or is attached at once when the attach menu asked for it.
        /// </summary>
        private void HandleGunArmEnd(object sender, GunArmEndEventArgs e)
        {
            if (armButton.InvokeRequired)
            {
                Invoke(new EventHandler<GunArmEndEventArgs>(HandleGunArmEnd), new object[] { sender, e });
                return;
            }

            bool isAttach = isAttachRequested;
            isAttachRequested = false;
            armCompleted = true;
            ResetProgressBar();
            ToolNode t = AppContext.Session.ActiveString[armedToolIndex - 1];

            if (e.SequencePassed)
            {
                armedSwitchId = TextFormatter.UnitIdToString(e.UnitId);
                armedStateId = e.StateId;
                currentSwitchIndex = armedToolIndex;
                lastUpdateTime = DateTime.Now;

                if (t is MotorizedReleaseToolNode)
                {
                    CurrentFormState = isAttach ? FormState.AttachArmed : FormState.ReleaseArmed;
                }
                else
                {
                    UpdateReadings(e.Voltage, e.CurrentNow, e.CurrentMax, false);
                    CurrentFormState = (t is PlugNode || t is H1PlugNode) ? FormState.PlugArmed : FormState.GunArmed;
                }

                if (!depthTimer.Enabled)
                {
                    depthTimer.Interval = SlowPollIntervalMs;
                    depthTimer.Start();
                }

                if (isAttach)
                {
                    AppContext.DataDisplay.WriteConsole("Attach Contoso Release Tool - Electronic - Start");
                    Logger.WriteOperator(FileManager.AppGuiVersion, "Gun Control > Attach Contoso Release Tool - Electronic");
                    AppContext.Session.CloseERT(t, armedStateId, AttachERTSequence_Done);
                }
            }
            else
            {
                // Save Error Message
                errorText += " " + e.ErrorMessage;
                Logger.WriteOperator(FileManager.Version, "Error found in Gun Arm Sequence. " + e.ErrorMessage);

                // As after Enable Fire: an Abort pressed while arming ends in the Abort sequence.
                if (CurrentFormState == FormState.Aborting)
                {
                    AppContext.Session.Abort(OnAbortDone);
                }
                else
                {
                    ErrorForm.ShowError("Gun Arm Error", errorText, MaxCurrentMilliamps);
                    OnTheFlyToggled(this, EventArgs.Empty);
                    CurrentFormState = FormState.GunsNotChecked;
                }
            }
        }

        #endregion
    }
}
