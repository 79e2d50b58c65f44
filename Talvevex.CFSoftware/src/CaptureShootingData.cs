/*
 * Runs a shooting-data capture on its own port: it sends a capture-start sequence sized by the
 * gun's delay setting, then hands the port to ReadShootingData to collect voltage and current
 * points. Start waits for the start sequence by polling a flag set from its callback, and always
 * reports through captureDone from its finally block. After a successful run the port is closed;
 * after a failure it stays open until ClosePort is called.
 */
using System;
using System.Windows.Forms;
using Talvevex.ControlFire.Resources;
using Talvevex.Communication;


namespace Talvevex.CFSoftware
{
    public class CaptureShootingData
    {
        #region Constants
        public const string Name = "Capture Shooting Data";
        private const int MaxPoints = 8000;
        #endregion

        #region Private Fields
        private bool isWaiting;
        /// <summary>
        /// True while Start runs; ClosePort does nothing during that time.
        /// </summary>
        private bool isCapturing;
        private bool passed;
        private PerfUnitComPort perfPort;
        private VIPointCollection curvePoints;
        private EventHandler<ShootingCaptureEventArgs> captureDone;
        private ToolNode node;
        private AppSettings appSettings;
        private WarriorDepth warrior;
        #endregion

        #region Constructors
        public CaptureShootingData(ToolNode node, VIPointCollection points, AppSettings appSettings,
            WarriorDepth warrior, EventHandler<ShootingCaptureEventArgs> captureDone)
        {
            this.curvePoints = points;
            this.appSettings = appSettings;
            this.warrior = warrior;
            this.node = node;
            this.captureDone += captureDone;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Lets the caller close a port that Start left open after a failure; it has no effect when
        /// no port is open.
        /// </summary>
        public void ClosePort()
        {
            if (!isCapturing && perfPort != null)
            {
                perfPort.Close();
                perfPort = null;
            }
        }

        public void Start()
        {
            string error = "";
            // Local passed, separate from the field of the same name that the start sequence
            // callback writes.
            bool passed = true;
            bool abortRequested = false;
            try
            {
                isCapturing = true;
                perfPort = new PerfUnitComPort(appSettings.ComPort);
                if (ShootingCaptureStartLongSequence())
                {
                    passed = ShootingCaptureStart(out abortRequested, out error);
                }
                else
                {
                    passed = false;
                    error = SequenceShootingCaptureStart.Name + " failed.";
                }
            }
            catch (Exception exp)
            {
                passed = false;
                error = exp.Message;
            }
            finally
            {
                isCapturing = false;
                // On failure the port is left open here; ClosePort closes it later.
                if (passed)
                {
                    ClosePort();
                }
                if (this.captureDone != null)
                {
                    captureDone(this, new ShootingCaptureEventArgs(abortRequested, passed, error));
                }
            }
        }
        #endregion

        #region Private Methods
        #region ShootingCaptureStart Sequence
        private bool ShootingCaptureStartLongSequence()
        {
            isWaiting = false;
            passed = false;
            // The cast throws if node is not a GunNode, and Start's catch turns that into a failed
            // capture. The delay is 30 when the gun's 30-second setting is on and 12 otherwise,
            // and either fits in the byte sent.
            int detoWinDelay = ((GunNode)node).IsDetoWin30Sec ? 30 : 12;
            Logger.WriteOperatorSequenceStart("Sequence Shooting Capture Start");
            new SequenceShootingCaptureStart(perfPort, (byte)detoWinDelay,
                ShootingCaptureStartLongSequenceDelegate);
            while (!isWaiting)
            {
                System.Threading.Thread.Sleep(5);
            }
            Logger.WriteOperatorSequenceEnd("Sequence Shooting Capture Start");
            return passed;
        }

        private void ShootingCaptureStartLongSequenceDelegate(object sender, SequenceEventArgs e)
        {
            // passed is written before isWaiting so the polling loop reads the final result.
            this.passed = e.SequencePassed;
            isWaiting = true;
        }
        #endregion

        #region ShootingCaptureStart Sequence
        private bool ShootingCaptureStart(out bool abortRequested, out string error)
        {
            // Runs to completion on this thread and returns its own pass, abort and error values,
            // which Start passes on unchanged.
            ReadShootingData shootCapture = new ReadShootingData(perfPort, node, curvePoints, warrior);
            ShootingCaptureEventArgs e = shootCapture.Start();
            abortRequested = e.IsAbortRequested;
            error = e.ErrorMessage;
            return e.SequencePassed;
        }
        #endregion
        #endregion
    }
}
