/*
 * Collects voltage and current points for a shooting capture over a fixed time window and appends
 * them to a shared collection. Records come from a DemoPlotReader built over a randomly chosen CSV
 * file next to the assembly, and ProcessBytes decodes and timestamps each one. A one-shot timer
 * ends the read loop by setting isTimedOut from its Elapsed handler. Overvoltage or
 * positive-voltage flags in a record stop the capture with an error, and the finally block always
 * disposes the timer and logs the point count.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Threading;
using System.Timers;
using Talvevex.ControlFire.Resources;
using Talvevex.Communication;


namespace Talvevex.CFSoftware
{
    public class ReadShootingData
    {
        #region Constants
        public const string Name = "Read Shooting Data";
        /// <summary>
        /// Time step per point: the nth point gets n * 0.01 seconds.
        /// </summary>
        private const float SecondsPerPoint = 0.01f;
        private const float ShootingPowerSupplyOvervoltage = 500;
        private const int MaxPoints = 700;
        #endregion

        #region Private Fields
        private bool isTimedOut;
        private bool isAbortRequested;
        /// <summary>
        /// Capture window in seconds, 30 or 12; it also sizes the timer and is passed to the
        /// reader.
        /// </summary>
        private int captureLength;
        /// <summary>
        /// Counts down from MaxPoints as points arrive; MaxPoints minus this value is the number of
        /// the current point.
        /// </summary>
        private int totalCaptured;
        private ToolNode node;
        private PerfUnitComPort perfPort;
        private WarriorDepth warrior;
        private VIPointCollection curvePoints;
        private System.Timers.Timer timeOutTimer;
        #endregion

        #region Constructors
        public ReadShootingData(PerfUnitComPort port, ToolNode node, VIPointCollection points,
            WarriorDepth warrior)
        {
            this.perfPort = port;
            this.node = node;
            this.captureLength = ((GunNode)node).IsDetoWin30Sec ? 30 : 12;
            this.curvePoints = points;
            this.warrior = warrior;
        }
        #endregion

        #region Private Properties
        private string DemoFile
        {
            get
            {
                DirectoryInfo directory = new DirectoryInfo(FileManager.AssemblyPath);
                string gunOrToolName =
                    (node.Name == "Talvevex Release Tool - Ballistic" ? "Gun" : node.Name);
                // Files are matched by name prefix; the ballistic release tool uses the Gun files.
                FileInfo[] files = directory.GetFiles(gunOrToolName + "*.csv");
                Random random = new Random();
                // The upper bound of Random.Next is exclusive, so this is a valid index whenever a
                // file exists; with no matching files, files[0] throws.
                int fileSelection = random.Next(0, files.Length);
                string fileToGet = Path.Combine(FileManager.AssemblyPath,
                    files[fileSelection].Name);
                return fileToGet;
            }
        }
        #endregion

        #region Public Methods
        public ShootingCaptureEventArgs Start()
        {
            ShootingCaptureEventArgs eArgs = null;
            bool passed = false;
            string errorMessage = "";
            // DemoFile is read outside the try, so an exception from it reaches the caller instead
            // of becoming a failed result.
            DemoPlotReader demoReader = new DemoPlotReader(DemoFile, captureLength,100);
            try
            {
                Logger.WriteOperatorSequenceStart(Name);
                InitializeTimer();
                isTimedOut = false;
                totalCaptured = MaxPoints;

                // Get the top point and insert
                if (warrior == null)
                {
                    // Origin point at time zero, added before any record so the curve starts from
                    // zero.
                    curvePoints.Add(new VIPoint(0, 0, 0));
                }
                else
                {
                    curvePoints.Add(new VIPoint(0, 0, 0, warrior.DepthInInches));
                }

                // Starts plot capture
                timeOutTimer.Start();

                // Spins without sleeping and ends only when the timer sets isTimedOut.
                while (!isTimedOut)
                {
                    byte[] serverRecord = demoReader.GetNextPoint();
                    if (serverRecord != null)
                        ProcessBytes(serverRecord);
                }
                passed = true;
            }
            catch (ThreadAbortException)
            {
                // isAbortRequested is false on the first abort, so that abort is reset and counted
                // as a pass. Setting isAbortRequested true then marks it as an abort in the result.
                if (!isAbortRequested)
                {
                    Thread.ResetAbort();
                }
                passed = true;
                isAbortRequested = true;
            }
            catch (Exception exp)
            {
                passed = false;
                errorMessage = exp.Message;
            }
            finally
            {
                CleanUp();
                eArgs = new ShootingCaptureEventArgs(isAbortRequested,
                    passed, errorMessage);

                // Counts the whole shared collection, including the origin point and anything it
                // already held.
                Logger.WriteOperator(Name, string.Format("{0} V/I points captured.", curvePoints.Count));
                Logger.WriteOperatorSequenceEnd(Name);
            }
            return eArgs;
        }
        #endregion

        #region Private Methods
        #region Initialize Timer
        private void InitializeTimer()
        {
            timeOutTimer = new System.Timers.Timer();
            // One-shot interval 200 ms longer than the window: 12200 ms for 12 seconds, 30200 ms
            // for 30.
            timeOutTimer.Interval = captureLength * 1000 + 200;
            timeOutTimer.AutoReset = false;
            timeOutTimer.Stop();
            timeOutTimer.Elapsed += TimeOutTimerDelegate;
        }
        #endregion

        #region Cleanup
        private void CleanUp()
        {
            // Called from Start's finally even when InitializeTimer never ran, hence the null
            // check.
            if (timeOutTimer != null)
            {
                isTimedOut = false;
                // Stop the timer
                timeOutTimer.Stop();
                timeOutTimer.Elapsed -= TimeOutTimerDelegate;
                timeOutTimer.Dispose();
                timeOutTimer = null;
            }
        }
        #endregion

        #region Timer Delegate
        private void TimeOutTimerDelegate(object sender, ElapsedEventArgs e)
        {
            isTimedOut = true;
        }
        #endregion

        #region ProcessBytes
        private void ProcessBytes(byte[] serverRecord)
        {
            string error = "";

            CommandProtocolA packet = new CommandProtocolA(serverRecord);

            float voltage = packet.Data;
            float current = packet.DataAD2;

            totalCaptured--;
            // First point: totalCaptured goes from 700 to 699, giving 0.01 s; the 100th point is
            // at 1.00 s. Nothing stops the count below zero, so a 701st point would be at 7.01 s.
            float fTime = (MaxPoints - totalCaptured) * SecondsPerPoint;

            // The current value is stored times 10.
            VIPoint captured = warrior == null ? new VIPoint(fTime, voltage, current * 10) :
                new VIPoint(fTime, voltage, current * 10, warrior.DepthInInches);
            curvePoints.Add(captured);

            // A record at 500 V or more counts as overvoltage even when the packet flag is clear;
            // the point has already been added before this check.
            if (packet.ShootingPSOvervoltageDetected ||
                voltage >= ShootingPowerSupplyOvervoltage)
            {
                error = "Shooting PS Overvoltage Detected. ";
            }

            if (packet.ShootingPSVoltPosDetected)
            {
                error += "Positive Shooting PS Voltage Detected - Use Negative Voltage.";
            }

            // Both messages can be combined; the exception ends the read loop and Start reports it
            // as a failure with this text.
            if (!String.IsNullOrEmpty(error))
            {
                throw new InvalidOperationException(error);
            }
        }
        #endregion

        #region ExtraDataDebugging
        private void HandleExtraData(byte[] serverRecord)
        {
            int length = 0;
            for (int i = 0; i < serverRecord.Length; i++)
            {
                // length ends as the index of the last byte equal to 93, or 0 when there is none.
                if (serverRecord[i] == 93)
                {
                    length = i;
                }
            }
            System.Threading.Thread.Sleep(1);

            if (length > 0)
            {
                byte[] bytes = new byte[length];
                // Reads that many more bytes from the port and logs them as hyphen-separated hex
                // pairs.
                perfPort.Read(bytes, length);
                Logger.WritePortCommands("VICapture. Extra: " + BitConverter.ToString(bytes));
            }
        }
        #endregion
        #endregion
    }
}
