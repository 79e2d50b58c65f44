using System;
using System.Linq;
using Talvevex.Communication;

namespace Talvevex.Communication
{
    /// <summary>
    /// Sends a fixed list of commands that put the relays in log mode, read the WL supply and then
    /// set the WL current. Each reply is handled in the order sent, so the switch cases follow the
    /// positions in the command list.
    /// </summary>
    public class SequenceShootingCaptureAbort : Sequence
    {
        public const String Name = "Sequence Shooting Capture Abort";

        #region Sequence command related variables

        //------------------------------------------------------------------------------------------
        //  Commands included in this shooting packet
        //------------------------------------------------------------------------------------------
        private static CommandId[] sequenceCommandId = new CommandId[]
        {
            CommandId.SetOrToOpen,
            CommandId.SetK1ToLogMode,
            CommandId.SetK2ToLogMode,
            CommandId.QueryWLCurrentMax,
            CommandId.QueryWLVoltage,
            CommandId.SetWLCurrent,
        };

        #endregion Sequence command related variables

        #region SequenceDone event for shooting packet

        //------------------------------------------------------------------------------------------
        //  Event to be raised when shooting sequence completes.
        //------------------------------------------------------------------------------------------
        private event EventHandler<SequenceEventArgs> SequenceDone;

        #endregion SequenceDone event for shooting packet

        #region Sequence parameters

        /// <summary>
        /// Sent with SetWLCurrent and compared with the echoed value in the reply to that step.
        /// </summary>
        private Int16 current_;         // Current for the WL PS


        #endregion Sequence parameters

        #region Constructor

        public SequenceShootingCaptureAbort(PerfUnitComPort serialPort,
            Int16 current,
            EventHandler<SequenceEventArgs> sequenceDone)
            : base(null, serialPort, sequenceCommandId)
        {
            current_ = current;
            // The handler is attached before StartSequence so that the first reply is never
            // missed.
            this.PacketReceived += new EventHandler<PacketReceivedEventArgs>(SequenceShootingCaptureAbort_PacketReceived);

            // The caller's handler is stored here because the event is private. It is raised only
            // once, after the last reply.
            this.SequenceDone += sequenceDone;

            // Starting in the constructor means the object is already talking on the port when it
            // is returned. Set every field before this call.
            StartSequence();
        }

        #endregion Constructor

        #region Sub-function definitions

        //------------------------------------------------------------------------------------------
        //  Override this function to build and return the commands for this sequence.
        //------------------------------------------------------------------------------------------
        internal override Command CreateCommand(Int32 sequenceIndex)
        {
            // The sequence index must stay inside the command list. Adding or reordering commands
            // also means changing the case numbers in the packet handler.
            CommandId commandId = sequenceCommandId[sequenceIndex];

            CommandProtocolA cmd = new CommandProtocolA(commandId);

            // Set the required parameters for each command
            if (cmd.Id == CommandId.SetWLCurrent) cmd.Data = current_;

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
        private void SequenceShootingCaptureAbort_PacketReceived(object sender, PacketReceivedEventArgs e)
        {
            if (e.Packet != null)
            {
                // Only protocol A commands are built here, so every reply is cast to that type.
                CommandProtocolA packet = ((CommandProtocolA)e.Packet);
                bool error;

                switch (e.SequenceIndex)
                {
                    case 0:
                        break;

                    case 1: 
                        break;

                    case 2: 
                        break;

                    // The case numbers are positions in sequenceCommandId. Case 3 is
                    // QueryWLCurrentMax.
                    case 3: // Query WL current max
                        // Build the log text
                        LogText = LogText + " mA: " + packet.Data;
                        break;

                    // The label here reads mA although this step queries the WL voltage.
                    case 4: // Query WL voltage
                        // Build the log text
                        LogText = LogText + " mA: " + packet.Data;
                        break;

                    // Step 5 is SetWLCurrent. The reply echoes the current the unit actually
                    // applied.
                    case 5:
                        // Build the log text
                        LogText = LogText + ":" + packet.Data + " mA";

                        // Check that the current was set to what we sent
                        error = (packet.Data != current_);
                        // A mismatch only records an error. The sequence still goes on to the end
                        // and reports the result.
                        if (error)
                            SetError("SequenceShootingAbort_PacketReceived",
                                "SetWLCurrent - Sent = " + current_ + " mA, Received = " + packet.Data + " mA");
                        break;
                }

                // Log the packets 
                Logger.WritePortCommands(LogText);
            }

            // Check if there are more commands to send (if not done, we will send next command)
            bool done = (e.IsLast);
            // A null packet still moves the sequence forward, so a missing reply never stops it
            // part way.
            if (!done)
            {
                SendNextCmd();
            }
            else
            {
                // Trigger that we are done, with status
                SequenceDone(this, new SequenceEventArgs(base.SequencePassed, base.ErrorMessage));
            }
        }

        #endregion Event Handlers
    }
}
