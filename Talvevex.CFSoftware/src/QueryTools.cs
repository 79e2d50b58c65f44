/*
 * Runs a blocking serial-port sequence that powers up a tool string and walks its switches one
 * position at a time, either discovering gun switches into an emptied list or checking an already
 * known list. Start opens the port, runs StartSequence, then loops QueryTool and DeltaSequence per
 * position until a step fails or, when verifying, the last known tool is handled, and finally runs
 * EndSequence. Each sequence step is started with a callback that sets the shared sequenceDone,
 * sequencePassed and currentNow fields, while the calling method polls sequenceDone every 5 ms.
 * Progress is reported through the five handlers given to the constructor, and EndDone is raised
 * last from the finally block when a handler is set.
 */
using System;
using Talvevex.Communication;

using System.Threading;

namespace Talvevex.CFSoftware
{
    public class QueryTools
    {
        public const string Name = "Gun Query";

        /// <summary>
        /// Cleared before each sequence step and set by its callback; the wait loops have no
        /// timeout.
        /// </summary>
        bool sequenceDone = false;
        bool isVerifying;
        bool sequencePassed = false;
        /// <summary>
        /// Latest current reading, carried from each callback into the next query or delta step.
        /// </summary>
        short currentNow;
        /// <summary>
        /// Reset to null at the start of Start and filled only by OnEndDone; if it is still null in
        /// finally, a failure result is built.
        /// </summary>
        SequenceEventArgs endEventArgs;


        PerfUnitComPort comPort;
        ToolString toolString;

        AppSettings appSettings;
        WirelineSettingCollection wlPsSettings;


        private event EventHandler<PSEventArgs> StartDone;
        private event EventHandler<QueryEventArgs> FindDone;
        private event EventHandler<SequenceEventArgs> HibernateDone;
        private event EventHandler<PSEventArgs> DeltaDone;
        private event EventHandler<SequenceEventArgs> EndDone;

        public QueryTools(bool isVerifying, AppSettings appSettings, WirelineSettingCollection wlPsSettings, ToolString toolString,
            EventHandler<PSEventArgs> startDone, EventHandler<QueryEventArgs> findDone, EventHandler<SequenceEventArgs> hibernateDone, EventHandler<PSEventArgs> deltaDone, EventHandler<SequenceEventArgs> endDone)
        {
            this.isVerifying = isVerifying;

            this.appSettings = appSettings;
            this.wlPsSettings = wlPsSettings;
            this.toolString = toolString;
            StartDone += startDone;
            FindDone += findDone;
            HibernateDone += hibernateDone;
            DeltaDone += deltaDone;
            EndDone += endDone;
        }

        /// <summary>
        /// Gives -1 for an empty tool string.
        /// </summary>
        private int LastToolIndex { get { return toolString.AvailableTools - 1; } }

        public void Start()
        {
            string errorInfo = "Gun Query failed.";
            endEventArgs = null;

            try
            {
                Logger.WriteOperatorSequenceStart(Name);

                if (isVerifying) Logger.WriteOperator(Name, "Searching for " + toolString.AvailableTools + " switches");
                else
                {
                    // Discovery starts from an empty list, so OnQueryDone appends nodes in the
                    // order they are found.
                    toolString.Clear();
                    Logger.WriteOperator(Name, "Searching for all (" + 110 + " max) available switches");
                }

                comPort = new PerfUnitComPort(appSettings.ComPort);

                if (StartSequence())
                {
                    int count = 0, delta;
                    bool querySuccess;
                    bool hibernateSuccess;

                    // When a motorized release tool is present, every query and delta step uses a
                    // limit of 150.
                    bool hasMotorReleaseTool = (toolString.FirstIndexOf(typeof(MotorizedReleaseToolNode)) != -1);

                    do
                    {
                        ToolNode toolNode = GetToolNode(count);

                        if (hasMotorReleaseTool)
                            toolNode.DeltaCurrentLimit = 150;

                        // No earlier switch exists at count 0, so nothing is hibernated before it.
                        // For example, when verifying three tools (LastToolIndex 2), counts 1 and
                        // 2 pass true.
                        hibernateSuccess = (!isVerifying || count <= LastToolIndex) && count > 0;
                        querySuccess = QueryTool(toolNode, hibernateSuccess);
                        // Verification forces this to false at or past the last tool. Otherwise
                        // the delta step hibernates only after a passing query.
                        hibernateSuccess = isVerifying && count >= LastToolIndex ? false : querySuccess;

                        // When verifying and a next tool exists, its own limit is used. For
                        // example, at count 0 of three tools this takes
                        // toolString[1].DeltaCurrentLimit.
                        if (hasMotorReleaseTool) delta = 150;
                        else delta = isVerifying && count < LastToolIndex ? toolString[count + 1].DeltaCurrentLimit : 150;

                        if (!DeltaSequence(hibernateSuccess, delta)) querySuccess = false;
                        // A successful query of the last known tool still ends the loop when
                        // verifying. In discovery the loop runs until a query or delta step fails.
                        if (count == LastToolIndex)
                        {
                            if (querySuccess && isVerifying) querySuccess = false;
                        }
                        count++;
                    }
                    while (querySuccess);

                }
                EndSequence();
            }
            catch (Exception e) { errorInfo = e.Message; }
            finally
            {
                // Runs even when opening the port or a sequence step threw.
                if (comPort != null)
                {
                    comPort.Close();
                    comPort = null;
                }

                if (EndDone != null)
                {
                    // errorInfo holds either the default message or the caught exception's
                    // message.
                    if (endEventArgs == null)
                        endEventArgs = new SequenceEventArgs(false, errorInfo);

                    EndDone(this, endEventArgs);
                }
            }
        }

        private ToolNode GetToolNode(int index)
        {
            ToolNode toolNode = null;
            // Out-of-range or discovery positions get a new GunNode with a limit of 150.
            if (isVerifying && index <= LastToolIndex)
            {
                toolNode = toolString[index];
            }
            else
            {
                toolNode = new GunNode();
                toolNode.DeltaCurrentLimit = 150;
            }
            return toolNode;
        }

        private bool StartSequence()
        {
            sequencePassed = true;
            sequenceDone = false;

            new SequenceStart(comPort, wlPsSettings.Voltage, wlPsSettings.CurrentLimit, OnStartDone, true);

            while (!sequenceDone) { Thread.Sleep(5); }

            return sequencePassed;
        }

        private void OnStartDone(object sender, PSEventArgs e)
        {
            if (this.StartDone != null) StartDone(this, e);

            // The first query starts from the current read at power-up.
            currentNow = e.CurrentNow;
            sequencePassed = e.SequencePassed;
            sequenceDone = true;
        }

        private bool QueryTool(ToolNode toolNode, bool hibernatePrevious)
        {
            sequenceDone = false;
            sequencePassed = true;

            new SequenceQuery(toolNode, comPort, hibernatePrevious, currentNow, OnQueryDone);

            while (!sequenceDone) { Thread.Sleep(5); }

            // Only a switch that answered is hibernated, and the hibernate result overwrites
            // sequencePassed, so a failed hibernate fails the query.
            if (sequencePassed) HibernateTool(toolNode);

            return sequencePassed;
        }

        private void HibernateTool(ToolNode toolNode)
        {
            SequenceGenericEventArgs e;
            // Sends Reset with 0x01 and returns its result through e, with no wait loop.
            new SequenceGeneric(toolNode, comPort, CommandId.Reset, 0x01, out e);

            sequencePassed = e.SequencePassed;

            if (sequencePassed)
            {
                CommandProtocolB commandP = (CommandProtocolB)e.ReplyPacket;
                Logger.WriteOperator(Name, TextFormatter.Format("Switch: {0}({1}) - Hibernated", toolNode.Position, TextFormatter.UnitIdToString(commandP.ToolUnitId)));
            }

            if (HibernateDone != null) HibernateDone(this, new SequenceEventArgs(e.SequencePassed, e.ErrorMessage));
        }

        private void OnQueryDone(object sender, QueryEventArgs e)
        {
            sequencePassed = e.SequencePassed;
            currentNow = e.CurrentNow;

            // Verification leaves the list unchanged; discovery appends a GunNode made from the
            // reported unit id and revision.
            if (sequencePassed && !isVerifying)
            {
                string unitIdString = TextFormatter.UnitIdToString(e.UnitId);

                GunNode item = new GunNode(unitIdString, e.Revision);

                toolString.Add(item);
            }

            if (FindDone != null) FindDone(this, e);

            sequenceDone = true;
        }

        private bool DeltaSequence(bool hibernatePrevious, int deltaCurrentLimit)
        {
            sequenceDone = false;
            // Starts false here, while QueryTool starts from true.
            sequencePassed = false;

            new SequenceDelta(comPort, hibernatePrevious, deltaCurrentLimit, currentNow, OnDeltaDone, true);

            while (!sequenceDone) { Thread.Sleep(5); }

            return sequencePassed;
        }

        private void OnDeltaDone(object sender, PSEventArgs e)
        {
            currentNow = e.CurrentNow;

            if (DeltaDone != null) DeltaDone(this, e);

            sequencePassed = e.SequencePassed;
            sequenceDone = true;
        }

        private void EndSequence()
        {
            sequenceDone = false;

            new SequenceEnd(comPort, OnEndDone);

            while (!sequenceDone) { Thread.Sleep(5); }
        }

        private void OnEndDone(object sender, SequenceEventArgs e)
        {
            // Start reads endEventArgs in its finally block once EndSequence returns.
            endEventArgs = e;
            sequenceDone = true;
        }
    }
}
