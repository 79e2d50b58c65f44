/*
 * Ties together the settings, the active tool string and the wireline settings, and runs each tool
 * operation on its own background thread. The constructor loads the settings first and hands that
 * same object to the tool string. It then lets FileManager.Install adjust it, so both see
 * Install's changes. Each operation builds a worker from the settings, the wireline settings, the
 * tool string and the caller's callbacks, starts the worker's Start method on a new thread and
 * returns at once, so results arrive only through the callbacks. m_Thread holds the most recently
 * started tracked thread, which IsOperationInProgress and AbortOperation act on.
 */
using System;
using System.Threading;
using Talvevex.Communication;

namespace Talvevex.CFSoftware
{
    public class ControlFire
    {
        /// <summary>
        /// Overwritten by each tracked start; a thread it no longer points to keeps running,
        /// untracked.
        /// </summary>
        private Thread m_Thread = null;
        /// <summary>
        /// Kept only so CaptureShootingDataRecover can reach the latest capture worker.
        /// </summary>
        private CaptureShootingData m_CaptureShootingData = null;
        private AppSettingsFile m_AppSettingsFile;
        private ActiveToolString m_ActiveToolString;
        private WarriorDepth m_WarriorDepth = new WarriorDepth();
        private WirelineSettingCollection m_WLSettings = new WirelineSettingCollection();
        public ControlFire()
        {
            m_AppSettingsFile = new AppSettingsFile();
            // Must follow the AppSettingsFile construction, since it takes the settings object
            // loaded there.
            m_ActiveToolString = new ActiveToolString(AppSettings.Data);
            // Install may show message boxes, so constructing ControlFire can wait on the user.
            FileManager.Install(AppSettings.Data);
        }

        public bool IsOperationInProgress
        {
            get
            {
                // False both before any tracked operation and after the latest one ends.
                return (m_Thread != null) && m_Thread.IsAlive;
            }
        }

        public ActiveToolString ActiveString
        {
            get
            {
                return m_ActiveToolString;
            }
        }

        private ToolString Tools
        {
            get
            {
                return m_ActiveToolString.Tools;
            }
        }
  
        public WarriorDepth WarriorDepth
        {
            get
            {
                return m_WarriorDepth;
            }
        }

        public AppSettingsFile AppSettings
        {
            get
            {
                return m_AppSettingsFile;
            }
        }
        public WirelineSettingCollection WLSettings
        {
            get
            {
                return m_WLSettings;
            }
        }
        public void Create(
                EventHandler<PSEventArgs> startDone,
                EventHandler<QueryEventArgs> findDone,
                EventHandler<SequenceEventArgs> hibernateDone,
                EventHandler<PSEventArgs> deltaDone,
                EventHandler<SequenceEventArgs> endDone)
        {
            // Create and Scan differ only in this first argument to QueryTools.
            QueryTools qt = new QueryTools(false, AppSettings.Data, WLSettings, Tools, startDone, findDone, hibernateDone, deltaDone, endDone);
            // This thread is not stored in m_Thread, so IsOperationInProgress and AbortOperation
            // do not see it.
            Thread t = new Thread(new ThreadStart(qt.Start));
            t.Start();
        }

        public void Scan(
                EventHandler<PSEventArgs> startDone,
                EventHandler<QueryEventArgs> findDone,
                EventHandler<SequenceEventArgs> hibernateDone,
                EventHandler<PSEventArgs> deltaDone,
                EventHandler<SequenceEventArgs> endDone)
        {
            QueryTools qt = new QueryTools(true, AppSettings.Data, WLSettings, Tools, startDone, findDone, hibernateDone, deltaDone, endDone);
            Thread t = new Thread(new ThreadStart(qt.Start));
            t.Start();
        }

        public void GunCheck(
             EventHandler<PSEventArgs> startDone,
             EventHandler<SwitchAndPSEventArgs> verifyDone,
             EventHandler<AllSwitchesEventArgs> verifySafetySubDone,
             EventHandler<SequenceEventArgs> hibernateDone,
             EventHandler<PSEventArgs> deltaDone,
             EventHandler<QueryEventArgs> timeoutDone,
             EventHandler<SequenceEventArgs> endDone,
             EventHandler<EventArgs> disableAbort)
        {
            CheckTools ct = new CheckTools(AppSettings.Data, WLSettings, Tools, startDone, verifyDone, verifySafetySubDone, hibernateDone, deltaDone, timeoutDone, endDone);
            // Subscribed before the thread starts, so the worker cannot raise DisableAbort before
            // a handler is attached.
            ct.DisableAbort += disableAbort;
            m_Thread = new Thread(new ThreadStart(ct.Start));
            m_Thread.Start();
        }

        public void Skip(int gunCheckCount,
            EventHandler<PSEventArgs> startDone,
            EventHandler<SwitchAndPSEventArgs> verifyDone,
            EventHandler<AllSwitchesEventArgs> verifySafetySubDone,
            EventHandler<SequenceEventArgs> hibernateDone,
            EventHandler<PSEventArgs> deltaDone,
            EventHandler<SequenceEventArgs> endDone,
            EventHandler<EventArgs> disableAbort)
        {
            SkipTool st = new SkipTool(gunCheckCount, AppSettings.Data, WLSettings, Tools, startDone, verifyDone, verifySafetySubDone, hibernateDone, deltaDone, endDone);
            st.DisableAbort += disableAbort;
            m_Thread = new Thread(new ThreadStart(st.Start));
            m_Thread.Start();
        }

        public void Arm(
            int gunCheckCount,
            EventHandler<PSEventArgs> startDone,
            EventHandler<SwitchAndPSEventArgs> verifyDone,
            EventHandler<GunArmEndEventArgs> endDone,
            EventHandler<EventArgs> disableAbort)
        {
            ArmGun ag = new ArmGun(gunCheckCount, AppSettings.Data, WLSettings, Tools, startDone, verifyDone, endDone);
            ag.DisableAbort += disableAbort;
            m_Thread = new Thread(new ThreadStart(ag.Start));
            m_Thread.Start();
        }

        public void EnableFire(int gunCheckCount, byte armedStateId, EventHandler<PSEventArgs> fireDone, EventHandler<EventArgs> disableAbort)
        {
            EnableFire ef = new EnableFire(gunCheckCount, AppSettings.Data, WLSettings, Tools, armedStateId, fireDone);
            ef.DisableAbort += disableAbort;
            m_Thread = new Thread(new ThreadStart(ef.Start));
            m_Thread.Start();
        }

        public void Abort(EventHandler<AbortDoneEventArgs> abortDone)
        {
            AbortOperation ao = new AbortOperation(AppSettings.Data, WLSettings, abortDone);
            // Replaces m_Thread with the abort thread, so from then on AbortOperation would stop
            // the abort sequence rather than the operation it interrupted.
            m_Thread = new Thread(new ThreadStart(ao.Start));
            m_Thread.Start();
        }

        public void ArmERT(
            int gunCheckCount,
            EventHandler<PSEventArgs> startDone,
            EventHandler<SwitchAndPSEventArgs> verifyDone,
            EventHandler<GunArmEndEventArgs> endDone)
        {
            // Unlike Arm, no DisableAbort handler is attached here.
            ArmERT at = new ArmERT(gunCheckCount, AppSettings.Data, WLSettings, Tools, startDone, verifyDone, endDone);
            m_Thread = new Thread(new ThreadStart(at.Start));
            m_Thread.Start();
        }

        public void CloseERT(ToolNode node, byte armedStateId, EventHandler<SequenceGenericEventArgs> sequenceDone)
        {
            CloseERT ft = new CloseERT(node, armedStateId, AppSettings.Data, WLSettings, sequenceDone);
            m_Thread = new Thread(new ThreadStart(ft.Start));
            m_Thread.Start();
        }

        public void OpenERT(ToolNode node, byte armedStateId, EventHandler<SequenceGenericEventArgs> sequenceDone)
        {
            OpenERT oft = new OpenERT(node, armedStateId, AppSettings.Data, WLSettings, sequenceDone);
            m_Thread = new Thread(new ThreadStart(oft.Start));
            m_Thread.Start();
        }

        /// <summary>
        /// Stops only the thread m_Thread points at, using Thread.Abort; any exception, including
        /// one from a runtime that does not support Abort, is ignored.
        /// </summary>
        public void AbortOperation()
        {
            try
            {
                if (m_Thread != null)
                {
                    m_Thread.Abort();
                }
            }
            catch
            {
            }
        }

        public void CaptureShootingData(Talvevex.Communication.ToolNode node, VIPointCollection points, EventHandler<ShootingCaptureEventArgs> captureDone)
        {
            // Stored in a field, unlike the other workers, so its port can later be closed from
            // CaptureShootingDataRecover.
            m_CaptureShootingData = new CaptureShootingData(node, points, AppSettings.Data, WarriorDepth, captureDone);
            m_Thread = new Thread(new ThreadStart(m_CaptureShootingData.Start));
            m_Thread.Start();
        }

        public void CaptureShootingDataRecover()
        {
            // The field is never cleared, so this acts on the most recent capture worker even
            // after it has finished.
            if (m_CaptureShootingData != null)
            {
                m_CaptureShootingData.ClosePort();
            }
        }
    }
}
