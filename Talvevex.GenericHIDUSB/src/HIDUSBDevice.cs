using System;
using System.Threading;
using HidSharp;

namespace Talvevex.GenericHIDUSB
{
    /// <summary>
    /// A USB HID device picked by vendor and product id, over the HidSharp package. Output
    /// reports carry the report id in byte 0; input reports are handed on through DataReceived,
    /// one at a time by ReadData or continuously while receiving.
    /// </summary>
    public class HIDUSBDevice
    {
        readonly int vid;
        readonly int pid;
        HidStream stream;
        volatile bool isReceiving;

        public event EventHandler<DataReceivedEventArgs> DataReceived;

        public HIDUSBDevice(int vid, int pid)
        {
            this.vid = vid;
            this.pid = pid;
        }

        public string Error { get; private set; }

        public bool IsOpen
        {
            get { return stream != null; }
        }

        public int OutputReportByteLength { get; private set; }

        public bool Open()
        {
            Error = "";
            try
            {
                HidDevice device = DeviceList.Local.GetHidDeviceOrNull(vid, pid);
                if (device == null)
                    Error = string.Format("USB device VID 0x{0:X4} PID 0x{1:X4} not found.", vid, pid);
                else if (device.TryOpen(out stream))
                {
                    stream.ReadTimeout = Timeout.Infinite;
                    OutputReportByteLength = device.GetMaxOutputReportLength();
                }
                else
                    Error = string.Format("Unable to open USB device VID 0x{0:X4} PID 0x{1:X4}.", vid, pid);
            }
            catch (Exception exception)
            {
                Error = exception.Message;
            }
            return IsOpen;
        }

        /// <summary>
        /// Also ends reception: the receiving thread's read fails on the closed stream, and a
        /// later StartReceivingData starts a new one.
        /// </summary>
        public void Close()
        {
            isReceiving = false;
            HidStream s = stream;
            stream = null;
            if (s != null) s.Close();
        }

        public bool WriteRawBytes(byte[] data)
        {
            if (!IsOpen) return false;
            byte[] report = new byte[OutputReportByteLength];
            Array.Copy(data, 0, report, 1, Math.Min(data.Length, report.Length - 1));
            try
            {
                stream.Write(report);
                return true;
            }
            catch (Exception exception)
            {
                Error = exception.Message;
                return false;
            }
        }

        /// <summary>
        /// Reads one input report and raises DataReceived with it.
        /// </summary>
        public bool ReadData()
        {
            HidStream s = stream;
            if (s == null) return false;
            try
            {
                byte[] report = s.Read();
                DataReceived?.Invoke(this, new DataReceivedEventArgs(report));
                return true;
            }
            catch (Exception exception)
            {
                Error = exception.Message;
                return false;
            }
        }

        public void StartReceivingData()
        {
            if (isReceiving) return;
            isReceiving = true;
            Thread receiver = new Thread(() => { while (isReceiving && ReadData()) { } });
            receiver.IsBackground = true;
            receiver.Start();
        }

        public void StopReceivingData()
        {
            isReceiving = false;
        }
    }
}
