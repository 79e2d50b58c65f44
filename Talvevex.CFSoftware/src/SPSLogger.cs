/*
 * Keeps an encrypted log of a panel's connection changes and data packets, writing only when
 * something changes. SetState logs each change of connection state and clears the remembered
 * packet, so the next ProcessData call logs a full snapshot; after that, ProcessData logs only
 * packets whose fields differ from the stored copy.
 */
using System;
using Talvevex.GenericHIDUSB;
namespace Talvevex.CFSoftware
{
    public class SPSLogger : IDisposable
    {
        #region Member Data

        bool disposed;
        /// <summary>
        /// A copy of the last logged packet that this class owns, made through the copy constructor
        /// rather than kept as the caller's object; null means the next packet is logged in full.
        /// </summary>
        SPSPanelData m_lastPanelDataPacket;
        LogEncryptor m_encryptedLog = new LogEncryptor();

        public enum ConnectionState { Disconnected, Connected, StaleData, }
        /// <summary>
        /// Starts as Disconnected, the enum's default value, so a first SetState(Disconnected)
        /// writes nothing.
        /// </summary>
        ConnectionState m_connectionState;

        #endregion

        public SPSLogger()
        {

        }

        ~SPSLogger()
        {
            Dispose(false);
        }

        public void SetState(ConnectionState state)
        {
            if (m_connectionState != state)
            {
                m_connectionState = state;
                m_lastPanelDataPacket = null;

                m_encryptedLog.Log(String.Format("{0} - {1}", state.ToString(), FileManager.Version));
            }
        }

        public void LogMessage(string text)
        {
            m_encryptedLog.Log(text);
        }

        public void ProcessData(SPSPanelData panelData)
        {
            if (panelData != null)
            {
                if (m_lastPanelDataPacket == null)
                {
                    m_lastPanelDataPacket = new SPSPanelData(panelData);
                    m_encryptedLog.Log(m_lastPanelDataPacket.ToString());
                }
                else
                {
                    // Uses the overloaded operator, which compares field by field, so a new packet
                    // object with identical readings is not logged again.
                    if (m_lastPanelDataPacket != panelData)
                    {
                        m_lastPanelDataPacket.Update(panelData);
                        m_encryptedLog.Log(m_lastPanelDataPacket.ToString());
                    }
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
                    if (m_encryptedLog != null)
                    {
                        // Logs the Disconnected state before the encryptor is disposed, because
                        // SetState writes through it; if the state is already Disconnected,
                        // nothing is written.
                        SetState(SPSLogger.ConnectionState.Disconnected);
                        m_encryptedLog.Dispose();
                    }
                }
                disposed = true;
            }
        }


        #endregion
    }

}
