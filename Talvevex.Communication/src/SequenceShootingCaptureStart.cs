using System;
using System.Linq;
using System.Windows.Forms;
using Talvevex.Communication;

namespace Talvevex.Communication
{
    /// <summary>
    /// Starts capturing voltage and current from the shooting supply after K1 is switched to perf
    /// mode. Only the duration changes from one call to the next. The sample period is fixed.
    /// </summary>
    public class SequenceShootingCaptureStart : Sequence
    {
        /// <summary>
        /// The sample period in milliseconds. For example, a 3 s capture at 10 ms gives about 300
        /// samples.
        /// </summary>
        public const Byte SampleRateMillisec = 10;    // Data sample rate to and from shooting PS in milliseconds

        public const String Name = "Sequence Shooting Capture Start";

        #region Sequence command related variables

        //------------------------------------------------------------------------------------------
        //  Commands included in this shooting packet
        //------------------------------------------------------------------------------------------
        private static CommandId[] sequenceCommandId = new CommandId[]
        {
            CommandId.SetK1ToPerfMode,
            CommandId.StartShootingPSVICapture,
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
        /// A Byte, so the capture can last from 0 to 255 seconds.
        /// </summary>
        private Byte durationSec_ = 0;    // Duration to use for VI data capture

        #endregion Sequence parameters

        #region Constructor

        public SequenceShootingCaptureStart(PerfUnitComPort serialPort,
            Byte durationSec,
            EventHandler<SequenceEventArgs> sequenceDone)
            : base(null, serialPort, sequenceCommandId)
        {
            durationSec_ = durationSec;
            // Attach the handler before the sequence starts so the first reply is always handled.
            this.PacketReceived += new EventHandler<PacketReceivedEventArgs>(SequenceShootingCaptureStart_PacketReceived);

            this.SequenceDone += sequenceDone;

            // The sequence begins right away. Set durationSec_ before this call.
            StartSequence();
        }

        #endregion Constructor

        #region Sub-function definitions

        //------------------------------------------------------------------------------------------
        //  Override this function to build and return the commands for this sequence.
        //------------------------------------------------------------------------------------------
        internal override Command CreateCommand(Int32 sequenceIndex)
        {
            CommandId commandId = sequenceCommandId[sequenceIndex];

            CommandProtocolA cmd = new CommandProtocolA(commandId);

            // Set the required parameters for each command
            if (cmd.Id == CommandId.StartShootingPSVICapture)
            {
                // Only StartShootingPSVICapture carries parameters. The relay command is sent
                // without data.
                cmd.ShootingVIDurationSec = durationSec_;
                cmd.ShootingVISampleRateMillisec = SampleRateMillisec;
            }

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
        private void SequenceShootingCaptureStart_PacketReceived(object sender, PacketReceivedEventArgs e)
        {
            // Log the packets              
            Logger.WritePortCommands(LogText);

            // Check if there are more commands to send (if not done, we will send next command)
            bool done = (e.IsLast);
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
