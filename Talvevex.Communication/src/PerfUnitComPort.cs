using System;
using System.Net;
using System.Windows.Forms;

namespace Talvevex.Communication
{
    /// <summary>
    /// The port to the Perf board. In this demo edition each 7-byte exchange goes through a
    /// DemoPerfTcpClient to the virtual board on this machine, on the port set in the demo
    /// settings.
    /// </summary>
    public class PerfUnitComPort
    {
        /// <summary>
        /// How many times a command is sent when retries are enabled and no reply comes.
        /// </summary>
        private const int SendRetries = 3;

        /// <summary>
        /// Each read retry stands for 10 ms of waiting, so the default 400 gives the board 4 s.
        /// </summary>
        private const int ReadRetryMillisec = 10;

        private DemoPerfTcpClient m_Client;
        private bool m_IsErrorShown;

        public PerfUnitComPort(string portName)
        {
            PortName = portName;
            IsRetryEnabled = true;
            ReadRetries = 400;
            m_Client = new DemoPerfTcpClient(IPAddress.Loopback.ToString(), 0);
        }

        public string PortName { get; private set; }

        public bool IsRetryEnabled { get; set; }

        public int ReadRetries { get; set; }

        /// <summary>
        /// Set to keep the port from showing its error message boxes.
        /// </summary>
        public bool IsMessageBoxSilent { get; set; }

        /// <summary>
        /// Sends one packet and returns the 7-byte reply, or null when no reply came.
        /// </summary>
        public byte[] SendReceive(byte[] packet)
        {
            byte[] reply = null;
            int tries = IsRetryEnabled ? SendRetries : 1;

            m_Client.ReceiveTimeout = ReadRetries * ReadRetryMillisec;
            for (int i = 0; i < tries && reply == null; i++)
                reply = m_Client.SendReceive(packet);

            // The operator is told once per port; the sequences report every failed command.
            if (reply == null && !IsMessageBoxSilent && !m_IsErrorShown)
            {
                m_IsErrorShown = true;
                MessageBox.Show("The Perf board does not respond on port " + PortName + ".", "Perf Unit Port", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            return reply;
        }

        /// <summary>
        /// Every reply is read within its own exchange, so no bytes are ever left to read here.
        /// </summary>
        public int Read(byte[] buffer, int length)
        {
            return 0;
        }

        /// <summary>
        /// Each exchange opens and closes its own connection, so only the client is let go.
        /// </summary>
        public void Close()
        {
            m_Client = null;
        }

        public void ForcedClose()
        {
            Close();
        }
    }
}
