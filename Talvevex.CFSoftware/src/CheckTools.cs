/*
 * Runs a gun check over a wireline tool string through a perforating-unit serial port. It powers
 * up, then verifies, hibernates and steps the overcurrent limit for each expected tool in turn. If
 * no end of string was seen, it searches for one gun beyond the expected count, then ends the
 * sequence. Each hardware step is started by constructing a sequence object with a callback, and
 * the calling thread polls isDone until that callback has stored sequencePassed and lastCurrent.
 * The handlers passed to the constructor receive each step's result, and EndDone is raised from
 * Start's finally block whether the run passes, fails or throws.
 */
using System;
using System.Threading;
using Talvevex.Communication;

namespace Talvevex.CFSoftware
{
    #region CheckTools
    public class CheckTools
    {
        public const string Name = "Gun Check";

        /// <summary>
        /// Raised by EndSequence and again in Start's finally block, so a run that reaches the end
        /// without an exception raises it twice.
        /// </summary>
        public event System.EventHandler<System.EventArgs> DisableAbort;

        //  Events
        event System.EventHandler<Talvevex.Communication.PSEventArgs> StartDone;
        event System.EventHandler<Talvevex.Communication.SwitchAndPSEventArgs> VerifyDone;
        event System.EventHandler<Talvevex.Communication.AllSwitchesEventArgs> VerifySafetySubDone;
        event System.EventHandler<Talvevex.Communication.SequenceEventArgs> HibernateDone;
        event System.EventHandler<Talvevex.Communication.PSEventArgs> DeltaDone;
        event System.EventHandler<Talvevex.Communication.QueryEventArgs> TimeoutDone;
        event System.EventHandler<Talvevex.Communication.SequenceEventArgs> EndDone;

        /// <summary>
        /// Handshake flag: each step clears it, its callback sets it true, and the step polls it
        /// every 5 ms.
        /// </summary>
        bool isDone;
        /// <summary>
        /// Lets Thread.ResetAbort run only for the first ThreadAbortException caught by Start.
        /// </summary>
        bool abortReceived = false;
        bool sequencePassed;
        bool safetySubVerified;
        /// <summary>
        /// Set by a failed switch reply or a query that detects end of string. It makes SetDelta
        /// report no more tools and stops FindLastGun from running.
        /// </summary>
        bool endOfStringFound;
        /// <summary>
        /// Last good current reading, passed to each sequence as its baseline; reset to 0 when the
        /// start sequence fails.
        /// </summary>
        short lastCurrent = 0;
        /// <summary>
        /// Counts every verify reply, passed or failed; HibernateTool compares it with
        /// availableTools to tell an expected end of string from an early one.
        /// </summary>
        int switchCount = 0;

        int availableTools;
        PerfUnitComPort comPort;
        Talvevex.Communication.SequenceEventArgs endArgs = null;

        /// <summary>
        /// For 3 tools this is 2; for 0 tools it is -1, which SetDelta treats as nothing to do.
        /// </summary>
        private int LastIndex { get { return availableTools - 1; } }

        ToolString toolString;
        AppSettings appSettings;
        WirelineSettingCollection wlPsSettings;

        /// <summary>
        /// Subscribes each caller handler to the matching private event and reads the tool count
        /// once, here.
        /// </summary>
        public CheckTools(AppSettings appSettings, WirelineSettingCollection wlPsSettings, ToolString toolString,
            System.EventHandler<PSEventArgs> startDone,
            System.EventHandler<SwitchAndPSEventArgs> verifyDone,
            System.EventHandler<AllSwitchesEventArgs> verifySafetySubDone,
            System.EventHandler<SequenceEventArgs> hibernateDone,
            System.EventHandler<PSEventArgs> deltaDone,
            System.EventHandler<QueryEventArgs> timeoutDone,
            System.EventHandler<SequenceEventArgs> endDone)
        {
            this.appSettings = appSettings;
            this.wlPsSettings = wlPsSettings;
            this.toolString = toolString;
            availableTools = this.toolString.AvailableTools;

            StartDone += startDone;
            VerifyDone += verifyDone;
            VerifySafetySubDone += verifySafetySubDone;
            HibernateDone += hibernateDone;
            DeltaDone += deltaDone;
            TimeoutDone += timeoutDone;
            EndDone += endDone;
        }

        /// <summary>
        /// Blocks the calling thread for the whole check; every hardware step is polled on this
        /// thread.
        /// </summary>
        public void Start()
        {
            string err = "";
            // Cleared so that a run which never reaches OnEndDone reports failure with err in
            // finally.
            endArgs = null;

            try
            {
                Logger.WriteOperatorSequenceStart(Name);
                Logger.WriteOperator(Name, "Searching for " + availableTools + (availableTools == 1 ? " switch" : " switches"));

                // A new port is opened for each run and closed in finally.
                comPort = new PerfUnitComPort(appSettings.ComPort);

                if (StartSequence())
                {
                    int i;
                    bool find = true;

                    // One motorized release tool anywhere in the string forces a delta limit of
                    // 150 for every tool.
                    bool isMotorizedStringPresent = (toolString.FirstIndexOf(typeof(MotorizedReleaseToolNode)) != -1);

                    //  Start OverCurrent at Min
                    for (i = 0; i < availableTools && find == true; i++)
                    {
                        //  Query or Verify from index=0, Query only from index=1
                        find = VerifyTool(i, isMotorizedStringPresent);

                        // SetDelta runs even when VerifyTool failed for this index; find is tested
                        // only at the next loop check, and a failed delta step also stops the
                        // loop.
                        if (!SetDelta(i, isMotorizedStringPresent))
                        {
                            find = false;
                        }
                    }

                    // The loop ends one past LastIndex with find still set only when every tool
                    // verified and every delta step succeeded. The tool that should end the string
                    // was never seen in that case, so a search is made for a gun beyond the
                    // expected count.
                    if (i > LastIndex && find && endOfStringFound == false)
                    {
                        //  Find last Gun
                        FindLastGun();
                    }

                    //  Finish with OverCurrent at Max; If last tool is a Gun or PushToOpenGun the OverCurrent is already set to 150mA
                    SetDelta(LastIndex, isMotorizedStringPresent);
                }

                //  Sequence End
                EndSequence();
            }
            catch (System.Threading.ThreadAbortException)
            {
                // The first abort is reset so the finally block can close the port and report, and
                // the thread carries on after the catch.
                if (abortReceived == false)
                {
                    System.Threading.Thread.ResetAbort();
                }
                abortReceived = true;
                err = "Abort received.";
            }
            catch (System.Exception exc)
            {
                err = exc.Message;
            }
            finally
            {
                // Raised here as well so handlers hear of it even when an exception skipped
                // EndSequence.
                if (DisableAbort != null)
                {
                    DisableAbort(this, new EventArgs());
                }

                if (comPort != null)
                {
                    comPort.Close();
                    comPort = null;
                }

                Logger.WriteOperatorSequenceEnd(Name);

                if (EndDone != null)
                {
                    // Null only when OnEndDone never ran, for example after an exception, so the
                    // failure carries err.
                    if (endArgs == null)
                    {
                        endArgs = new SequenceEventArgs(false, err);
                    }
                    EndDone(this, endArgs);
                }
            }
        }

        private bool StartSequence()
        {
            isDone = false;   //  Default wait to done
            sequencePassed = false;   //  Default sequence failed

            // The sequence object reports only through OnStartDone; no reference to it is kept.
            new SequenceStart(comPort, wlPsSettings.Voltage, wlPsSettings.CurrentLimit, OnStartDone, true);
            while (isDone == false)
            {
                System.Threading.Thread.Sleep(5);
            }
            return sequencePassed;
        }

        private void OnStartDone(object sender, PSEventArgs e)
        {
            // A failed start with a short gets a fixed message before handlers see it.
            if (e.SequencePassed == false && e.ShortDetected == true)
            {
                e.ErrorMessage = "Switch OverCurrent (Short).";
            }

            if (StartDone != null)
            {
                StartDone(this, e);
            }

            // Set before isDone so the waiting loop finds the result fields already updated.
            lastCurrent = e.SequencePassed ? e.CurrentNow : (short)0;
            sequencePassed = e.SequencePassed;
            isDone = true;
        }

        private bool VerifyTool(int index, bool isMotorizedString)
        {
            // Index 0 may be queried or verified; every later index is query only.
            bool queryOnly = index > 0;

            isDone = false;   //  Default wait to done
            sequencePassed = false;   //  Default sequence failed

            ToolNode node = toolString[index];

            // Writes into the tool string's own node, so the limit stays changed after the run.
            if (isMotorizedString)                                                              //  Motorized String
                node.DeltaCurrentLimit = 150;

            // Only the first safety sub that passes sets safetySubVerified; later safety sub nodes
            // take the SequenceVerify path.
            if (node is SafetySubNode && safetySubVerified == false)
            {
                new QuerySafetySub(node, comPort, queryOnly, lastCurrent, appSettings, OnSafetySubDone);
            }
            else if (node is MotorizedReleaseToolNode)
            {
                // Same query as a safety sub, but its handler leaves safetySubVerified unchanged.
                new QuerySafetySub(node, comPort, queryOnly, lastCurrent, appSettings, OnMotorizedReleaseDone);
            }
            else
            {
                new SequenceVerify(node, comPort, queryOnly, lastCurrent, OnVerifyDone);
            }

            while (isDone == false)
            {
                System.Threading.Thread.Sleep(5);
            }

            // HibernateTool overwrites sequencePassed, so the value returned is the hibernate
            // result once verification passed.
            if (sequencePassed)
            {
                HibernateTool(node);
            }

            return sequencePassed;
        }

        private void OnSafetySubDone(object sender, AllSwitchesEventArgs e)
        {
            ProcessSwitchReply(e);
            if (VerifySafetySubDone != null)
            {
                VerifySafetySubDone(this, e);
            }

            sequencePassed = e.SequencePassed;

            if (e.SequencePassed)
            {
                safetySubVerified = true;
            }

            isDone = true;
        }

        private void OnMotorizedReleaseDone(object sender, AllSwitchesEventArgs e)
        {
            ProcessSwitchReply(e);
            if (VerifySafetySubDone != null)
            {
                VerifySafetySubDone(this, e);
            }

            sequencePassed = e.SequencePassed;

            isDone = true;
        }

        private void OnVerifyDone(object sender, SwitchAndPSEventArgs e)
        {
            ProcessSwitchReply(e);
            if (VerifyDone != null)
            {
                VerifyDone(this, e);
            }

            sequencePassed = e.SequencePassed;

            isDone = true;
        }

        /// <summary>
        /// Shared by all three verify callbacks. A passing reply updates lastCurrent; a failing one
        /// marks end of string and sets a message, with timeout taking precedence over short.
        /// </summary>
        private void ProcessSwitchReply(SwitchAndPSEventArgs reply)
        {
            switchCount++;

            if (reply.SequencePassed)
            {
                lastCurrent = reply.CurrentNow;
            }
            else
            {
                endOfStringFound = true;
                if (reply.TimeoutDetected)
                {
                    reply.ErrorMessage = "Switch Timeout.";
                }
                else if (reply.ShortDetected)
                {
                    reply.ErrorMessage = "Switch OverCurrent (Short).";
                }
                Logger.WriteOperator(Name, reply.ErrorMessage + " Error - Incorrect End of String Found");
            }
        }

        private void HibernateTool(ToolNode node)
        {
            //  Get Query reply to check for last string that must be Ended
            SequenceGenericEventArgs genericArgs;

              // Reports synchronously through the out argument, so no wait loop is needed.
              new SequenceGeneric(node, comPort, CommandId.Query, 1, out genericArgs);

            // Only a failure that reports end of string is examined further; any other failure
            // passes through unchanged.
            if (genericArgs.SequencePassed == false && genericArgs.EndOfStringDetected == true)
            {
                endOfStringFound = true;

                if (genericArgs.TimeoutDetected)
                {
                    genericArgs.ErrorMessage = "Switch Timeout.";
                }
                else if (genericArgs.ShortDetected)
                {
                    genericArgs.ErrorMessage = "Switch OverCurrent (Short).";
                }

                // With 4 expected tools, end of string on the 4th reply is turned into a pass; at
                // switchCount 2 it stays a failure.
                if (switchCount == availableTools)
                {
                    genericArgs.SequencePassed = true;
                    Logger.WriteOperator(Name, genericArgs.ErrorMessage + " Correct End of String Found");
                }
                else
                {
                    Logger.WriteOperator(Name, genericArgs.ErrorMessage + " Error - Incorrect End of String Found");
                }
            }

            // Shared result read back by VerifyTool after hibernation.
            sequencePassed = genericArgs.SequencePassed;

            if (sequencePassed)
            {
                // The reply is cast only when the query passed.
                CommandProtocolB _queryReply = (CommandProtocolB)genericArgs.ReplyPacket;
                Logger.WriteOperator(Name, TextFormatter.Format("Switch: {0}({1}) - Hibernated", new object[] { node.Position, TextFormatter.UnitIdToString(_queryReply.ToolUnitId) }));
            }

            if (HibernateDone != null)
            {
                HibernateDone(this, new SequenceEventArgs(genericArgs.SequencePassed, genericArgs.ErrorMessage));
            }
        }

        private bool SetDelta(int index, bool isMotorizedString)
        {
            // A negative index occurs only for LastIndex with no tools and counts as a pass.
            if (index >= 0)
            {
                //  Decide DeltaCurrentLimit
                bool moreTools = index < LastIndex && endOfStringFound == false;
                int deltaCurrentLimit;

                if (isMotorizedString)                                                              //  Motorized String
                    deltaCurrentLimit = 150;
                else
                    deltaCurrentLimit = moreTools && index + 1 <= LastIndex ? toolString[index + 1].DeltaCurrentLimit : 150;

                isDone = false;   //  Default wait to done
                sequencePassed = false;   //  Default sequence failed

                // lastCurrent gives the current reading from the previous step.
                new SequenceDelta(comPort, moreTools, deltaCurrentLimit, lastCurrent, OnDeltaDone, true);
                while (isDone == false)
                {
                    System.Threading.Thread.Sleep(5);
                }
            }
            else
            {
                sequencePassed = true;
            }

            return sequencePassed;
        }

        /// <summary>
        /// Keeps lastCurrent only from a passed step so a failure does not zero the baseline.
        /// </summary>
        private void OnDeltaDone(object sender, PSEventArgs e)
        {
            if (e.SequencePassed)
            {
                lastCurrent = e.CurrentNow;
            }

            if (DeltaDone != null)
            {
                DeltaDone(this, e);
            }

            sequencePassed = e.SequencePassed;

            isDone = true;
        }

        private void FindLastGun()
        {
            // A fresh node stands for a gun not in the tool string, used only for the search
            // command.
            GunNode node = new GunNode();

            //  Get Query reply to check for last string that must be Ended
            SequenceGenericEventArgs genericArgs;

              new SequenceGeneric(node, comPort, CommandId.Search, 0, out genericArgs);

            // The unit id is read before the result is checked, because it is reported either way.
            CommandProtocolB _queryReply = (CommandProtocolB)genericArgs.ReplyPacket;
            byte unitId = _queryReply.ToolUnitId;

            if (genericArgs.SequencePassed)
            {
                Logger.WriteOperator(Name, TextFormatter.Format("Switch: {0} - Found.", new object[] { TextFormatter.UnitIdToString(unitId) }));
            }

            // Inverted: a gun answering beyond the expected count is a failure, and no answer is a
            // pass, so a passed search is reported as false.
            genericArgs.SequencePassed = !genericArgs.SequencePassed;

            if (genericArgs.TimeoutDetected)
            {
                genericArgs.ErrorMessage = "Switch Timeout.";
            }
            else if (genericArgs.ShortDetected)
            {
                genericArgs.ErrorMessage = "Switch OverCurrent (Short).";
            }
            if (TimeoutDone != null)
            {
                // Passes the inverted result and unit id; the remaining fields are fixed values.
                TimeoutDone(this, new QueryEventArgs(genericArgs.SequencePassed, genericArgs.ErrorMessage, unitId, "0.0", 0, 0, 0, 0));
            }
        }

        /// <summary>
        /// Runs whether or not the start sequence passed, as long as no exception occurred first.
        /// </summary>
        private void EndSequence()
        {
            //  Disable Abort while in End Sequence
            if (DisableAbort != null)
            {
                DisableAbort(this, new EventArgs());
            }

            isDone = false;   //  Default wait to done

            new SequenceEnd(comPort, OnEndDone);
            while (isDone == false)
            {
                System.Threading.Thread.Sleep(5);
            }
        }

        private void OnEndDone(object sender, SequenceEventArgs e)
        {
            // Kept for Start's finally block, which forwards it to EndDone.
            endArgs = e;
            isDone = true;
        }
    }
    #endregion
}
