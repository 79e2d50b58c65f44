/*
 * Arms an electronic release tool over the configured port. It runs a start sequence at the
 * wireline voltage and verifies the first expectedTools − 1 tools in order. Only if each of those
 * passes does it query the last tool for the values that give wireline resistance and its bounds.
 * Steps 1 and 2 create a sequence object and poll the shared _done flag, which their callbacks set
 * after forwarding results and storing pass or fail in _returnValueResult. Start's finally block
 * closes the port and raises the end handler once, substituting a failure when _results was never
 * filled.
 */
namespace Talvevex.CFSoftware
{
    using Talvevex.Communication;
    using System;
    using System.Runtime.CompilerServices;
    using System.Threading;

    public class ArmERT
    {
        public const string SequenceName = "ARM Talvera Release Tool - Electronic";
        private const double _conversion = 2.4;
        private const float _resistanceTolerance = 40f;
        private const float _slopeA = 0.12f;
        private const float _slopeB = 0.5f;
        private const float _slopeBuffer = 0.9f;
        /// <summary>
        /// Wait flag shared by steps 1 and 2. Each step resets it before starting a sequence and
        /// its callback sets it, so the steps must run one at a time.
        /// </summary>
        private bool _done;
        private int _expectedTools;
        private PerfUnitComPort _port;
        private GunArmEndEventArgs _results;
        private bool _returnValueResult;
        private ToolString _toolString;
        private AppSettings _appSettings;
        private WirelineSettingCollection _wireline;
        private EventHandler<PSEventArgs> _startDone;
        private EventHandler<SwitchAndPSEventArgs> _verifyDone;
        private EventHandler<GunArmEndEventArgs> _endDone;

        public ArmERT(int expectedTools, AppSettings appSettings, WirelineSettingCollection wlSettings,
            ToolString toolString, EventHandler<PSEventArgs> startDone, EventHandler<SwitchAndPSEventArgs> verifyDone,
            EventHandler<GunArmEndEventArgs> endDone)
        {
            _expectedTools = expectedTools;
            _appSettings = appSettings;
            _wireline = wlSettings;
            _toolString = toolString;
            _startDone = startDone;
            _verifyDone = verifyDone;
            _endDone = endDone;
        }

        private bool Step1_runSequenceStart()
        {
            _returnValueResult = true;
            _done = false;
            // Passes the wireline voltage with the fixed arguments 225 and false. The loop below
            // polls every 5 ms until the callback runs.
            new SequenceStart(_port, this._wireline.Voltage, 225, new EventHandler<PSEventArgs>(Step1_runSequenceStart_done), false);
            while (!_done)
            {
                Thread.Sleep(5);
            }
            return this._returnValueResult;
        }

        private void Step1_runSequenceStart_done(object sender, PSEventArgs e)
        {
            if (_startDone != null)
            {
                _startDone(this, e);
            }
            this._returnValueResult = e.SequencePassed;
            this._done = true;
        }

        private bool Step2_runSequenceVerify(int toolNumber)
        {
            _returnValueResult = true;
            _done = false;
            new SequenceVerifyHibernate(_toolString[toolNumber], this._port, new EventHandler<SwitchAndPSEventArgs>(Step2_runSequenceVerify_done));
            while (!_done)
            {
                Thread.Sleep(5);
            }
            return this._returnValueResult;
        }

        private void Step2_runSequenceVerify_done(object sender, SwitchAndPSEventArgs e)
        {
            // A failed verify that also found an end of string is logged separately before the
            // result is forwarded.
            if (!e.SequencePassed && e.EndOfStringDetected)
            {
                Logger.WriteOperator(SequenceName, e.ErrorMessage + " - Incorrect End of String Found");
            }
            if (_verifyDone != null)
            {
                _verifyDone(this, e);
            }
            this._returnValueResult = e.SequencePassed;
            this._done = true;
        }

        private void Step3_runSequenceQuery(ToolNode toolWithSwitch)
        {
            SequenceGenericEventArgs results;
            
            // The remaining queries run only if this LATERAL command to the selected tool passes.
            // Otherwise only an end-of-string failure is logged and _results stays null.
            new SequenceGeneric(toolWithSwitch, _port, CommandId.LATERAL, 0x00, out results);
            
            if (results.SequencePassed)
            {
                new SequenceGeneric(_port, CommandId.RESISTANCE, out results);
                
            short surfaceResistance = ((CommandProtocolA)results.ReplyPacket).Data;
            
            new SequenceGeneric(toolWithSwitch, _port, CommandId.VOLTAGE, 1, out results);
            // Top-tool voltage is the converted reply data plus the fixed _conversion offset of
            // 2.4.
            double primaryVoltage = SequenceSafetySubQuery.CalculateVoltage(((CommandProtocolB)results.ReplyPacket).Data) + _conversion;
            
            new SequenceGeneric(_port, CommandId.POWERSETTING, out results);

            short powerSetting = ((CommandProtocolA)results.ReplyPacket).Data;
            
            new SequenceGeneric(toolWithSwitch, _port, CommandId.TIME, 1, out results);
            
                if (results.SequencePassed)
                {
                    CommandProtocolB packet = (CommandProtocolB)results.ReplyPacket;
                    // Example: surface 300, top-tool voltage 180 and power setting 1000 give (300
                    // − 180) / 1.0 = 120, which _slopeBuffer reduces to 108. A power setting of 0
                    // gives a non-finite float rather than an exception.
                    float wirelineResistance = (float)(surfaceResistance - primaryVoltage) / (((float)powerSetting) / 1000f);
                    wirelineResistance *= _slopeBuffer;
                    // Bounds grow linearly from a 40 base, e.g. a buffered 108 ohm line gives max
                    // 94 and min 52 after truncation to short.
                    short maxResistance = (short)(_resistanceTolerance + (_slopeB * wirelineResistance));
                    short minResistance = (short)(_resistanceTolerance + (_slopeA * wirelineResistance));
                    Logger.WriteOperator("Arm Motorized Tool", TextFormatter.Format("Wireline Resistance={0} ohm, Voltage Surface={1} V, Voltage Top Tool={2} V", new object[] { wirelineResistance, surfaceResistance, primaryVoltage }));
                    // Only a passed TIME query fills _results, carrying the tool's unit and state
                    // ids, both bounds and the resistance truncated to short.
                    _results = new GunArmEndEventArgs(results.SequencePassed, results.ErrorMessage, packet.ToolUnitId, packet.StateId, maxResistance, minResistance, (short)wirelineResistance);
                }
            }
            else
            {
                if (results.EndOfStringDetected)
                {
                    Logger.WriteOperator(SequenceName, results.ErrorMessage + " - Incorrect End of String Found");
                }
            }
        }

        public void Start()
        {
            string errorMsg = "";
            _results = null;

            Logger.WriteOperatorSequenceStart(ArmERT.SequenceName);
            Logger.WriteOperator(ArmERT.SequenceName, "Searching for " + _expectedTools + " switches");

            try
            {
                _port = new PerfUnitComPort(_appSettings.ComPort);

                if (this.Step1_runSequenceStart())
                {
                    int toolNumber;
                    // Verifies tools 0 to expectedTools − 2 and stops at the first failure,
                    // leaving toolNumber below the limit. Example: with 3 expected tools, tools 0
                    // and 1 are verified and, if both pass, tool 2 is queried. With 1, tool 0 is
                    // queried directly. With 0, nothing is queried.
                    for (toolNumber = 0; toolNumber < (_expectedTools - 1); toolNumber++)
                    {
                        bool res = this.Step2_runSequenceVerify(toolNumber);
                        if (!res)
                        {
                            break;
                        }
                    }
                    if (toolNumber == (_expectedTools - 1))
                    {
                        this.Step3_runSequenceQuery(_toolString[toolNumber]);
                    }
                }
            }
            catch (ThreadAbortException)
            {
                // A thread abort is reported with its own message, and the finally block still
                // closes the port and raises the end event.
                errorMsg = "Abort received";
            }
            catch (Exception ex)
            {
                errorMsg = ex.Message;
            }
            finally
            {
                if (_port != null)
                {
                    _port.Close();
                    _port = null;
                }

                if (_endDone != null)
                {
                    // Null here means the start, a verify or the query failed, or an exception
                    // came first, so one generic failure with zero values is sent.
                    if (_results == null)
                    {
                        _results = new GunArmEndEventArgs(false, "ARM Talvera Release Tool - Electronic failed. " + errorMsg, 0, 0, 0, 0, 0);
                    }

                    _endDone(this, _results);
                }
            }
        }
    }
}
