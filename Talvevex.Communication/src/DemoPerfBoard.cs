/*
 * Simulates a perforating board by answering raw command packets from the host. ProcessCommand
 * copies each packet and picks protocol A or B from its first byte. ProtocolA or ProtocolB then
 * changes the packet's fields, and SetStatus overlays the board's shared status flags before the
 * CRC is computed and a copy of the packet is returned. Board state lives in _status, the wireline
 * value _currentNow, the current limit and the release tool flag. The simulated tool string in
 * _toolString answers tool queries and reports shorts; Create or Open load it, and SetError and
 * ResetError change it between packets.
 */
using System;
using System.Threading;
using System.Diagnostics.CodeAnalysis;

namespace Talvevex.Communication
{
    /// <summary>
    /// Simulation of the perforating board.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class DemoPerfBoard
    {
    /// <summary>
    /// Reported to the host unchanged by the QueryPerfUnitRev command.
    /// </summary>
    private const byte Revision = 62;

    /// <summary>
    /// False means closed; Create, Open and ProtBMotorizedReleaseToolClose reset it, so a new tool
    /// string starts with the release tool closed.
    /// </summary>
    private bool _releaseTextlessSubIsOpen = false;
    /// <summary>
    /// Holds the Data value from the last SetWLVoltage or TurnWLPSOn, and is zero while the supply
    /// is off or after a short was found; QueryWLVoltage reports it back.
    /// </summary>
    private short _currentNow = 0;
    /// <summary>
    /// Set by SetWLCurrent; MaxCurrent only uses it when the tool string has a short.
    /// </summary>
    private short _currentLimit = 0;

    /// <summary>
    /// Initialize replaces this object with an all-false one, but leaves _currentNow and
    /// _currentLimit as they are.
    /// </summary>
    private DemoPerfStatus _status = new DemoPerfStatus();
    private DemoToolString _toolString = new DemoToolString();

    /// <summary>
    /// Initializes a new instance of the <see cref="DemoPerfBoard"/> class.
    /// </summary>
    public DemoPerfBoard()
    {
    }

    /// <summary>
    /// A new Random is made on each read, so consecutive reads give unrelated values; Next's upper
    /// bound is exclusive.
    /// </summary>
    private short MaxCurrent
    {
        get
        {
            short result;
            Random randomNumber = new Random();
            // With a short the reading sits above the limit, e.g. a limit of 40 gives 50 to 69;
            // the short cast keeps only the low 16 bits, so a limit near 32767 wraps negative.
            if (_toolString.IsShortDetected)
            {
                result = (short)(_currentLimit + randomNumber.Next(10, 30));
            }
            else
            {
                // Without a short the reading is 43 to 47, whatever the limit.
                result = (short)randomNumber.Next(43, 48);
            }

            return result;
        }
    }

    /// <summary>
    /// Creates the tool string.
    /// </summary>
    public void Create(int switches)
    {
        _releaseTextlessSubIsOpen = false;
        _toolString.Create(switches);
    }

    /// <summary>
    /// Opens the specified tool string.
    /// </summary>
    /// <param name="toolString">The tool string.</param>
    public void Open(ToolString toolString)
    {
        _releaseTextlessSubIsOpen = false;
        _toolString.Open(toolString);
    }

    /// <summary>
    /// Processes the command.
    /// </summary>
    /// <param name="data">The data.</param>
    /// <returns>A response</returns>
    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    public byte[] ProcessCommand(byte[] data)
    {
        byte[] response = null;
        try
        {
            Command command = null;
            // Handlers write into the packet, so the copy keeps the caller's buffer unchanged.
            byte[] newData = (byte[])data.Clone();
            // The first byte is the command id and decides which packet layout and handler are
            // used.
            if (Command.CheckIfProtocolB((CommandId)newData[0]))
            {
                command = new CommandProtocolB(newData);
                this.ProtocolB(command as CommandProtocolB);
            }
            else
            {
                command = new CommandProtocolA(newData);
                this.ProtocolA(command as CommandProtocolA);
            }

            // Runs after the handler, so status flags are layered over what the handler wrote.
            SetStatus(command);
            // Computed last, after the handler and SetStatus have written all their fields.
            command.ComputeCrc();
            response = command.GetRawPacketCopy();
        }
        catch
        {
            // Any failure, including a null or empty input, yields an all-zero packet of the fixed
            // size instead of an exception.
            response = new byte[Command.PacketSize];
        }

        return response;
    }

    /// <summary>
    /// Protocols A implementation
    /// </summary>
    /// <param name="command">Command.</param>
    private void ProtocolA(CommandProtocolA command)
    {
        switch (command.Id)
        {
            case CommandId.SetWLCurrent:
                _currentLimit = command.Data;
                break;
            case CommandId.QueryWLCurrentNow:
                short result;
                // A zero _currentNow means the supply is off or shorted, so the query reads zero
                // rather than asking the tool string.
                if (_currentNow != 0)
                {
                    result = _toolString.CurrentNow;
                }
                else
                {
                    result = 0;
                }

                command.Data = result;
                break;
            case CommandId.QueryWLCurrentMax:
                command.Data = MaxCurrent;
                break;
            case CommandId.QueryWLCurrentLimit:
                command.Data = _currentLimit;
                break;
            case CommandId.SetWLVoltage:
            // Both commands pass the packet's Data to TurnOn, so setting the voltage also switches
            // the supply on.
            case CommandId.TurnWLPSOn:
                this.TurnOn(command.Data);
                break;
            case CommandId.TurnWLPSOff:
                this.TurnOff();
                // Blocks the calling thread for 700 ms before the reply is built.
                Thread.Sleep(700);
                break;
            case CommandId.QueryWLVoltage:
                command.Data = _currentNow;
                break;
            case CommandId.SetBiasAuto:
                _status.BiasManual = false;
                break;
            case CommandId.SetBiasManual:
                _status.BiasManual = true;
                break;
            case CommandId.QueryBiasValue:
                // Commands with empty cases are still answered, carrying only the status flags
                // that SetStatus adds.
                break;
            case CommandId.QueryPerfUnitRev:
                command.Revision = Revision;
                break;
            case CommandId.QueryPerfUnitStatus:
                break;
            case CommandId.QueryShootingPSVoltCurrent:
                break;
            case CommandId.SetORToClose:
                _status.DiodeORRelayClosed = true;
                break;
            case CommandId.SetOrToOpen:
                _status.DiodeORRelayClosed = false;
                break;
            case CommandId.SetK1ToLogMode:
                _status.K1RelaySetToPerfMode = false;
                break;
            case CommandId.SetK1ToPerfMode:
                _status.K1RelaySetToPerfMode = true;
                break;
            case CommandId.QueryShootingPSVINow:
                break;
            case CommandId.StartShootingPSVICapture:
                break;
            case CommandId.StopShootingPSVICapture:
                break;
            case CommandId.Initialize:
                // Clears every relay, bias and supply flag at once, including WLPowerSupplyOn.
                _status = new DemoPerfStatus();
                break;
            case CommandId.SetK2ToLogMode:
                _status.K2RelaySetToPerfMode = false;
                break;
            case CommandId.SetK2ToPerfMode:
                _status.K2RelaySetToPerfMode = true;
                break;
            case CommandId.SpsControl1On:
                _status.SpsControl1On = true;
                break;
            case CommandId.SpsControl1Off:
                _status.SpsControl1On = false;
                break;
            case CommandId.SpsControl2On:
                _status.SpsControl2On = true;
                break;
            case CommandId.SpsControl2Off:
                _status.SpsControl2On = false;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Protocols B implementation
    /// </summary>
    /// <param name="command">Command</param>
    private void ProtocolB(CommandProtocolB command)
    {
        // The handlers set StateId to 0 when no tool answered, 1 for status and safety sub
        // queries, 2 for hibernate, 3 for arm and 4 for a successful fire.
        switch (command.Id)
        {
            case CommandId.ProtBShortMsgStatus30ma:
                this.ShortStatus30ma(command);
                break;
            case CommandId.ProtBWLOnHibernate:
                this.WLOnHibernate(command);
                break;
            case CommandId.ProtBArm:
                this.Arm(command);
                break;
            case CommandId.ProtBLongMsgStatus:
                break;
            case CommandId.ProtBFire12Sec:
                // The 12 and 30 second fire commands are handled the same way.
                this.Fire(command);
                break;
            case CommandId.ProtBFire30Sec:
                this.Fire(command);
                break;
            case CommandId.ProtBQueryRevision:
                command.Data = _toolString.ProtBQueryRevision();
                break;
            case CommandId.ProtBSafetySubRequestTemperature:
                this.SafetySubReqTemperature(command);
                break;
            case CommandId.ProtBSafetySubRequestVoltage:
                this.SafetySubReqVoltage(command);
                break;
            case CommandId.ProtBMotorizedReleaseToolOpen:
                _releaseTextlessSubIsOpen = true;
                break;
            case CommandId.ProtBMotorizedReleaseToolClose:
                _releaseTextlessSubIsOpen = false;
                break;
            case CommandId.ProtBMotorizedReleaseToolStatus:
                this.ReleaseTextlessSubStatus(command);
                break;
            case CommandId.TIME:
                // The queried tool answers with its unit id, which the arm of a release tool
                // reports as the armed switch.
                command.ToolUnitId = _toolString.ProtBShortMsgStatus30ma();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// With the release tool open both flags read false, with it closed both read true; EnableFire
    /// is set in either case.
    /// </summary>
    private void ReleaseTextlessSubStatus(CommandProtocolB command)
    {
        // A closed tool sets both DetoShorted and DetoArmed, an open one clears both; the
        // EnableFire bit tells the host that the tool answered over its UART.
        command.DetoShorted = !_releaseTextlessSubIsOpen;
        command.DetoArmed = !_releaseTextlessSubIsOpen;
        command.EnableFire = true;
    }

    /// <summary>
    /// Copies every status flag into the reply, overwriting what the handler wrote except for the
    /// two tool flags combined with OR.
    /// </summary>
    private void SetStatus(Command command)
    {
        command.HostToPerfUnitCrcError = _status.HostToPerfUnitCrcError;
        command.InvalidCommandHostToPerfUnit = _status.InvalidCommandHostToPerfUnit;
        command.OvercurrentDetected = _status.OvercurrentDetected;
        // The tool flags set by the handler for this reply are kept.
        command.ToolTimeoutNoResponse |= _status.ToolTimeoutNoResponse;
        command.ToolToPerfUnitCrcError |= _status.ToolToPerfUnitCrcError;
        command.DiodeORRelayClosed = _status.DiodeORRelayClosed;
        command.K1RelaySetToPerfMode = _status.K1RelaySetToPerfMode;
        command.WLPowerSupplyOn = _status.WLPowerSupplyOn;
        command.BiasManual = _status.BiasManual;
        command.K2RelaySetToPerfMode = _status.K2RelaySetToPerfMode;
        command.ShootingPSVoltNegDetected = _status.ShootingPSVoltNegDetected;
        command.ShootingPSVoltPosDetected = _status.ShootingPSVoltPosDetected;
        command.ShootingPSOvervoltageDetected = _status.ShootingPSOvervoltageDetected;
        command.SpsControl2On = _status.SpsControl2On;
        command.SpsControl1On = _status.SpsControl1On;

        // Overcurrent is reported in one reply only: TurnOn with a short sets it, this reply
        // carries true, and the next reply carries false unless a new short check sets it again.
        _status.OvercurrentDetected = false;
    }

    /// <summary>
    /// A ToolUnitId above zero means a tool answered; zero is treated as a timeout.
    /// </summary>
    private void Fire(CommandProtocolB command)
    {
        command.EnableFire = true;
        command.ToolUnitId = _toolString.ProtBShortMsgStatus30ma();
        if (command.ToolUnitId > 0)
        {
            // On a short the supply is dropped and DetoArmed is not set, so the reply shows
            // overcurrent instead of an armed tool.
            if (_toolString.IsShortDetected)
            {
                _status.OvercurrentDetected = true;
                _status.WLPowerSupplyOn = false;
                _currentNow = 0;
            }
            else
            {
                command.DetoArmed = true;
                command.UplinkTX30ma = true;
                command.RunMode = true;
                command.StateId = 4;
            }
        }
        else
        {
            command.UplinkTX30ma = false;
            command.RunMode = false;
            command.ToolTimeoutNoResponse = true;
            command.StateId = 0;
        }
    }

    /// <summary>
    /// Unlike Fire, arming reports success without checking for an answering tool or a short.
    /// </summary>
    private void Arm(CommandProtocolB command)
    {
        command.ToolUnitId = _toolString.ProtBShortMsgStatus30ma();
        command.UplinkTX30ma = true;
        command.RunMode = true;
        command.DetoArmed = true;
        command.StateId = 3;
    }

    private void ShortStatus30ma(CommandProtocolB command)
    {
        command.ToolUnitId = _toolString.ProtBShortMsgStatus30ma();
        if (command.ToolUnitId > 0)
        {
            // Only strings containing a motorized release tool or safety sub check the supply
            // level: _currentNow 20 sets the CRC error flag, while 25 does not.
            if (_toolString.IsTypeFound(typeof(MotorizedReleaseToolNode)) || _toolString.IsTypeFound(typeof(SafetySubNode)))
            {
                if (_currentNow < 25)
                {
                    command.ToolToPerfUnitCrcError = true;
                }
            }

            // The CRC error flag does not change the state, which stays 1 whenever a tool
            // answered.
            command.UplinkTX30ma = true;
            command.RunMode = true;
            command.StateId = 1;
        }
        else
        {
            command.UplinkTX30ma = false;
            command.RunMode = false;
            command.ToolTimeoutNoResponse = true;
            command.StateId = 0;
        }
    }

    private void TurnOff()
    {
        _currentNow = 0;
        _status.WLPowerSupplyOn = false;
        // Moves the tool string back to its top tool after the supply is cut.
        _toolString.SeekTopTool();
    }

    private void TurnOn(short value)
    {
        // A short keeps the supply off and drops _currentNow, so later current queries read zero.
        if (_toolString.IsShortDetected)
        {
            _status.OvercurrentDetected = true;
            _status.WLPowerSupplyOn = false;
            _currentNow = 0;
        }
        else
        {
            _currentNow = value;
            _status.WLPowerSupplyOn = true;
            // Runs only once the supply is on without a short.
            _toolString.BuildListCurrentNow();
        }
    }

    /// <summary>
    /// Handles the wire line on hibernate command.
    /// </summary>
    /// <param name="command">The command.</param>
    private void WLOnHibernate(CommandProtocolB command)
    {
        // The unit id is read before the tool string handles hibernate, so it reflects the state
        // before that call.
        command.ToolUnitId = _toolString.ProtBShortMsgStatus30ma();
        _toolString.ProtBWLOnHibernate();
        if (_toolString.IsShortDetected)
        {
            _status.OvercurrentDetected = true;
            _status.WLPowerSupplyOn = false;
            _currentNow = 0;
        }

        // These bits and StateId 2 are set even when a short was found.
        command.UplinkTX30ma = true;
        command.RunMode = false;
        command.WLSwitchOn = true;
        command.StateId = 2;
    }

    private void SafetySubReqVoltage(CommandProtocolB command)
    {
        // Scales the stored value and truncates toward zero; e.g. _currentNow 100 gives 100 /
        // 0.123291015625 ≈ 811.1, sent as 811.
        command.Data = (short)(_currentNow / 0.123291015625);
        command.ToolUnitId = _toolString.ProtBShortMsgStatus30ma();
        command.StateId = 1;
    }

    private void SafetySubReqTemperature(CommandProtocolB command)
    {
        Random randomNumber = new Random();
        // A fresh random reading of 2130 to 2144 on each request.
        command.Data = (short)randomNumber.Next(2130, 2145);
        command.ToolUnitId = _toolString.ProtBShortMsgStatus30ma();
        command.StateId = 1;
    }

    /// <summary>
    /// Sets the error.
    /// </summary>
    /// <param name="errorType">Type of the error.</param>
    /// <param name="index">The index.</param>
    public void SetError(ErrorType errorType, int index)
    {
        // Passes the error type and index unchanged to the simulated tool string.
        _toolString.SetError(errorType, index);
    }

    /// <summary>
    /// Resets the error.
    /// </summary>
    public void ResetError()
    {
        // Delegates to the tool string with no change to the board's own status flags.
        _toolString.ResetError();
    }
    }
}
