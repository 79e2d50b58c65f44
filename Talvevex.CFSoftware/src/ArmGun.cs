/*
 * Runs the gun-arming procedure over a serial port: it powers the switches, checks every switch
 * before the last one in order, and then arms the last one. Each step starts a sequence object
 * with a callback, then polls the shared isWaiting flag every 5 ms until that callback sets it.
 * The passed field or gunEndOfSequenceArgs carries the result back. The step callbacks given to
 * the constructor receive each step's progress. The end callback gets a result from the finally
 * block whether arming succeeded, failed, threw or was aborted.
 */
using System;
using System.Threading;
using Talvevex.Communication;
using Talvevex.ControlFire.Resources;


namespace Talvevex.CFSoftware
{
    public class ArmGun
    {
        #region Constants
        public const string Name = "Gun ARM";
        #endregion

        #region Private Fields
        /// <summary>
        /// Set to false before each sequence and to true by that sequence's callback; every polling
        /// loop depends on it, so only one sequence can be waited on at a time.
        /// </summary>
        private bool isWaiting;
        private bool isAbortRequested;
        private bool passed;
        private int gunCheckCount;
        private ToolString toolString;
        private AppSettings appSettings;
        private WirelineSettingCollection wlPsSettings;
        private PerfUnitComPort perfPort = null;
        /// <summary>
        /// Stays null unless the arming sequence reports back; Start clears it first so an earlier
        /// run's result is not reported again.
        /// </summary>
        private GunArmEndEventArgs gunEndOfSequenceArgs = null;
        #endregion

        #region Constructors
        public ArmGun(int gunCheckCount, AppSettings appSettings,
            WirelineSettingCollection wlPsSettings, ToolString toolString, EventHandler<PSEventArgs> startDone,
            EventHandler<SwitchAndPSEventArgs> verifyDone, EventHandler<GunArmEndEventArgs> endDone)
        {
            this.gunCheckCount = gunCheckCount;
            this.appSettings = appSettings;
            this.wlPsSettings = wlPsSettings;
            this.toolString = toolString;
            this.psStartDone += startDone;
            this.switchVerifyDone += verifyDone;
            this.armDone += endDone;
        }
        #endregion

        #region Public Methods
        public event EventHandler<EventArgs> DisableAbort;

        public void Start()
        {
            string error = "";
            gunEndOfSequenceArgs = null;
            try
            {
                Logger.WriteOperatorSequenceStart(Name);
                Logger.WriteOperator(Name, "Searching for " + gunCheckCount + " switches");
                perfPort = new PerfUnitComPort(appSettings.ComPort);
                if (SwitchesPSStart())
                {
                    int i = 0;
                    // Checks switches 0 through gunCheckCount-2 and stops at the first failure,
                    // leaving i at the failing index.
                    for (; i < gunCheckCount - 1; i++)
                    {
                        bool retVal = VerifyNormal(i);
                        if (!retVal)
                        {
                            break;
                        }
                    }
                    // True only when no check failed. With gunCheckCount 1 the loop is skipped, i
                    // is 0 and the single switch is armed directly; with 0, i (0) never equals -1
                    // and nothing is armed.
                    if (i == gunCheckCount - 1)
                    {
                        //Arm The Gun
                        LongSequenceGunArming();
                    }
                }
            }
            catch (ThreadAbortException)
            {
                // The first abort is cancelled so the finally block can still close the port and
                // report; once isAbortRequested is true, a later abort is not reset and continues
                // after this block.
                if (!isAbortRequested)
                {
                    Thread.ResetAbort();
                }
                isAbortRequested = true;
                error = "Abort received.";
            }
            catch (Exception exp)
            {
                error = exp.Message;
            }
            finally
            {
                // Listeners hear this before the port is closed and the end result is sent.
                if (this.DisableAbort != null)
                    this.DisableAbort(this, new EventArgs());
                if (perfPort != null)
                {
                    perfPort.Close();
                    perfPort = null;
                }
                if (armDone != null)
                {
                    // Null here means the arming step never reported (startup or a switch check
                    // failed, or an exception occurred), so a failure carrying the collected error
                    // text is built; the zero values are passed as they stand.
                    if (gunEndOfSequenceArgs == null)
                    {
                        gunEndOfSequenceArgs = new GunArmEndEventArgs(false, "Gun ARM failed. " + error, 0, 0, 0, 0, 0);
                    }
                    armDone(this, gunEndOfSequenceArgs);
                }
            }
        }
        #endregion

        #region Private Methods
        #region ToolStartup Sequence
        private bool SwitchesPSStart()
        {
            isWaiting = false;
            passed = true;
            // The object is not kept; its callback is the only way the result gets back to this
            // method.
            new SequenceStart(perfPort, wlPsSettings.Voltage, wlPsSettings.CurrentLimit, SwitchesPSOnDelegate, true);
            while (!isWaiting)
            {
                Thread.Sleep(5);
            }
            return passed;
        }

        private void SwitchesPSOnDelegate(object sender, PSEventArgs e)
        {
            if (this.psStartDone != null)
            {
                this.psStartDone(this, e);
            }
            // passed is written before isWaiting so the polling loop sees the final result when it
            // exits.
            passed = e.SequencePassed;
            isWaiting = true;
        }
        #endregion

        #region Off Voltages
        private bool VerifyNormal(int switchCount)
        {
            isWaiting = false;
            passed = true;
            new SequenceVerifyHibernate(toolString[switchCount], perfPort, SwitchVoltageOnDelegate);
            while (!isWaiting)
            {
                Thread.Sleep(5);
            }
            return passed;
        }

        private void SwitchVoltageOnDelegate(object sender, SwitchAndPSEventArgs e)
        {
            if (!e.SequencePassed)
            {
                if (e.EndOfStringDetected)
                {
                    Logger.WriteOperator(Name, e.ErrorMessage + " - Incorrect End of String Found");
                }
            }
            if (this.switchVerifyDone != null)
            {
                this.switchVerifyDone(this, e);
            }
            passed = e.SequencePassed;
            isWaiting = true;
        }
        #endregion


        #region ARM
        private void LongSequenceGunArming()
        {
            isWaiting = false;
            // Arms the last switch in the tool string; passed is not used here, the outcome is
            // carried in gunEndOfSequenceArgs instead.
            new SequenceGunArm(toolString[gunCheckCount - 1], perfPort, LongSequenceGunArmingDelegate);

            while (!isWaiting)
            {
                Thread.Sleep(5);
            }
        }

        private void LongSequenceGunArmingDelegate(object sender, GunArmEndEventArgs e)
        {
            if (!e.SequencePassed)
            {
                if (e.EndOfStringDetected)
                {
                    Logger.WriteOperator(Name, e.ErrorMessage + " - Incorrect End of String Found");
                }
            }
            this.gunEndOfSequenceArgs = e;
            isWaiting = true;
        }
        #endregion

        #endregion


        #region Events
        /// <summary>
        /// Private, so only the handlers given to the constructor are ever attached.
        /// </summary>
        private event EventHandler<PSEventArgs> psStartDone;
        private event EventHandler<SwitchAndPSEventArgs> switchVerifyDone;
        private event EventHandler<GunArmEndEventArgs> armDone;
        #endregion
    }
}
