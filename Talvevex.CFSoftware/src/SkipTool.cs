/*
 * Walks a tool string switch by switch over a PerfUnitComPort. It runs a start step, then for each
 * switch a verify query, a hibernate command and a current-delta step, and finally an end step.
 * Each asynchronous step follows one pattern: clear _sequenceDone, construct a sequence object
 * with an On...Done callback, and poll until the callback sets the flag. Start therefore blocks
 * its thread for the whole run. The callbacks share _sequencePassed, _sequenceDone and
 * _sequenceCurrent, and each step result is relayed to the handlers given to the constructor.
 */
using System;
using System.Threading;
using Talvevex.Communication;


namespace Talvevex.CFSoftware
{
    /// <summary>
    /// Verify all switches
    /// </summary>
    public class SkipTool
    {
        #region Constants, Fields, Event Declarations, Constructors...

        public const string Name = "Gun Skip";

        /// <summary>
        /// Raised when EndSequence runs and again in the finally block of Start, so a normal run
        /// raises it twice.
        /// </summary>
        public event EventHandler<EventArgs> DisableAbort;

        /// <summary>
        /// Each private event is bound to one constructor handler, and the callbacks below relay
        /// step results through them.
        /// </summary>
        private event EventHandler<PSEventArgs> StartDone;
        private event EventHandler<SwitchAndPSEventArgs> VerifyDone;
        private event EventHandler<AllSwitchesEventArgs> VerifySafetySubDone;
        private event EventHandler<SequenceEventArgs> HibernateDone;
        private event EventHandler<PSEventArgs> DeltaDone;
        private event EventHandler<SequenceEventArgs> EndDone;

        /// <summary>
        /// _sequenceDone is the hand-off flag between a callback and the polling loop. Every
        /// callback except OnEndDone writes _sequencePassed before setting it.
        /// </summary>
        private bool _sequenceDone;
        private bool _sequencePassed;
        /// <summary>
        /// Set once a safety sub query passes. After that, SafetySubNode entries no longer take the
        /// safety sub branch in VerifySwitch.
        /// </summary>
        private bool _safetySubVerified;
        /// <summary>
        /// Lets Thread.ResetAbort run only for the first abort caught in Start.
        /// </summary>
        private bool _stopBtnReset;
        /// <summary>
        /// Set before the final switch so that Hibernate accepts an end-of-string reply there.
        /// </summary>
        private bool _endOfStringExpected;

        private ToolString _toolstring;
        private AppSettings _appSettings;
        private WirelineSettingCollection _wlPsSettings;
        /// <summary>
        /// The current reported by the most recent passing step, or 0 after a failed start. Verify
        /// and delta steps receive it as their baseline.
        /// </summary>
        private short _sequenceCurrent;
        private int _gunCountChecked;  // can only be odd. i.e. 1, 3, n
        private PerfUnitComPort _port;

        public SkipTool(int gunCheckCount, AppSettings appSettings, WirelineSettingCollection wlPsSettings,
            ToolString toolString, EventHandler<PSEventArgs> startDone,
            EventHandler<SwitchAndPSEventArgs> verifyDone, EventHandler<AllSwitchesEventArgs> verifySafetySubDone,
            EventHandler<SequenceEventArgs> hibernateDone, EventHandler<PSEventArgs> deltaDone, EventHandler<SequenceEventArgs> endDone)
        {
            _gunCountChecked = gunCheckCount;
            _appSettings = appSettings;
            _wlPsSettings = wlPsSettings;
            _toolstring = toolString;

            StartDone += startDone;
            VerifyDone += verifyDone;
            VerifySafetySubDone += verifySafetySubDone;
            HibernateDone += hibernateDone;
            DeltaDone += deltaDone;
            EndDone += endDone;

        }
        #endregion


        #region Public Methods & Property

        ///
        /// this function checks even gun or odd gun with gunCount pass to it.
        /// cannot do both, because someone will has to press the button
        /// 
        /// this version only capable of checking past the last switch.
        /// cannot do checking in-between
        ///  (odd gun left after last switch hibernate.)
        ///  
        public void Start()
        {
            string mesg = "";
            try
            {
                Logger.WriteOperatorSequenceStart(Name);
                // The log counts _gunCountChecked - 1 switches, so for 3 guns it reports 2
                // switches.
                string caption = _gunCountChecked - 1 == 1 ? " switch" : " switches";

                Logger.WriteOperator(Name, "Searching for " + TextFormatter.Format("{0}", _gunCountChecked - 1) + caption);
                // A new port is opened for each run, and the finally block closes it on every
                // path.
                _port = new PerfUnitComPort(_appSettings.ComPort);

                // A failed start still sends the end step, and the finally block runs after the
                // return.
                if (!StartSequence())
                {
                    EndSequence();
                    return;
                }

                int switchIndex = 0;

                _endOfStringExpected = false;
                // Example: with 3 guns, checkIndex is 1, so the loop handles switch 0 with a first
                // delta and switch 1 is handled after the loop. With 1 gun, -1 is clamped to 0, so
                // the loop is skipped and switch 0 is the final switch.
                int checkIndex = _gunCountChecked - 2; // "-2" because, last two switches are checked separately.
                if (checkIndex < 0)
                {
                    checkIndex = 0;
                }
                bool isReleaseTool = _toolstring.FirstIndexOf(typeof(MotorizedReleaseToolNode)) != -1;
                for (switchIndex = 0; switchIndex < checkIndex; switchIndex++)
                {
                    // Because of short-circuiting, Delta runs only if the switch verified and
                    // hibernated. Either failure leaves switchIndex below checkIndex, which skips
                    // the final switch.
                    if (!VerifySwitch(switchIndex, isReleaseTool) || !Delta(true, switchIndex, isReleaseTool))
                    {
                        break;
                    }
                }

                _endOfStringExpected = true;
                // The results of the final verify and delta are not read, and EndSequence follows
                // either way.
                if (switchIndex == checkIndex)
                {
                    VerifySwitch(switchIndex, isReleaseTool);
                    Delta(false, switchIndex, isReleaseTool);
                }

                EndSequence();

            }
            catch (ThreadAbortException)
            {
                // ResetAbort lets the thread survive the first abort and continue into finally.
                // mesg stays empty on this path.
                if (!_stopBtnReset)
                {
                    Thread.ResetAbort();
                }

                _stopBtnReset = true;
            }
            catch (Exception ex)
            {
                mesg = ex.Message;
            }
            finally
            {
                // These run on every exit path. EndDone is raised with a passing result unless an
                // exception was caught above.
                if (DisableAbort != null)
                {
                    DisableAbort(this, new EventArgs());
                }

                if (_port != null)
                {
                    _port.Close();
                    _port = null;
                }

                if (EndDone != null)
                {
                    EndDone(this, new SequenceEventArgs(mesg.Length == 0, mesg));
                }
            }
        }



        #endregion


        #region Private Methods

        /// <summary>
        /// Sends the start step with the wireline voltage and current limit, then waits for
        /// OnStartDone.
        /// </summary>
        private bool StartSequence()
        {
            _sequencePassed = true;
            _sequenceDone = false;


            new SequenceStart(_port, _wlPsSettings.Voltage, _wlPsSettings.CurrentLimit, OnStartDone, true);

            // This blocks the calling thread until the callback sets _sequenceDone. The flag is
            // cleared above first so a value left over from an earlier step cannot end the wait
            // early.
            while (!_sequenceDone)
            {
                Thread.Sleep(5);
            }

            return _sequencePassed;
        }

        private void OnStartDone(object sender, PSEventArgs e)
        {
            if (StartDone != null)
            {
                StartDone(this, e);
            }

            // Records the start current as the baseline for the first verify, or 0 if the start
            // failed.
            _sequenceCurrent = e.SequencePassed ? e.CurrentNow : (short)0;

            // The result is stored before the flag, so the polling loop reads this step's result
            // once it sees the flag.
            _sequencePassed = e.SequencePassed;
            _sequenceDone = true;
        }

        /// <returns>returns false when fails.</returns>
        private bool VerifySwitch(int xpos, bool isReleaseTool)
        {
            // firstTime is false for position 0 and true for every later position.
            bool firstTime = xpos > 0;
            _sequencePassed = false;
            _sequenceDone = false;

            ToolNode tn = _toolstring[xpos];

            if (isReleaseTool)
            {
                // With a release tool in the string, each verified node gets a delta limit of 150,
                // the same fixed limit Delta uses in that case.
                tn.DeltaCurrentLimit = 150;
            }

            // A safety sub that is already verified falls through to the later branches.
            if (tn is SafetySubNode && !_safetySubVerified)
            {
                new QuerySafetySub(tn, _port, firstTime, _sequenceCurrent, _appSettings, OnSafetySubDone);

            }
            else if (tn is MotorizedReleaseToolNode)
            {
                // Release tools use the same query but finish in OnMotorizedReleaseDone. That
                // handler never sets _safetySubVerified.
                new QuerySafetySub(tn, _port, firstTime, _sequenceCurrent, _appSettings, OnMotorizedReleaseDone);
            }
            else
            {
                new SequenceVerify(tn, _port, firstTime, _sequenceCurrent, OnVerifyDone);
            }

            while (!_sequenceDone)
            {
                Thread.Sleep(5);
            }

            // Hibernate overwrites _sequencePassed, so the method returns false if either the
            // query or the hibernate failed.
            if (_sequencePassed)
            {
                Hibernate(tn);
            }

            return _sequencePassed;
        }


        /// <summary>
        /// SequenceGeneric returns its result through the out argument, so this step has no polling
        /// loop.
        /// </summary>
        private void Hibernate(ToolNode tn)
        {
            SequenceGenericEventArgs hibernateSg;
            new SequenceGeneric(tn, _port, CommandId.Hibernate, 0x01, out hibernateSg);

            if (!hibernateSg.SequencePassed)
            {
                if (_endOfStringExpected)
                {
                    if (hibernateSg.EndOfStringDetected)
                    {
                        Logger.WriteOperator(Name, hibernateSg.ErrorMessage + " - Correct End of String Found");
                        // An end-of-string reply counts as a pass only once _endOfStringExpected
                        // is set. Before that it is logged as incorrect and left failing.
                        hibernateSg.SequencePassed = true;
                    }
                }
                else
                {
                    if (hibernateSg.EndOfStringDetected)
                    {
                        Logger.WriteOperator(Name, hibernateSg.ErrorMessage + " - Incorrect End of String Found");
                    }
                }
            }

            _sequencePassed = hibernateSg.SequencePassed;

            if (_sequencePassed)
            {
                // The reply is cast to CommandProtocolB only on a pass, to read the tool unit id
                // for the log.
                CommandProtocolB pB = (CommandProtocolB)hibernateSg.ReplyPacket;
                Logger.WriteOperator(Name, TextFormatter.Format("Switch: {0}({1}) - Hibernated",
                    tn.Position, TextFormatter.UnitIdToString(pB.ToolUnitId)));
            }
            // Raised with the result whether or not the hibernate passed.
            if (HibernateDone != null)
            {
                HibernateDone(this, hibernateSg);
            }
        }

        /// <summary>
        /// Completes a safety sub query. It takes a new baseline on a pass, logs an unexpected end
        /// of string on a failure, relays the result, then releases the wait in VerifySwitch.
        /// </summary>
        private void OnSafetySubDone(object sender, AllSwitchesEventArgs e)
        {
            if (e.SequencePassed)
            {
                _sequenceCurrent = e.CurrentNow;
            }
            else
            {
                if (e.EndOfStringDetected)
                {
                    Logger.WriteOperator(Name, e.ErrorMessage + " - Incorrect End of String Found");
                }
            }

            if (VerifySafetySubDone != null)
            {
                VerifySafetySubDone(this, e);
            }

            _sequencePassed = e.SequencePassed;

            if (e.SequencePassed)
            {
                _safetySubVerified = true;
            }
            _sequenceDone = true;
        }

        /// <summary>
        /// Reports through the same VerifySafetySubDone event as OnSafetySubDone.
        /// </summary>
        private void OnMotorizedReleaseDone(object sender, AllSwitchesEventArgs e)
        {
            if (e.SequencePassed)
            {
                _sequenceCurrent = e.CurrentNow;
            }
            else
            {
                if (e.EndOfStringDetected)
                {
                    Logger.WriteOperator(Name, e.ErrorMessage + " - Incorrect End of String Found");
                }
            }

            if (VerifySafetySubDone != null)
            {
                VerifySafetySubDone(this, e);
            }

            _sequencePassed = e.SequencePassed;
            _sequenceDone = true;
        }

        /// <summary>
        /// Follows the same flow for ordinary switches and relays through VerifyDone.
        /// </summary>
        private void OnVerifyDone(object sender, SwitchAndPSEventArgs e)
        {
            if (e.SequencePassed)
            {
                _sequenceCurrent = e.CurrentNow;
            }
            else
            {
                if (e.EndOfStringDetected)
                {
                    Logger.WriteOperator(Name, e.ErrorMessage + " - Incorrect End of String Found");
                }
            }

            if (VerifyDone != null)
            {
                VerifyDone(this, e);
            }

            _sequencePassed = e.SequencePassed;
            _sequenceDone = true;
        }

        /// <returns>returns false when fails.</returns>
        private bool Delta(bool first, int xpos, bool isReleaseTool)
        {
            int deltaLimit;
            if (isReleaseTool)
            {
                deltaLimit = 150;
            }
            else
            {
                // Example: Delta(true, 0, false) on a three-node string uses node 1's
                // DeltaCurrentLimit. A call with first false, or on a last node with no successor,
                // uses 150.
                deltaLimit = first && xpos + 1 < _toolstring.Count ? _toolstring[xpos + 1].DeltaCurrentLimit : 150;
            }

            _sequencePassed = false;
            _sequenceDone = false;

            // The baseline passed here is the value the preceding verify callback stored in
            // _sequenceCurrent.
            new SequenceDelta(_port, first, deltaLimit,
                _sequenceCurrent, OnDeltaDone, true);

            while (!_sequenceDone)
            {
                Thread.Sleep(5);
            }

            return _sequencePassed;
        }


        private void OnDeltaDone(object sender, PSEventArgs e)
        {
            // The baseline advances only on a pass, so a failed delta keeps the previous reading.
            if (e.SequencePassed)
            {
                _sequenceCurrent = e.CurrentNow;
            }

            if (DeltaDone != null)
            {
                DeltaDone(this, e);
            }

            _sequencePassed = e.SequencePassed;
            _sequenceDone = true;
        }


        /// <summary>
        /// Sends the end step and waits for it. _sequencePassed is left as it was, so the end
        /// result does not reach Start.
        /// </summary>
        private void EndSequence()
        {
            if (DisableAbort != null)
            {
                DisableAbort(this, new EventArgs());
            }
            _sequenceDone = false;
            new SequenceEnd(_port, OnEndDone);

            while (!_sequenceDone)
            {
                Thread.Sleep(5);
            }
        }

        /// <summary>
        /// Only releases the wait. These event args are not relayed, and EndDone is raised from the
        /// finally block of Start instead.
        /// </summary>
        private void OnEndDone(object sender, SequenceEventArgs e)
        {
            _sequenceDone = true;
        }
        #endregion
    }
}
