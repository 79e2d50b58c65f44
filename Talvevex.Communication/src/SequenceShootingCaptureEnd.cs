using System;
using System.Linq;
using System.Windows.Forms;
using Talvevex.Communication;

namespace Talvevex.Communication
{
    /// <summary>
    /// Ends a capture. It turns the WL supply off, switches the relays back to log mode and reads
    /// the shooting supply several times, warning the operator while voltage remains. Then it
    /// restores the WL current.
    /// </summary>
    public class SequenceShootingCaptureEnd : Sequence
    {
        /// <summary>
        /// Readings above this value, in the units of packet.Data, count as voltage still present
        /// and bring up the warning.
        /// </summary>
        private const int ShootingPSVoltsOKThreshold = 30;

        public const String Name = "Sequence Shooting Capture End";

        #region Sequence command related variables

        //------------------------------------------------------------------------------------------
        //  Commands included in this shooting packet
        //------------------------------------------------------------------------------------------
        private static CommandId[] sequenceCommandId = new CommandId[]
        {
            CommandId.TurnWLPSOff,          // Step 0
            CommandId.SetK2ToLogMode,       // Step 1

            CommandId.QueryShootingPSVINow, // Step 2
            CommandId.QueryShootingPSVINow, // Step 3
            CommandId.QueryShootingPSVINow, // Step 4

            CommandId.SetK1ToLogMode,       // Step 5

            CommandId.QueryShootingPSVINow, // Step 6  
            CommandId.SetWLCurrent,         // Step 7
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
        /// This value is sent with SetWLCurrent at step 7 and checked against the echoed reply.
        /// </summary>
        private Int16 current_;         // Current for the WL PS

        #endregion Sequence parameters

        #region Constructor

        public SequenceShootingCaptureEnd(PerfUnitComPort serialPort,
            Int16 current,
            EventHandler<SequenceEventArgs> sequenceDone)
            : base(null, serialPort, sequenceCommandId)
        {
            current_ = current;
            // The handler has to be attached before StartSequence, or the first reply would have
            // nothing to receive it.
            this.PacketReceived += new EventHandler<PacketReceivedEventArgs>(SequenceShootingCaptureEnd_PacketReceived);

            this.SequenceDone += sequenceDone;

            // The sequence starts as soon as the object is built, so current_ must already be set.
            StartSequence();
        }

        #endregion Constructor

        #region Sub-function definitions

        //------------------------------------------------------------------------------------------
        //  Override this function to build and return the commands for this sequence.
        //------------------------------------------------------------------------------------------
        internal override Command CreateCommand(Int32 sequenceIndex)
        {
            // The steps are the indexes into this list. The handler's cases 2, 3, 4, 6 and 7
            // depend on the order shown.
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
        private void SequenceShootingCaptureEnd_PacketReceived(object sender, PacketReceivedEventArgs e)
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
                    case 3:
                    case 4:
                    // Steps 2 to 4 read the supply three times after K2 changes, and step 6 reads
                    // it again after K1. Each reading is checked against the threshold on its own.
                    case 6:
                        // Build the log text
                        LogText = LogText + " V: " + packet.Data + ", mA: " + packet.DataAD2;

                        // Check that the magnitude of the shooting power supply voltage is not too large!
                        if (packet.Data > ShootingPSVoltsOKThreshold)
                        {
                            // MessageBox.Show is modal, so the sequence waits until the operator
                            // clicks OK. Only after that is the next command sent, which gives
                            // time to turn the supply off.
                            MessageBox.Show("WARNING: There is still voltage present on the shooting power supply. Please turn off the shooting power supply and then click OK.",
                                "Warning - Shooting Power Supply Voltage Present",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        break;

                    case 5:
                        break;

                    // Step 7 is SetWLCurrent. If the echoed value differs, an error is recorded
                    // but the sequence is not stopped early.
                    case 7:
                        // Build the log text
                        LogText = LogText + ":" + packet.Data + " mA";

                        // Check that the current was set to what we sent
                        bool error = (packet.Data != current_);
                        if (error)
                            SetError("SequenceCaptureDataEnd_PacketReceived",
                                "SetWLCurrent - Sent = " + current_ + " mA, Received = " + packet.Data + " mA");
                        break;
                }

                // Log the packets 
                Logger.WritePortCommands(LogText);
            }

            // Check if there are more commands to send (if not done, we will send next command)
            bool done = (e.IsLast);
            // The handler moves on when the packet is null too, so one lost reply does not stall
            // the sequence.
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
