using System;

namespace Talvevex.GenericHIDUSB
{
    /// <summary>
    /// One input report read from the device; byte 0 is the report id.
    /// </summary>
    public class DataReceivedEventArgs : EventArgs
    {
        public DataReceivedEventArgs(byte[] data)
        {
            Data = data;
        }

        public byte[] Data { get; private set; }
    }
}
