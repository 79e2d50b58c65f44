/*
 * Queries one tool node over an already open port. The constructor runs the whole query
 * synchronously and raises the done event before it returns. The unit id is read first, and only
 * if that passes does the rest run. Next come the delta check, which records voltage and currents,
 * and the safety sub query for capacitor voltage and temperature. For motorized release tools, a
 * read of the release state follows. Callbacks write their results into shared fields; blocking
 * loops wait on isDone. The fields are packed into a single AllSwitchesEventArgs at the end.
 */
namespace Talvevex.CFSoftware
{
    using Talvevex.Communication;
    using System;
    using System.Threading;

    public class QuerySafetySub
    {
        public const string Name = "Query Tool";
        private event EventHandler<AllSwitchesEventArgs> SequenceDone;
        private AppSettings appSettings;
        /// <summary>
        /// NaN marks a value that was not measured or was rejected as out of range; cap and
        /// tooltemp stay NaN in those cases.
        /// </summary>
        private double cap = double.NaN;
        private double tooltemp = double.NaN;
        /// <summary>
        /// Open is also what gets reported when no release-tool query runs or it fails.
        /// </summary>
        private ERTState releaseState = ERTState.Open;

        private bool passed;
        private bool isDone;
        private bool isDeltaChecked;
        private byte toolUnitId;
        
        private short capV;
        private short currentNow;
        private short currentMax;
        private ToolNode node;
        private PerfUnitComPort port;
   
        /// <summary>
        /// The caller does not own a running object afterwards: the result has already been raised
        /// through sequenceDone when the constructor returns.
        /// </summary>
        public QuerySafetySub(ToolNode tool, PerfUnitComPort port, bool isDeltaChecked, short lastCurrent, AppSettings appSettings,
           EventHandler<AllSwitchesEventArgs> sequenceDone)
       {
           this.node = tool;
           this.port = port;
           this.isDeltaChecked = isDeltaChecked;
           this.currentNow = lastCurrent;
           this.appSettings = appSettings;
           this.SequenceDone += sequenceDone;
           StartSequence();
       }
        
        private void StartSequence()
        {
            string errorMessage = "";
            try
            {
                // The delta and safety sub results are not checked here; both steps and the
                // release query run in turn once the unit id passes.
                if (GetUnitId())
                {
                    DoActualDeltaCheck();
                    RunSafetySubQuery();
                    if(this.node is MotorizedReleaseToolNode)
                    {
                        RunMotorizedReleaseToolQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
            }
            finally
            {
                if (this.SequenceDone != null)
                {
                    // passed holds the pass flag of the last step that ran.
                    this.SequenceDone(this, new AllSwitchesEventArgs(passed, errorMessage, toolUnitId, this.currentNow, this.currentMax, this.capV, releaseState, this.cap, tooltemp));
                }
            }
        }


        /// <summary>
        /// Query the Safety Sub for results of the CAP and SAFETY SUB TEMP
        /// </summary>
        private bool RunSafetySubQuery()
        {
            // The flag keeps the delta check's result unless the safety sub query fails.
            this.isDone = false;
            // ReceivedSafetyValues sets isDone, which ends the wait loop below.
            new SequenceSafetySubQuery(node, port, this.ReceivedSafetyValues);

            //Loop until done
            while (this.isDone == false)
            {
                Thread.Sleep(5);
            }
            return passed;
        }

        private void ReceivedSafetyValues(object sender, SafetySubEventArgs e)
        {
            if (e.SequencePassed)
            {
                // The capacitor reading is kept only within 20 of the delta check voltage: with
                // capV 300, 315 is accepted and 325 leaves cap as NaN.
                if (e.SafetySubVoltage >= capV - 20 && e.SafetySubVoltage <= capV + 20)
                {
                    this.cap = e.SafetySubVoltage;
                }
                // Temperatures outside -40 to 220 degrees Celsius are discarded and tooltemp stays
                // NaN.
                if (e.SafetySubTemperature >= -40 && e.SafetySubTemperature <= 220)
                {
                    // Converted only when the setting asks for Fahrenheit, e.g. 100 °C becomes
                    // 212.
                    this.tooltemp = this.appSettings.IsTemperatureInCelsius ? e.SafetySubTemperature : ConvertCelsiusToFahrenheit(e.SafetySubTemperature);
                }
            }
            else
            {
                this.passed = false;
            }
            this.isDone = true;
        }

        private static double ConvertCelsiusToFahrenheit(double celsius)
        {
            return (1.8 * celsius) + 32;
        }

        private bool GetUnitId()
        {
            SequenceGenericEventArgs sendArgs;
            new SequenceGeneric(node, port, CommandId.GET_UNITID, 0, out sendArgs);
            // The reply is read as CommandProtocolB to take the unit id.
            CommandProtocolB reply = (CommandProtocolB)sendArgs.ReplyPacket;
            this.toolUnitId = reply.ToolUnitId;
            this.passed = sendArgs.SequencePassed;

            // The "Found" line is logged only when the tool did not time out, even if the sequence
            // itself failed.
            if (!reply.ToolTimeoutNoResponse)
            {
                Logger.WriteOperator("Gun Check", "Switch: " + TextFormatter.UnitIdToString(this.toolUnitId) + " - Found");
            }
            return passed;
        }

        /// <summary>
        /// Do the Actual Delta Check.
        /// </summary>
        /// <returns>True if the delta check sequence passed</returns>
        private bool DoActualDeltaCheck()
        {
            this.isDone = false;
            // passed is reset to true so a failure can only come from this delta step.
            this.passed = true;
            // currentNow is passed in as the previous current and is replaced with the new current
            // when DeltaDone runs.
            new SequenceDelta(port, isDeltaChecked, node.DeltaCurrentLimit, this.currentNow, this.DeltaDone, true);

            //Loop until done
            while (this.isDone == false)
            {
                Thread.Sleep(5);
            }
            return passed;
        }

        private void DeltaDone(object sender, PSEventArgs e)
        {
            // capV becomes the reference voltage for the capacitor range check in
            // ReceivedSafetyValues.
            this.capV = e.Voltage;
            this.currentNow = e.CurrentNow;
            this.currentMax = e.CurrentMax;
            this.passed = e.SequencePassed;
            this.isDone = true;
        }

        /// <summary>
        /// Only query released state if this tool is motorized
        /// </summary>
        private void RunMotorizedReleaseToolQuery()
        {
            string message = "";
            SequenceGenericEventArgs sendArgs;
            new SequenceGeneric(node, port, CommandId.GET_RELEASETOOL_STATE, 1, out sendArgs);
            if (sendArgs.SequencePassed)
            {
                CommandProtocolB reply = (sendArgs.ReplyPacket as CommandProtocolB);
                if (reply != null)
                {
                    // The two flags decode as follows: both set means Closed, neither set means
                    // Open, shorted only means Unknown, and armed only means Armed. Only the
                    // matched pairs produce a status message.
                    if (reply.DetoShorted == reply.DetoArmed)
                    {
                        releaseState = reply.DetoShorted ? ERTState.Closed : ERTState.Open;
                        message = "The Talvevex Release Tool - Electronic status is: " + releaseState.ToString().ToUpperInvariant();
                    }
                    else if (reply.DetoShorted == true)
                    {
                        releaseState = ERTState.Unknown;
                    }
                    else
                    {
                        releaseState = ERTState.Armed;
                    }

                    MotorizedReleaseToolNode releaseTool = (node as MotorizedReleaseToolNode);
                    // The decoded state is written back into the node as well as into the event
                    // args.
                    releaseTool.ReleaseState = releaseState;
                }
            }
            else
            {
                message = sendArgs.ErrorMessage;
            }

            // The status line is logged every time, showing Open when the query failed; the Info
            // line follows only when there is a status or error message.
            Logger.WriteOperator("Gun Check", "***** Talvevex Release Tool - Electronic Status: " + releaseState.ToString().ToUpperInvariant() + " *****");
            if (!string.IsNullOrEmpty(message))
            {
                Logger.WriteOperator("Gun Check", "***** Info: " + message + " *****");
            }
        }
    }
}
