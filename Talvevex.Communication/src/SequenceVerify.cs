using System;
using System.Linq;
using Talvevex.Communication;

namespace Talvevex.Communication
{
    /// <summary>
    /// Checks that the tool at the target position answers with the expected unit id. It then reads
    /// the WL voltage, the peak current and the present current, and works out how much the current
    /// changed from the last tool.
    /// </summary>
    public class SequenceVerify : Sequence
    {
        public const String Name = "Sequence Verify";

        #region Sequence command related variables

        //------------------------------------------------------------------------------------------
        //  Commands included in this check pair packet
        //------------------------------------------------------------------------------------------
        private static CommandId[] sequenceCommandId = new CommandId[]
        {
            CommandId.ProtBShortMsgStatus30ma,          // 0
            CommandId.QueryWLVoltage,                   // 1
            CommandId.QueryWLCurrentMax,                // 2
            CommandId.QueryWLCurrentNow,                // 3
        };

        #endregion Sequence command related variables

        #region SequenceDone event for start shooting packet

        //------------------------------------------------------------------------------------------
        //  Event to be raised when shooting sequence completes.
        //------------------------------------------------------------------------------------------
        private event EventHandler<SwitchAndPSEventArgs> SequenceDone;

        #endregion SequenceDone event for start shooting packet

        #region Sequence parameters and variables

        /// <summary>
        /// Step 0 sends this value, reads the state back from the reply and stores it, so later
        /// protocol B commands carry the unit's own state.
        /// </summary>
        private Byte stateId_ = 0;              // State value to be used for PerfUnit2 communications
        private Byte unitId_ = 0;               // Unit Id of the tool being checked
        private Int16 voltage_ = 0;             // Voltage reading
        private Int16 currentMax_ = 0;          // Current reading max
        /// <summary>
        /// Goes in as the current from the previous tool. After step 3 it holds this tool's reading
        /// and is returned so the next verify can use it.
        /// </summary>
        private Int16 lastCurrent_ = 0;         // Current set for the last tool tested

        // Parameters and flags used for iterating through the diferent commands in the sequence
        private Boolean isDeltaChecked_ = true;  // Flag for if D current will be evaluated for pass/fail status

        #endregion Sequence parameters and variables

        #region Constructor

        public SequenceVerify(ToolNode targetTool, PerfUnitComPort serialPort,
            Boolean isDeltaChecked,
            Int16 lastCurrent,
            EventHandler<SwitchAndPSEventArgs> sequenceDone)
            : base(targetTool, serialPort, sequenceCommandId)
        {
            isDeltaChecked_ = isDeltaChecked;
            lastCurrent_ = lastCurrent;

            // The delta limit comes from the tool only when there is one. Case 0 reads TargetTool
            // without checking it, so this sequence expects a tool.
            if (TargetTool != null)
                DeltaCurrentLimit = TargetTool.DeltaCurrentLimit;
            
            // The handler is attached before StartSequence so that the first reply is received.
            this.PacketReceived += new EventHandler<PacketReceivedEventArgs>(SequenceVerify_PacketReceived);

            this.SequenceDone += sequenceDone;

            // The sequence starts in the constructor, so every field has to be set before this
            // call.
            StartSequence();
        }


        #endregion Constructor

        #region Sub-function definitions

        //------------------------------------------------------------------------------------------
        //  Override this function to build and return the commands for this sequence.
        //------------------------------------------------------------------------------------------
        internal override Command CreateCommand(Int32 sequenceIndex)
        {
            // Get the required commandId for the sequence index
            CommandId commandId = sequenceCommandId[sequenceIndex];           
            
            // Variable to use to set the command
            Command cmd = null;

            // Based on the commandId determine which packet type to create
            if (Command.CheckIfProtocolB(commandId))
            {
                // Here we create a short message command with the command being wrapped around
                //  a PerfUnit2 command.  For the sequence, protocol B commands will be used with
                //  PerfUnit2 protocol

                // Create a command for the packet type
                cmd = new CommandProtocolB(commandId);

                ((CommandProtocolB)cmd).StateId = stateId_;               
            }
            else
            {
                // Create a command for the packet type
                cmd = new CommandProtocolA(commandId);
            }
       
            // Protocol B commands take on the latest stateId_. This value is read when the command
            // is built, so it has to be updated before the next command is made.
            return cmd;
        }

        #endregion Sub-function definitions


        #region Event handlers

        //------------------------------------------------------------------------------------------
        //  This sub-routine is called when a packet is received for a command from the
        //      command sequence.
        //  Here we check for the response from each of the commans in the sequence, and
        //      we update the state if everything is OK.
        //  When we reach the end of the sequence, we call the sequence event handler.
        //------------------------------------------------------------------------------------------
        private void SequenceVerify_PacketReceived(object sender, PacketReceivedEventArgs e)
        {
            // Outside step 3 this stays 0, so an early finish reports a delta of 0.
            Int16 deltaCurrent = 0;
            String operatorLog = "";

            if (e.Packet != null)
            {
                CommandProtocolA packetA = null;
                CommandProtocolB packetB = null;

                // We want to check if the packet received is a protocol B packet or a protocol A packet, because we will
                //  need to parse different data out of it.  We use a different condition because we want to get the data out of the
                //  base command.  Here we are checking if it is a PerfUnit2 command or an A2P command.                
                if (e.Packet.IsProtocolB) packetB = (CommandProtocolB)e.Packet;
                else packetA = (CommandProtocolA)e.Packet;

                // The packet type follows the command list. Step 0 is protocol B and steps 1 to 3
                // are protocol A, so only the matching variable is set.
                switch (e.SequenceIndex)
                {
                    case 0:
                        // Parse out the gun state returned in the command protocol
                        stateId_ = packetB.StateId;

                        // Parse out the unit Id returned in the applications protocol
                        unitId_ = packetB.ToolUnitId;

                        string unitIdString = TextFormatter.UnitIdToString(unitId_);

                        // Check that the unit id received matches the unit id of the tool at that position
                        if (unitIdString == TargetTool.Id)
                        {
                            operatorLog = "Switch: " + TargetTool.ToString() + " - Found";
                        }
                        else
                        {
                            // A wrong unit id stops the sequence, so none of the supply readings
                            // that follow are taken.
                            SetError("SequenceVerify_PacketReceived",
                                "Sequence Verify received an invalid Unit Id. Expected = " + TargetTool.Id + 
                                ", Received = " + unitIdString);
                        }                                              
                      
                        break;

                    case 1:
                        // Parse out the received voltage reading
                        voltage_ = packetA.Data;

                        // Build the log text
                        LogText = LogText + " V: " + voltage_;
                        break;

                    case 2: // Query WL current max
                        currentMax_ = packetA.Data;

                        // Build the log text
                        LogText = LogText + " mA: " + currentMax_;
                        break;

                    case 3: // Query current now
                        // Calculate D current from the last current reading
                        deltaCurrent = Math.Abs((Int16)(packetA.Data - lastCurrent_));

                        // Update last current to current reading
                        lastCurrent_ = packetA.Data;

                        // Build the log text
                        LogText = LogText + " mA: " + packetA.Data;

                        // Formatted into something like "Delta Current at P(id) is 30 mA".
                        // TextFormatter fills in the position, unit id and delta.
                        operatorLog = "Delta Current at {0}({1}) is {2} mA";
                        operatorLog = TextFormatter.Format(operatorLog, TargetTool.Position,
                            TextFormatter.UnitIdToString(unitId_),
                            deltaCurrent) + ". D limit is " + DeltaCurrentLimit + " mA";

                        // Check if the D current is checked
                        if (!isDeltaChecked_)
                            operatorLog += " (not checked)";
                        break;
                }

                // Log the packets 
                Logger.WritePortCommands(LogText);

                // Log the operator messages
                if (!String.IsNullOrEmpty(operatorLog))
                    Logger.WriteOperator("Gun Check", operatorLog);

                // Do the D current check now
                if (e.SequenceIndex == 3 && isDeltaChecked_)
                    CheckDeltaCurrent(deltaCurrent);
            }

            // Check if there are more commands to send (if not done, we will send next command).  Be sure that the last
            //      command did not fail as well.
            bool done = (e.IsLast || (!base.SequencePassed));
            // An error at any step ends the sequence at once and reports what has been gathered so
            // far.
            if (!done)
            {
                SendNextCmd();
            }
            else
            {
                // Trigger that we are done, with status
                SequenceDone(this, new SwitchAndPSEventArgs(base.SequencePassed, base.ErrorMessage,
                    unitId_, lastCurrent_, currentMax_, voltage_, deltaCurrent));
            }
        }

        #endregion Event Handlers
    }
}
