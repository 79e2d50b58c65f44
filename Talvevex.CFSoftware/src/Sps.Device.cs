/*
 * Drives one USB HID panel: it selects the device by vendor and product ID, opens and closes it,
 * writes short command reports, and turns each received report into panel data. Calls go
 * Initialize, then Connect to open the device and start receiving, then Disconnect or Shutdown;
 * Dispose closes the device and disposes the logger. Each received report updates the
 * ready-to-calibrate flag and goes to the logger. While firing, and only when recording is
 * enabled, it is also recorded into the VI points file. The raw report is then forwarded unchanged
 * to the handler given to the constructor.
 */
using System;
using Talvevex.GenericHIDUSB;
using Talvevex.Communication;



namespace Talvevex.CFSoftware
{
    public class SPSDevice : IDisposable
    {
        bool disposed;

        /// <summary>
        /// Vendor and product IDs passed to HIDUSBDevice to select the panel.
        /// </summary>
        const int VID = 0x26CC;
        const int PID = 0x0002;

#region Data Members

        VIPointsFile m_viPointsFile;



        /// <summary>
        /// Set once Initialize has created the device and subscribed to it; it prevents a second
        /// subscription and does not mean the device is open, which IsOpen reports.
        /// </summary>
        bool m_isOpen;
        HIDUSBDevice m_spsDevice;
        AppSettings m_appSettings;
        
        EventHandler<DataReceivedEventArgs> dataReceived;

        SPSLogger m_logger = new SPSLogger();

        bool m_isReadyToCalibrate;

#endregion

        public SPSDevice(AppSettings appSettings, WarriorDepth warriorDepth, EventHandler<DataReceivedEventArgs> dataReceived)
        {
            m_appSettings = appSettings;
            m_viPointsFile = new VIPointsFile(m_appSettings, warriorDepth);
            this.dataReceived += dataReceived;
        }


        /// <summary>
        /// Add and remove retry a compare-and-exchange until no other thread has replaced the
        /// delegate between the read and the swap, so a concurrent subscription is not lost. The
        /// constructor adds its handler to the backing field directly.
        /// </summary>
        private event EventHandler<DataReceivedEventArgs> DataReceived
        {
            add
            {
                EventHandler<DataReceivedEventArgs> handler = dataReceived;
                EventHandler<DataReceivedEventArgs> newHandler;
                do
                {
                    newHandler = handler;
                    EventHandler<DataReceivedEventArgs> result = (EventHandler<DataReceivedEventArgs>)Delegate.Combine(newHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref dataReceived, result, newHandler);
                } while (handler != newHandler);
            }
            remove
            {
                EventHandler<DataReceivedEventArgs> handler = dataReceived;
                EventHandler<DataReceivedEventArgs> newHandler;
                do
                {
                    newHandler = handler;
                    EventHandler<DataReceivedEventArgs> result = (EventHandler<DataReceivedEventArgs>)Delegate.Remove(newHandler, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref dataReceived, result, newHandler);
                } while (handler != newHandler);
            }
        }

        #region Public Properties

        public bool IsReadyToCalibrate { get { return m_isReadyToCalibrate; } private set { m_isReadyToCalibrate = value; } }

        public bool IsOpen
        {
            get
            {
                return m_spsDevice != null && m_spsDevice.IsOpen;
            }
        }
        
        #endregion

        #region Public Methods

        ~SPSDevice()
        {
            Dispose(false);
        }

        /// <summary>
        /// Creates the device object and subscribes to its reports but does not open it; Connect
        /// does that. Calling it again before Shutdown keeps the existing device and returns true.
        /// </summary>
        public bool Initialize()
        {
            if (!m_isOpen)
            {
                m_spsDevice = new HIDUSBDevice(VID, PID);

                if (m_spsDevice != null)
                {
                    m_spsDevice.DataReceived += m_spsDevice_DataReceived;
                    m_isOpen = true;
                }
            }
            return m_isOpen;
        }

        public void Shutdown()
        {
            if (m_spsDevice != null)
            {
                m_spsDevice.DataReceived -= m_spsDevice_DataReceived;
            }
            // Only unsubscribes and clears the flag; the device stays open if it was open, and the
            // next Initialize creates a new device object.
            m_isOpen = false;
        }

        public bool Connect()
        {
            bool open = false;
            if (m_spsDevice != null)
            {
                // Closing first lets Connect be called on an already open device, which then
                // reopens from a known state.
                m_spsDevice.Close();
                open = m_spsDevice.Open();
                if (open)
                {
                    m_logger.SetState(SPSLogger.ConnectionState.Connected);
                    m_spsDevice.StartReceivingData();
                }
            }
            return open;
        }

        public bool Disconnect()
        {
            bool isClosed = false;
            if (m_spsDevice != null)
            {
                m_spsDevice.StopReceivingData();
                m_spsDevice.Close();
                // Success is judged by the device reporting itself closed, and only then is
                // Disconnected logged.
                isClosed = !m_spsDevice.IsOpen;

                if (isClosed)
                {
                    m_logger.SetState(SPSLogger.ConnectionState.Disconnected);
                }
            }
            return isClosed;
        }

        public void LogMessage(string text)
        {
            m_logger.LogMessage(text);
        }


        public bool Calibrate()
        {
            bool isCalibrated = false;
            if (IsOpen)
            {
                // Nine-byte report with only the first and last bytes set; the rest stay zero.
                byte[] data = new byte[9];
                data[0] = 0x80;
                data[8] = 0x20;

                isCalibrated = m_spsDevice.WriteRawBytes(data);
            }
            return isCalibrated;
        }

        public void EnableAudioWhileShooting(bool isEnabled)
        {
            if (IsOpen)
            {
                byte[] data = new byte[3];
                data[0] = 0x01;
                data[1] = 0x00;
                // Convert.ToByte maps true to 1 and false to 0.
                data[2] = Convert.ToByte(isEnabled);
                m_spsDevice.WriteRawBytes(data);
            }
        }

        public bool EnableFireRelay(bool isEnabled)
        {
            bool isEnabledSuccessfully = false;
            if (IsOpen)
            {
                byte[] data = new byte[3];
                data[0] = 0xA5;
                data[1] = Convert.ToByte(isEnabled);
                data[2] = 0x00;
                isEnabledSuccessfully = m_spsDevice.WriteRawBytes(data);
            }
            return isEnabledSuccessfully;
        }


        #endregion

        private void m_spsDevice_DataReceived(object sender, DataReceivedEventArgs e)
        {
            SPSPanelData panelData = new SPSPanelData(e.Data);
    
            if (panelData != null)
            {
                // Ready only when the drum knob is at Drum1 or Drum2, the arm knob is at Arm, the
                // voltage reading is exactly 0 and firing is not enabled.
                m_isReadyToCalibrate =  (panelData.DrumKnobState == DrumKnobState.Drum1 || panelData.DrumKnobState == DrumKnobState.Drum2)
                                        && panelData.ArmKnobState == ArmKnobState.Arm
                                        && panelData.Voltage == 0
                                        && !panelData.IsFireEnabled;

                this.m_logger.ProcessData(panelData);

                // Points are added only while fire is enabled; on a report with fire off, a run
                // holding more than 10 points (11 or more) is saved.
                if (m_appSettings.IsSpsRecordingEnabled)
                {
                    if (panelData.IsFireEnabled)
                    {
                        // Each firing report adds one point: the signed voltage, and the current
                        // multiplied by 1000.
                        m_viPointsFile.Add(panelData.ActualVoltage, panelData.Amps * 1000);
                    }
                    else if (m_viPointsFile.Count > 10)
                    {
                        // The file will only be saved if the previous data point 
                        // was a complete record of the firing event.
                        m_viPointsFile.Save();
                    }
                }
                
                if (dataReceived != null)
                {
                    // Subscribers receive the raw report arguments, not the parsed panel data.
                    dataReceived(this, e);
                }
            }
        }



        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    if (m_logger != null)
                    {
                        // Disposing the logger writes a Disconnected entry unless the state was
                        // already Disconnected.
                        m_logger.Dispose();
                    }

                    if (m_spsDevice != null)
                    {
                        if (m_spsDevice.IsOpen)
                        {
                            m_spsDevice.Close();
                        }
                        // The handler is detached even when the device was already closed.
                        m_spsDevice.DataReceived -= m_spsDevice_DataReceived;
                    }
                }
                disposed = true;
            }
        }

        #endregion
    }
}
