using System;
using System.IO.Ports;
using System.Threading;
using System.Diagnostics;

namespace Talvevex.Communication
{
    /// <summary>
    /// Base of the command sequences. The commands are sent one after another through the port.
    /// Each reply is built as a Protocol A or B packet and checked, and PacketReceived is raised
    /// exactly once per command, with a null packet when no valid reply came. The handler decides
    /// whether to go on with SendNextCmd.
    /// </summary>
    public abstract class Sequence
    {
        /// <summary>
        /// The delta current limit, in mA, used while no tool sets one.
        /// </summary>
        private const int DefaultDeltaCurrentLimit = 150;

        private PerfUnitComPort m_Port;
        private CommandId[] m_CommandIds;
        private int m_SequenceIndex;

        /// <summary>
        /// Nothing is sent here; the subclass sets its fields and handlers, then calls
        /// StartSequence.
        /// </summary>
        protected Sequence(ToolNode targetTool, PerfUnitComPort port, CommandId[] commandIds)
        {
            TargetTool = targetTool;
            m_Port = port;
            m_CommandIds = commandIds;
            DeltaCurrentLimit = DefaultDeltaCurrentLimit;
            SequencePassed = true;
            ErrorMessage = "";
            LogText = "";
        }

        /// <summary>
        /// Raised once for every command sent.
        /// </summary>
        public event EventHandler<PacketReceivedEventArgs> PacketReceived;

        public ToolNode TargetTool { get; private set; }

        public bool SequencePassed { get; private set; }

        /// <summary>
        /// Holds the description of each failed command followed by the reason.
        /// </summary>
        public string ErrorMessage { get; private set; }

        /// <summary>
        /// The port-command log line of the last exchange, which the handler may extend.
        /// </summary>
        protected string LogText { get; set; }

        protected int DeltaCurrentLimit { get; set; }

        /// <summary>
        /// Builds the command at the given position of the sequence.
        /// </summary>
        internal abstract Command CreateCommand(int currentSequenceIndex);

        protected void StartSequence()
        {
            m_SequenceIndex = 0;
            SendCmd();
        }

        protected void SendNextCmd()
        {
            m_SequenceIndex++;
            SendCmd();
        }

        protected void SetError(string source, string message)
        {
            SequencePassed = false;
            ErrorMessage = (ErrorMessage + " " + message).Trim();
            Logger.WritePortCommands(source + ": " + message);
        }

        /// <summary>
        /// Clears the error, so the sequence can still pass.
        /// </summary>
        protected void ResetError()
        {
            SequencePassed = true;
            ErrorMessage = "";
        }

        protected void CheckDeltaCurrent(short deltaCurrent)
        {
            if (deltaCurrent > DeltaCurrentLimit)
                SetError("CheckDeltaCurrent", "The Delta Current is " + deltaCurrent + " mA, above the limit of " + DeltaCurrentLimit + " mA.");
        }

        private void SendCmd()
        {
            int index = m_SequenceIndex;
            Command command = CreateCommand(index);
            string description = Command.GetDescription(command.Id);
            byte[] sent = command.GetRawPacketCopy();
            byte[] received = m_Port.SendReceive(sent);
            Command reply = null;

            LogText = description + " Tx: " + BitConverter.ToString(sent) + " Rx: " + (received == null ? "-" : BitConverter.ToString(received));

            if (received == null)
                SetError(description, description + " - No response from the Perf Unit (Timeout).");
            else
            {
                try
                {
                    // The reply is read in the protocol of the command sent; a bad CRC throws here.
                    if (command.IsProtocolB)
                        reply = new CommandProtocolB(received);
                    else
                        reply = new CommandProtocolA(received);

                    string errors = reply.CheckPacket();
                    if (errors.Length > 0)
                        SetError(description, description + " - " + errors);
                }
                catch (ArgumentException ex)
                {
                    SetError(description, description + " - " + ex.Message);
                }
            }

            if (PacketReceived != null)
                PacketReceived(this, new PacketReceivedEventArgs(reply, index, index == m_CommandIds.Length - 1));
        }
    }

    public class PacketReceivedEventArgs : EventArgs
    {
        public PacketReceivedEventArgs(Command packet, int sequenceIndex, bool isLast)
        {
            Packet = packet;
            SequenceIndex = sequenceIndex;
            IsLast = isLast;
        }

        /// <summary>
        /// The checked reply, or null when none came.
        /// </summary>
        public Command Packet { get; private set; }

        public int SequenceIndex { get; private set; }

        public bool IsLast { get; private set; }
    }

    /// <summary>
    /// Runs one command, given by id, and blocks the calling thread until its response has been
    /// handled. The result is handed back through the out argument.
    /// </summary>
    public class SequenceGeneric : Sequence
    {
        /// <summary>
        /// Runs a command that addresses no tool.
        /// </summary>
        public SequenceGeneric(PerfUnitComPort port, CommandId command, out SequenceGenericEventArgs args)
            : this(null, port, command, 0, out args)
        {
        }

        public SequenceGeneric(ToolNode tool, PerfUnitComPort port, CommandId command, byte switchStateId, out SequenceGenericEventArgs args)
            : base(tool, port, new CommandId[] { command })
        {
            // Both fields must be set before StartSequence, because CreateCommand reads them when
            // it builds the first command.
            m_commandId = command;
            m_bSwitchStateId = switchStateId;
            // Subscribe before StartSequence so that the first response cannot arrive with no
            // handler attached.
            PacketReceived += new EventHandler<PacketReceivedEventArgs>(SequenceGenericResp_PacketReceived);

            // The handler sets this flag from the port side. The loop below polls it every
            // millisecond. It only ends once a response is the last one or the sequence has
            // failed.
            m_sequenceGenericDone = false;

            StartSequence();

            // SyncAsync
            while (!m_sequenceGenericDone)
                Thread.Sleep(1);

            // This is assigned only after the done flag is set, and that happens in the same step
            // that creates the args, so it is never read unset here.
            args = m_sequenceGenericArgs;
        }


        public string Name
        {
            get { return Command.GetDescription(m_commandId); }
        }

        private byte m_bSwitchStateId;
        private bool m_sequenceGenericDone;
        private SequenceGenericEventArgs m_sequenceGenericArgs;
        private CommandId m_commandId = CommandId.None;
    
        /// <summary>
        /// The single command id is sent as protocol B, carrying the stored state id, when
        /// Command.CheckIfProtocolB accepts it. Otherwise it is sent as protocol A with no extra
        /// data.
        /// </summary>
        internal override Command CreateCommand(int currentSequenceIndex)
        {
            Command updatedCmd = null;

            if (Command.CheckIfProtocolB(m_commandId))
            {
                updatedCmd = new CommandProtocolB(m_commandId);
                ((CommandProtocolB)updatedCmd).StateId = m_bSwitchStateId;
            }
            else
                updatedCmd = new CommandProtocolA(m_commandId);

            return updatedCmd;
        }

        void SequenceGenericResp_PacketReceived(object sender, PacketReceivedEventArgs e)
        {
            Logger.WritePortCommands(LogText);

            // A failure ends the sequence at once, the same as a last response, so no further
            // commands are sent after an error.
            if (e.IsLast || !SequencePassed)
            {
                m_sequenceGenericArgs = new SequenceGenericEventArgs(SequencePassed, ErrorMessage, e.Packet);
                m_sequenceGenericDone = true;
            }
            else
                SendNextCmd();
        }
    }

    public class SequenceGunArm : Sequence
    {
        #region Members
        public const string Name = "Sequence Gun Arm";
        #endregion

        #region PrivateMembers
        /// <summary>
        /// Indexes 0-2 and 5-7 read the line voltage and currents before and after arming. The
        /// response handler's switch depends on this exact order.
        /// </summary>
        private static CommandId[] arr_commandId = new CommandId[]
		{
			CommandId.QueryWLVoltage,
			CommandId.QueryWLCurrentNow,
			CommandId.QueryWLCurrentMax,
			CommandId.ProtBShortMsgStatus30ma,
			CommandId.ProtBArm,
			CommandId.QueryWLVoltage,
			CommandId.QueryWLCurrentNow,
			CommandId.QueryWLCurrentMax
		};
        #endregion

        byte m_bSwitchStateId;
        byte m_bCurrentSwitchUnitId;
        short m_iCurrentPSVoltage;
        short m_iCurrentPSCurrentNow;
        short m_iCurrentPSCurrentMax;

        /// <summary>
        /// Called when the Sequence is complete (either successful or failed)
        /// </summary>
        event EventHandler<GunArmEndEventArgs> SequenceDone;

        /// <summary>
        /// The caller's handler is attached before StartSequence so that it is in place for a
        /// sequence that ends on its first response.
        /// </summary>
        public SequenceGunArm(ToolNode targetTool, PerfUnitComPort serialPort, EventHandler<GunArmEndEventArgs> sequenceDone)
            : base(targetTool, serialPort, arr_commandId)
        {
            //Let's subscribe to the event which gets called when we receive a response from the switch
            PacketReceived += new EventHandler<PacketReceivedEventArgs>(SequenceGunArmResp_PacketReceived);

            //Ok then, lets let our caller subscribe to the SequenceDone event that we fire when the cable is done arming
            SequenceDone += sequenceDone;

            //Now we can call the base class's StartSequence method to kick off the packet sequence in the base class
            StartSequence();
        }

        internal override Command CreateCommand(int currentSequenceIndex)
        {
            Command updatedCmd = null;

            CommandId commandId = arr_commandId[currentSequenceIndex];

            // Protocol B commands carry m_bSwitchStateId. It stays zero until the status response
            // at index 3 fills it in, so the ARM at index 4 sends the state id the switch just
            // reported.
            if (Command.CheckIfProtocolB(commandId))
            {
                updatedCmd = new CommandProtocolB(commandId);

                ((CommandProtocolB)updatedCmd).StateId = m_bSwitchStateId;
            }
            else
                updatedCmd = new CommandProtocolA(commandId);

            return updatedCmd;
        }

        void SequenceGunArmResp_PacketReceived(object sender, PacketReceivedEventArgs e)
        {
            string operatorMessage = "";

            if (e.Packet != null)
            {

                //We can process the current Packet

                //Setup
                CommandProtocolA PacketProtA = null;
                CommandProtocolB PacketProtB = null;
                // Only one of the two casts is non-null. Each case below reads only the packet
                // type its command id in arr_commandId produces.
                if (e.Packet.IsProtocolB)
                    PacketProtB = (CommandProtocolB)e.Packet;
                else
                    PacketProtA = (CommandProtocolA)e.Packet;

                switch (e.SequenceIndex)
                {
                    case 0:					//Voltage
                    case 5:
                        m_iCurrentPSVoltage = PacketProtA.Data;
                        LogText += " V: " + m_iCurrentPSVoltage;
                        break;
                    case 1:					//Current NOW
                    case 6:
                        m_iCurrentPSCurrentNow = PacketProtA.Data;
                        LogText += " mA: " + m_iCurrentPSCurrentNow;
                        break;
                    case 2:
                    case 7:					//Current MAX
                        m_iCurrentPSCurrentMax = PacketProtA.Data;
                        LogText += " mA: " + m_iCurrentPSCurrentMax;
                        break;

                    // The status reply identifies the switch. Its unit id must match the target
                    // tool, otherwise the sequence is marked failed and the ARM command is not
                    // sent.
                    case 3:
                        //Set the "m_bSwitchStateId"
                        m_bSwitchStateId = PacketProtB.StateId;
                        m_bCurrentSwitchUnitId = PacketProtB.ToolUnitId;

                        string respId = TextFormatter.UnitIdToString(m_bCurrentSwitchUnitId);

                        if (respId == TargetTool.Id)
                            operatorMessage = "Switch: " + TargetTool.ToString() + " - Found";
                        else
                            SetError("SequenceGunArm_PacketReceived", "ARM received an invalid Unit Id. Expected = " + TargetTool.Id + ", Received = " + respId);
                        break;
                    // The ARM reply must come from the same unit that answered the status query at
                    // index 3.
                    case 4:
                        m_bSwitchStateId = PacketProtB.StateId;

                        if (m_bCurrentSwitchUnitId == PacketProtB.ToolUnitId)
                            operatorMessage = "Switch: " + TargetTool.ToString() + " - Armed";
                        else
                            SetError("SequenceGunArm_PacketReceived", "ARM received an invalid Unit Id. Expected = " + m_bCurrentSwitchUnitId + ", Received = " + PacketProtB.ToolUnitId);
                        break;
                }

                Logger.WritePortCommands(LogText);
                if (!string.IsNullOrEmpty(operatorMessage))
                    Logger.WriteOperator("Gun ARM", operatorMessage);
            }

            // A null packet still reaches this point, so the sequence either advances or reports
            // SequenceDone. Any failure or the last index raises SequenceDone exactly once.
            if (!e.IsLast && SequencePassed)
                SendNextCmd();
            else
            {
                SequenceDone(this, new GunArmEndEventArgs(SequencePassed, ErrorMessage, m_bCurrentSwitchUnitId, m_bSwitchStateId, m_iCurrentPSCurrentNow, m_iCurrentPSCurrentMax, m_iCurrentPSVoltage));
            }

        }

    }

    /// <summary>
    /// The result of an arm sequence. It adds the switch state id to the switch and power-supply
    /// readings. The last base argument is always 0.
    /// </summary>
    public class GunArmEndEventArgs : SwitchAndPSEventArgs
    {
        private byte m_bStateId;
        public GunArmEndEventArgs(bool sequencePassed, string errorMessage, byte unitId, byte stateId, short currentNow, short currentMax, short voltage)
            : base(sequencePassed, errorMessage, unitId, currentNow, currentMax, voltage, 0)
        {
            m_bStateId = stateId;
        }
        public byte StateId
        {
            get { return m_bStateId; }
        }
    }

    public class SequenceSetVoltage : Sequence
    {
        #region Members
        public const string Name = "Set WL Voltage";
        #endregion

        #region PrivateMembers
        /// <summary>
        /// The same set-voltage command is sent three times. Each command carries the requested
        /// voltage in its Data field.
        /// </summary>
        private static CommandId[] arr_commandId = new CommandId[]
		{
			CommandId.SetWLVoltage,
			CommandId.SetWLVoltage,
			CommandId.SetWLVoltage
		};
        #endregion

        short m_iVoltage;


        /// <summary>
        /// Called when the Sequence is complete.
        /// </summary>
        event EventHandler<PSEventArgs> SequenceDone;

        /// <summary>
        /// There is no target tool because the command addresses the line supply, not a switch.
        /// </summary>
        public SequenceSetVoltage(PerfUnitComPort serialPort, short voltage, EventHandler<PSEventArgs> sequenceDone)
            : base(null, serialPort, arr_commandId)
        {
            //Let's subscribe to the event
            PacketReceived += new EventHandler<PacketReceivedEventArgs>(SequenceSetVoltageResp_PacketReceived);

            //Client passed in the voltage
            m_iVoltage = voltage;

            //Ok then, lets let our caller subscribe to the SequenceDone event that we fire when the sequence is done
            SequenceDone += sequenceDone;

            //Now we can call the base class's StartSequence method to kick off the packet sequence in the base class
            StartSequence();
        }

        internal override Command CreateCommand(int currentSequenceIndex)
        {
            CommandId commandId = arr_commandId[currentSequenceIndex];
            CommandProtocolA updatedCmd = new CommandProtocolA(commandId);
            updatedCmd.Data = m_iVoltage;

            return updatedCmd;
        }

        void SequenceSetVoltageResp_PacketReceived(object sender, PacketReceivedEventArgs e)
        {
            if (e.Packet != null)
            {
                CommandProtocolA PacketA = (CommandProtocolA)e.Packet;
                LogText += " V:" + PacketA.Data.ToString();
                Logger.WritePortCommands(LogText);
            }

            if (!e.IsLast && SequencePassed)
                SendNextCmd();
            else
            {
                // The reported voltage is the requested value, not the value echoed in the
                // response. The current and delta fields are always 0.
                SequenceDone(this, new PSEventArgs(SequencePassed, ErrorMessage, 0, 0, m_iVoltage, 0));
            }

        }
    }

    public class SequenceQuery : Sequence
    {
        #region Members
        public const string Name = "Sequence Query";
        #endregion
        
        #region PrivateMembers
        
        /// <summary>
        /// The status query at index 0 must come first, because it supplies the state id that the
        /// protocol B revision query at index 4 sends.
        /// </summary>
        private static CommandId[] arr_commandId = new CommandId[]
		{
			CommandId.ProtBShortMsgStatus30ma,
			CommandId.QueryWLVoltage,
			CommandId.QueryWLCurrentMax,
			CommandId.QueryWLCurrentNow,
			CommandId.ProtBQueryRevision
		};
        #endregion

        public SequenceQuery(ToolNode targetTool, PerfUnitComPort serialPort, bool isDeltaChecked, short lastCurrent, EventHandler<QueryEventArgs> sequenceDone)
            : base(targetTool, serialPort, arr_commandId)
        {
            // With no target tool, DeltaCurrentLimit keeps whatever value the base class holds.
            if (targetTool != null)
                DeltaCurrentLimit = targetTool.DeltaCurrentLimit;

            m_isDeltaChecked = isDeltaChecked;
            m_lastCurrent = lastCurrent;

            //Let's subscribe to the event
            PacketReceived += new EventHandler<PacketReceivedEventArgs>(SequenceQueryResp_PacketReceived);

            //Ok then, lets let our caller subscribe to the SequenceDone event that we fire when the sequence is done
            SequenceDone += sequenceDone;

            //Now we can call the base class's StartSequence method to kick off the packet sequence in the base class
            StartSequence();

        }

        /// <summary>
        /// Called when the Sequence is complete.
        /// </summary>
        event EventHandler<QueryEventArgs> SequenceDone;

        byte m_switchStateId;
        byte m_switchUnitId;
        string m_revision = "";
        short m_queryVoltage;
        short m_queryCurrentMax;
        short m_lastCurrent;
        short m_deltaCurrent;
        bool m_isDeltaChecked = true;

        internal override Command CreateCommand(int currentSequenceIndex)
        {
            Command updatedCmd = null;

            
            CommandId commandId = arr_commandId[currentSequenceIndex];

            if (Command.CheckIfProtocolB(commandId))
            {
                updatedCmd = new CommandProtocolB(commandId);

                ((CommandProtocolB)updatedCmd).StateId = m_switchStateId;
            }
            else
                updatedCmd = new CommandProtocolA(commandId);

            return updatedCmd;
        }

        void SequenceQueryResp_PacketReceived(object sender, PacketReceivedEventArgs e)
        {
            // This is reset on every response, so it is non-zero only while index 3 is being
            // handled; m_deltaCurrent keeps it for SequenceDone.
            short deltaCurrent = 0;
            
            if (e.Packet != null)
            {
                //We can process the current Packet

                //Setup
                string operatorMessage = "";
                CommandProtocolA PacketProtA = null;
                CommandProtocolB PacketProtB = null;
                if (e.Packet.IsProtocolB)
                    PacketProtB = (CommandProtocolB)e.Packet;
                else
                    PacketProtA = (CommandProtocolA)e.Packet;

                switch (e.SequenceIndex)
                {
                    case 0:
                        m_switchStateId = PacketProtB.StateId;
                        m_switchUnitId = PacketProtB.ToolUnitId;
                        // A tool that timed out still records its state and unit ids. Only the
                        // operator message is suppressed.
                        if (!PacketProtB.ToolTimeoutNoResponse)
                            operatorMessage = "Switch: " + TextFormatter.UnitIdToString(m_switchUnitId) + " - Found";
                        break;
                    case 1:
                        m_queryVoltage = PacketProtA.Data;
                        LogText += " V: " + m_queryVoltage;
                        break;
                    case 2:
                        m_queryCurrentMax = PacketProtA.Data;
                        LogText += " mA: " + m_queryCurrentMax;
                        break;
                    case 3:
                        LogText += " mA: " + PacketProtA.Data;
                        // This is the absolute change from the previous reading. For example, a
                        // current of 120 mA against a lastCurrent of 100 mA gives a delta of 20.
                        // The difference is cut to a short before the absolute value is taken.
                        deltaCurrent = (short)Math.Abs((short)(PacketProtA.Data - m_lastCurrent));
                        // The stored current becomes the new baseline and is reported as
                        // currentNow. The caller can pass it back as lastCurrent on the next
                        // query.
                        m_lastCurrent = PacketProtA.Data;
                        m_deltaCurrent = deltaCurrent;
                        operatorMessage = "Delta Current at switch " + TextFormatter.UnitIdToString(m_switchUnitId) 
                            + " is " + deltaCurrent + " mA" + ". D limit is " + DeltaCurrentLimit + " mA";

                        if (!m_isDeltaChecked)
                            operatorMessage += " (not checked)";
                        break;
                    case 4:
                        m_revision = PacketProtB.Revision;
                        break;
                }

                Logger.WritePortCommands(LogText);
                if (!string.IsNullOrEmpty(operatorMessage))
                    Logger.WriteOperator(Name, operatorMessage);

                // This check runs after logging, so the reading is written to the log even when
                // the check fails the sequence.
                if (e.SequenceIndex == 3 && m_isDeltaChecked)
                    CheckDeltaCurrent(deltaCurrent);
            }
            
            if (!e.IsLast && SequencePassed)
                SendNextCmd();
            else
            {
                SequenceDone(this, new QueryEventArgs(SequencePassed, ErrorMessage, m_switchUnitId, m_revision, m_lastCurrent, m_queryCurrentMax, m_queryVoltage, m_deltaCurrent));
            }
        }
    }

    public class QueryEventArgs : PSEventArgs
    {
        public QueryEventArgs(bool isSuccessful, string error, byte unitId, string revision, short currentNow, short currentMax, short voltage, short delta)
            : base(isSuccessful, error, currentNow, currentMax, voltage, delta)
        {
            UnitId = unitId;
            m_revision = revision;
        }

        string m_revision;

        byte m_unitId;
        public byte UnitId
        {
            get { return m_unitId; }
            private set { m_unitId = value; }
        }

        public string Revision
        {
            get { return m_revision; }
        }
    }

    
    public class SequenceSafetySubQuery : Sequence
    {
        #region Members
        public const string Name = "Sequence Tool Query";
        #endregion

        #region PrivateMembers
        /// <summary>
        /// this voltage constant was gotten from running a series of tests on a safety sub circuit board. We used a DVM to get get actual voltage values at various Voltage locations
        /// reported in C counts by the safety sub board. A line was plotted which resulted in this slope and y intercept.
        /// </summary>
        private const double c_slopeVoltage = 0.0039079999551177025;
        private const double c_interceptVoltage = 0.123291015625;

        /// <summary>
        /// The last measured voltage
        /// </summary>
        private double m_voltage;

        /// <summary>
        /// The temperature of the selected thermistor in degrees C
        /// </summary>
        private double m_selectedDegreC;
        #endregion
        
        #region PrivateMembers
        /// <summary>
        /// Both requests are protocol B. No state id is set on them in CreateCommand.
        /// </summary>
        private static CommandId[] arr_commandId = new CommandId[]
		{
			CommandId.ProtBSafetySubRequestTemperature,
			CommandId.ProtBSafetySubRequestVoltage
		};
        #endregion



        public SequenceSafetySubQuery(ToolNode targetTool, PerfUnitComPort serialPort, EventHandler<SafetySubEventArgs> sequenceDone)
            : base(targetTool, serialPort, arr_commandId)
        {
            //Let's subscribe to the event
            PacketReceived += new EventHandler<PacketReceivedEventArgs>(SequenceToolQueryResp_PacketReceived);
            SequenceDone += sequenceDone;

            //Now we can call the base class's StartSequence method to kick off 
            StartSequence();

        }

        /// <summary>
        /// Called when the Sequence is complete.
        /// </summary>
        event EventHandler<SafetySubEventArgs> SequenceDone;
        internal override Command CreateCommand(int currentSequenceIndex)
        {
            CommandId commandId = arr_commandId[currentSequenceIndex];
            Command updatedCmd = new CommandProtocolB(commandId);

            return updatedCmd;
        }

        void SequenceToolQueryResp_PacketReceived(object sender, PacketReceivedEventArgs e)
        {
            
            // This starts as the pass state and is what SequenceDone reports as its first field.
            // After a failed voltage read, it is true only when the error message is "timeout",
            // compared without regard to case.
            bool timeoutError = SequencePassed;
            if (e.Packet != null)
            {
                //We can process the current Packet

                //Setup
                string operatorMessage = "";

                CommandProtocolB PacketProtB = (CommandProtocolB)e.Packet;

                
                switch (e.SequenceIndex)
                {
                    
                    case 0:                     
                        m_selectedDegreC = CalculateDegreesC(PacketProtB.Data);
                        LogText += " degrees Celsius:" + TextFormatter.Format("{0:0.00}", m_selectedDegreC);

                        operatorMessage = TextFormatter.Format("Temperature at {0}({1}) is {2:0.00} degrees Celsius",
                            TargetTool.Position, TargetTool.Id, m_selectedDegreC);
                        break;
                    case 1:
                        // The voltage is converted and logged only while the sequence still
                        // passes. Otherwise m_voltage keeps its previous value, which is zero if
                        // it was never set.
                        if (SequencePassed)
                        {
                            m_voltage = CalculateVoltage(PacketProtB.Data);
                            

                            LogText += " V:" + TextFormatter.Format("{0:0.00}", m_voltage);

                            operatorMessage = TextFormatter.Format("Voltage at {0}({1}) is {2:0.00} V",
                                TargetTool.Position, TargetTool.Id, m_voltage);
                        }
                        else
                        {
                            timeoutError = string.Compare(ErrorMessage, "timeout", true, TextFormatter.TextFormat) == 0;
                        }
                        break;
                }

                Logger.WritePortCommands(LogText);

                if (!string.IsNullOrEmpty(operatorMessage))
                    Logger.WriteOperator(SequenceSafetySubQuery.Name, operatorMessage);

            }


            if (!e.IsLast && SequencePassed)
                SendNextCmd();
            else
            {
                SequenceDone(this, new SafetySubEventArgs(timeoutError, ErrorMessage, m_voltage, m_selectedDegreC));
            }
        }

        /// <summary>
        /// This scales the raw count by c_interceptVoltage alone, with no offset. For example, a
        /// count of 8 gives 8 × 0.123291015625 = 0.986328125 V.
        /// </summary>
        public static double CalculateVoltage(short adValue)
        {
            double voltage = adValue * c_interceptVoltage;
            return voltage;
        }

        /// <summary>
        /// This gives the thermistor resistance against a 1000 pull-up on a 4096-count scale, then
        /// scales its ratio to the pull-up. For example, a count of 2048 gives 2048×1000/2048 =
        /// 1000, a ratio of 1, and 0 °C.
        /// </summary>
        private static double CalculateDegreesC(short thermistorValue)
        {
            double pullupValue = 1000;
            // At a count of 4096 the denominator is zero, and the double division gives infinity
            // rather than throwing.
            double thermValue = (thermistorValue* pullupValue)/ (4096 - thermistorValue);            
            double thermDegreesC = ((thermValue / pullupValue) - 1) / c_slopeVoltage;

            
                  
            return thermDegreesC;
        }

    }
}
