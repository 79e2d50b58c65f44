using System;
using System.Linq;
using Talvevex.Communication;

namespace Talvevex.Communication
{
    /// <summary>
    /// Turns the WL supply off, sets its current, turns it back on at the requested voltage, then
    /// closes the relays and reads back the voltage and current. The values read back are passed to
    /// the caller.
    /// </summary>
    public class SequenceStart : Sequence
    {
        public const String Name = "Sequence Start";

        #region Sequence command related variables

        //------------------------------------------------------------------------------------------
        //  Commands included in this sequence packet
        //------------------------------------------------------------------------------------------
        private static CommandId[] sequenceCommandId = new CommandId[]
        {
            CommandId.QueryPerfUnitStatus,      // 0
            CommandId.TurnWLPSOff,              // 1
            CommandId.QueryWLVoltage,           // 2
            CommandId.SetWLCurrent,             // 3
            CommandId.TurnWLPSOn,               // 4
            CommandId.SetK2ToPerfMode,          // 5
            CommandId.SetORToClose,             // 6
            CommandId.QueryWLVoltage,           // 7
            CommandId.QueryWLCurrentNow,        // 8
        };

        #endregion Sequence command related variables

        #region SequenceDone event for packet

        //------------------------------------------------------------------------------------------
        //  Event to be raised when sequence completes.
        //------------------------------------------------------------------------------------------
        private event EventHandler<PSEventArgs> SequenceDone;

        #endregion SequenceDone event for check pair packet


        #region Sequence parameters

        /// <summary>
        /// Starts as the requested voltage and is sent with TurnWLPSOn. Step 7 replaces it with the
        /// measured voltage.
        /// </summary>
        private Int16 voltage_;         // Voltage for the WL PS
        /// <summary>
        /// Starts as the requested current and is sent with SetWLCurrent. Step 8 replaces it with
        /// the measured current before it is reported.
        /// </summary>
        private Int16 current_;         // Current for the WL PS

        /// <summary>
        /// When this is false, a mismatch in the SetWLCurrent echo is still logged but does not
        /// cause a failure.
        /// </summary>
        private Boolean checkCurrent_;

        #endregion Sequence parameters

        #region Constructor

        public SequenceStart(PerfUnitComPort serialPort,
            Int16 voltage,                   
            Int16 current,                                            
            EventHandler<PSEventArgs> sequenceDone, Boolean isCurrentChecked = true)
            : base(null, serialPort, sequenceCommandId)
        {
            // The handler is attached before StartSequence so that the first reply is received.
            this.PacketReceived += new EventHandler<PacketReceivedEventArgs>(SequenceStart_PacketReceived);            

            this.SequenceDone += sequenceDone;

            current_ = current;
            voltage_ = voltage;

            checkCurrent_ = isCurrentChecked;

            // The sequence starts as soon as the object is built, so the fields above have to be
            // set first.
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
            
            // Only SetWLCurrent and TurnWLPSOn get data. Every other step is sent without data.
            CommandProtocolA cmd = new CommandProtocolA(commandId);

            // Set the required parameters for each command
            if (cmd.Id == CommandId.SetWLCurrent) cmd.Data = current_;
            else if (cmd.Id == CommandId.TurnWLPSOn) cmd.Data = voltage_;
            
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
        private void SequenceStart_PacketReceived(object sender, PacketReceivedEventArgs e)
        {
            if (e.Packet != null)
            {
                CommandProtocolA packet = ((CommandProtocolA)e.Packet);

                switch (e.SequenceIndex)
                {
                    case 0:
                        break;

                    case 1:
                        break;

                    case 2:
                        // Build the log text
                        LogText = LogText + " V: " + packet.Data;
                        break;
                   
                    // Step 3 checks the echoed current. It must run before step 4, because once
                    // the current fails the sequence ends before the supply is turned on.
                    case 3:
                        // Build the log text
                        LogText = LogText + ":" + packet.Data + " mA";

                        // Check that the current was set to what we sent
                        bool error = (checkCurrent_ && packet.Data != current_);
                        if (error)
                            SetError("SequenceStart_PacketReceived",
                                "SetWLCurrent - Sent = " + current_ + " mA, Received = " + packet.Data + " mA");
                        break;

                    case 4:
                        // Build the log text
                        LogText = LogText + " V: " + packet.Data;
                        break;

                    case 5:
                        break;

                    case 6:
                        break;

                    case 7: // Query voltage
                        // Overwriting the requested voltage means the done event reports what was
                        // measured, not what was asked for.
                        voltage_ = packet.Data;

                        // Build the log text
                        LogText = LogText + " V: " + packet.Data;
                        break;

                    case 8: // Query current
                        // If the sequence stops early, current_ still holds the requested value.
                        // The measured current is reported only when step 8 runs.
                        current_ = packet.Data;

                        // Build the log text
                        LogText = LogText + " mA: " + current_;
                        break;
                }

                // Log the packets 
                Logger.WritePortCommands(LogText);
            }

            // Check if there are more commands to send (if not done, we will send next command).  Be sure that the last
            //      command did not fail as well.
            bool done = (e.IsLast || (!base.SequencePassed));
            // Here, unlike in the capture sequences, any error stops the sequence straight away
            // and the remaining commands are not sent.
            if (!done)
            {
                SendNextCmd();
            }
            else
            {
                // Trigger that we are done, with status
                SequenceDone(this, new PSEventArgs(base.SequencePassed, base.ErrorMessage,
                    current_, 0, voltage_, 0));               
            }
        }

        #endregion Event Handlers
    }
}
