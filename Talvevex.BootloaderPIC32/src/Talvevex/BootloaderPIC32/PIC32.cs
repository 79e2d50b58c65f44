/*
 * Drives a USB HID bootloader through one full programming run: Send connects, reads the boot
 * version, erases flash, streams HEX records and then compares a target-side CRC with one derived
 * from the file. Each request is built by formatToSend as the command byte, a payload, a
 * little-endian CRC16 and DLE escaping, all wrapped in SOH and EOT. Replies arrive asynchronously:
 * OnDataReceived stores the report and raises a flag that WaitForResponse polls. ExtractTargetData
 * then unescapes that reply and accepts it only when its CRC matches. The steps run in order and
 * stop at the first failure, and status goes to the host through the callback given to the
 * constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.IO;
using Talvevex.GenericHIDUSB;


namespace Talvevex.BootloaderPIC32
{
    /// <summary>
    /// One device object and one HEX reader live as long as this instance; Connect closes the
    /// device before opening it, so every Send starts from a newly opened handle.
    /// </summary>
    public class PIC32
    {

        // VID and PID for the USB device to connect to
        const int _usbVid = 0x26cc;
        const int _usbPid = 0x0001; 
        /// <summary>
        /// Number of HEX records asked of the reader for each PROGRAM_FLASH frame; the frame grows
        /// with escaping and CRC.
        /// </summary>
        const int HEX_RECORDS_PER_PACKET = 10; 
        //
        // USB related/private members
        //
        bool IS_VALID = false;
        /// <summary>
        /// Set by OnDataReceived and cleared by WaitForResponse once seen; each command also clears
        /// it before writing so an earlier reply is not taken as the answer.
        /// </summary>
        bool IS_TARGET_DATA_READY;

        /// <summary>
        /// Last received report without its leading byte; reset to null before each command so
        /// ExtractTargetData fails instead of re-reading an old reply.
        /// </summary>
        byte[] TargetDataBuffer = null;
        HIDUSBDevice Device = null;
        Firmware.HexFileReader HexReader = null;

        //
        // Two public properties
        //
        public string Error { get; private set; }
        public string HexFileName { get; set; }
        /// <summary>
        /// Filled by formatToSend from HexReader.ReadImage when building READ_CRC and read back by
        /// Verify, which compares only its low 16 bits.
        /// </summary>
        uint expectedCrc;
        //
        // One event for notifying host app of the progress
        //
        private event EventHandler<ProgressEventArgs> OnProgress;

        //
        // One enum type for holding all boot loader commands
        enum BootloaderCommand : byte
        {
           
            /// <summary>
            /// Each value is the first byte of a request frame, and a valid reply must start with
            /// the same byte.
            /// </summary>
            READ_BOOT_INFO = 1,
            ERASE_FLASH = 2,
            PROGRAM_FLASH = 3,
            READ_CRC = 4,
            JMP_TO_APP = 5,
        }

        /// <summary>
        /// SOH opens a frame and EOT closes it; DLE goes before any inner byte equal to one of the
        /// three so the receiver reads it as data.
        /// </summary>
        private static class FrameMarkers
        {
            public const byte SOH = 0x01;
            public const byte EOT = 0x04;
            public const byte DLE = 0x10;
        }

        //
        // Public Constructor
        //
        public PIC32(EventHandler<ProgressEventArgs> OnProgress)
        {
            // The device is only created here; it is opened later by Connect, while the reply
            // handler stays attached until ShutDown.
            Device = new HIDUSBDevice(_usbVid, _usbPid);
            if (Device != null) Device.DataReceived += new EventHandler<DataReceivedEventArgs>(OnDataReceived);
            HexReader = new Firmware.HexFileReader();            
            this.OnProgress = OnProgress;
        }

        //
        // Connect method
        //
        private bool Connect()
        {
            bool result = false;
            if (Device != null)
            {
                // Closing first drops any handle still open from an earlier attempt before Open is
                // tried.
                Device.Close();
                result = Device.Open();
            }
            
            if (!result)
                Error = "Unable to connect to the device. Make sure that the USB cable is plugged in, and that the device is in Bootloader mode. Follow the instructions and try again.";

            // A percentage of -1 marks a plain status message; only LoadHex reports a real
            // percentage.
            if (OnProgress != null) OnProgress(this, new ProgressEventArgs(false, -1, result ? "Device connected" : Error));
            return result;                        
        }

        //
        // Disconnect method
        //
        private bool Disconnect()
        {
            bool result = false;

            if (Device != null)
            {
                Device.Close();
                // Success is judged by the device reporting itself closed after Close.
                result = !Device.IsOpen;
            }
            if (!result) Error = "Unable to disconnect from the device.";
            return result;
        }



        //
        // EraseFlash method
        //
        private bool EraseFlash()
        {
            bool isSuccess = false;
            // Clearing the flag and buffer before writing ensures the wait below sees only the
            // reply to this command.
            IS_TARGET_DATA_READY = false;
            TargetDataBuffer = null;

            byte[] bytes;

            if (formatToSend(BootloaderCommand.ERASE_FLASH, out bytes))
            {
                if (Device.WriteRawBytes(bytes))
                {
                    Device.ReadData();
                    // Blocks until OnDataReceived has stored a report.
                    WaitForResponse();
                    
                    // ERASE_FLASH carries no payload; success needs a CRC-valid reply whose first
                    // byte echoes the command.
                    isSuccess = ExtractTargetData(out bytes) && bytes[0] == (byte)BootloaderCommand.ERASE_FLASH; 
                }
            }

            if (!isSuccess) Error = BootloaderCommand.ERASE_FLASH.ToString() + " failed.";
            if (OnProgress != null) OnProgress(this,new ProgressEventArgs(false,-1,isSuccess ? "Flash erased" : Error));
            return isSuccess;
        }

        private bool Verify()
        {
            bool isSuccess = false;
            byte[] bytes;
            
            

            // The file must be open because building the READ_CRC frame asks the reader for the
            // image address, length and CRC.
            if (HexReader.Open(HexFileName))
            {
                expectedCrc = 0x00;
                IS_TARGET_DATA_READY = false;
                TargetDataBuffer = null;

                if (formatToSend(BootloaderCommand.READ_CRC, out bytes))
                {
                    if (Device.WriteRawBytes(bytes))
                    {
                        Device.ReadData();
                        WaitForResponse();
                        // Reply layout is the command byte, then the CRC low byte, then the high
                        // byte; for expectedCrc 0x1234 the target must answer 04 34 12.
                        isSuccess = ExtractTargetData(out bytes) && 
                            bytes[0] == (byte)BootloaderCommand.READ_CRC && 
                            bytes[1] == (byte)(expectedCrc & 0xff) && 
                            bytes[2] == (byte)((expectedCrc >> 8)&0xff);
                    }
                }
      
               
                HexReader.Close();
            }
            
            // The prefix is put in front of any message already in Error, so an earlier cause is
            // kept.
            if (!isSuccess) Error = BootloaderCommand.READ_CRC.ToString() + " failed. " + Error;
            if (OnProgress != null) OnProgress(this, new ProgressEventArgs(false, -1, isSuccess ? "Verification successful" : Error));
            
            return isSuccess;
        }

        //
        // GetBootInfo method
        // 
        private bool GetBootInfo(out int major, out int minor)
        {
            bool isSuccess = false;
            major = minor = 0;
            IS_TARGET_DATA_READY = false;
            TargetDataBuffer = null;

            byte[] bytes;
            string message;

            if (formatToSend(BootloaderCommand.READ_BOOT_INFO, out bytes))
            {
                if (Device.WriteRawBytes(bytes))
                {
                    Device.ReadData();
                    WaitForResponse();
                    
                    isSuccess = ExtractTargetData(out bytes) && bytes[0] == (byte)BootloaderCommand.READ_BOOT_INFO;

                    if (isSuccess)
                    {
                        // Bytes 1 and 2 of the reply are the version; a reply starting 01 02 05
                        // gives 2.5.
                        major = bytes[1];
                        minor = bytes[2];
                    }
                }
            }

            if (!isSuccess) Error = BootloaderCommand.READ_BOOT_INFO.ToString() + " failed.";
            if (OnProgress != null)
            {
                message = string.Format("Targer Bootloader Version: {0}.{1}", major, minor);
                OnProgress(this, new ProgressEventArgs(false, -1, isSuccess ? message : Error));
            }
            return isSuccess;
            
        }
        

        /// <summary>
        /// Polls the ready flag about once per millisecond until OnDataReceived sets it.
        /// </summary>
        private void WaitForResponse()
        {
            while (!IS_TARGET_DATA_READY)
                Thread.Sleep(1);

            // Cleared at once so the next wait needs a new report.
            IS_TARGET_DATA_READY = false;
        }

        /// <summary>
        /// Writes a frame in chunks one byte shorter than the output report length; with a length
        /// of 65, a 150-byte frame goes out as 64, 64 and 22 bytes.
        /// </summary>
        private bool SendHexData(byte[] data)
        {
            bool isSuccess = false;
            int remainingBytes = data.Length;
            int offset = 0;
           
            while (remainingBytes > 0)
            {
                int length = Math.Min(Device.OutputReportByteLength-1, remainingBytes);
                byte[] packet = new byte[length];
                Array.Copy(data, offset, packet, 0, length);
                offset += length;

                isSuccess = Device.WriteRawBytes(packet);
                // A failed write zeroes the remaining count, ending the loop with isSuccess false.
                remainingBytes = isSuccess ? remainingBytes - length : 0;
            }

            // Empty data skips the loop and returns false.
            return isSuccess ? remainingBytes == 0 : false ;
        }

        private bool LoadHex()
        {
            bool isSuccess = false;
            byte[] bytes;
            double fraction;
            int percentage;

            if (HexReader.Open(HexFileName))
            {

                // Let the host app know about progress
                if (OnProgress != null) OnProgress(this, new ProgressEventArgs(false,-1,"HEX file opened"));
                // Loops until the reader yields no more records; a file with no records leaves
                // isSuccess false, so LoadHex then fails.
                while (formatToSend(BootloaderCommand.PROGRAM_FLASH, out bytes))
                {
                    IS_TARGET_DATA_READY = false;
                    TargetDataBuffer = null;

                    // A failed write gets no reply, so the wait and the reply check run only
                    // after a good write.
                    isSuccess = SendHexData(bytes);

                    if (isSuccess)
                    {
                        Device.ReadData();
                        WaitForResponse();

                        isSuccess = ExtractTargetData(out bytes) && bytes[0] == (byte)BootloaderCommand.PROGRAM_FLASH;
                    }

                    if (!isSuccess)
                    {
                        // The device's error text is used even when the write succeeded and the
                        // reply was rejected.
                        Error = Device.Error;
                        break;
                    }
                    

                    // Let the host app know about progress
                    if (OnProgress != null)
                    {
                        fraction = (double)HexReader.CurrentLineNo / HexReader.TotalLines;
                        percentage = (int)(fraction * 100);
                        OnProgress(this, new ProgressEventArgs(false, percentage, ""));
                    }

                    
                }
               

                HexReader.Close();
            }
            else Error = "Unable to open " + HexFileName;

            if (isSuccess)
            {
                if (OnProgress != null) OnProgress(this, new ProgressEventArgs(false, -1, "Programming completed"));
            }
            else Error = BootloaderCommand.PROGRAM_FLASH.ToString() + " failed. " + Error;
            
            return isSuccess;
        }

        //
        // Write to device
        //
        public void Send()
        {
            // Both are reset so a result from an earlier run cannot leak into this one.
            Error = "";
            IS_VALID = false;

            if (File.Exists(HexFileName))
            {
                try
                {
                    if (Connect())
                    {
                        // && stops at the first failing step, so nothing is erased unless the boot
                        // info reply is valid and nothing is verified unless every record was
                        // accepted; the version numbers are only reported, not checked.
                        IS_VALID = GetBootInfo(out int major, out int minor) &&
                        EraseFlash() &&
                        LoadHex() &&
                        Verify();
                    }
                }
                catch (Exception exception)
                {
                    IS_VALID = false;
                    Error = exception.Message;
                }
                finally
                {
                    // Runs even after an exception so the HID handle and the HEX file are
                    // released.
                    HexReader.Close();
                    // Runs even after an exception, so the device is always closed.
                    Disconnect();
                }
            }              
            else Error = "File not found.";

            // The final event has IsDone set, and its message is Error, which is empty after a
            // successful run.
            if (OnProgress != null) OnProgress(this,new ProgressEventArgs(true,-1,Error));
        }

        //
        // OnDataReceived handler
        //
        private void OnDataReceived(object sender, DataReceivedEventArgs e)
        {
            // The first byte of the report is dropped and the rest is kept as the framed reply.
            TargetDataBuffer = new byte[(e.Data.Length - 1)];
            Array.Copy(e.Data, 1, TargetDataBuffer, 0, TargetDataBuffer.Length);
            // The flag is set last so the buffer is in place when WaitForResponse returns.
            IS_TARGET_DATA_READY = true;

        }

        
        //
        // Format a bulk of data to be send to the device
        //
        private bool formatToSend(BootloaderCommand cmd, out byte[] toSend)
        {
            
            bool result = true;
            toSend = null;
            List<byte> frame = new List<byte>();
            frame.Add((byte)cmd);
            List<byte> hexBytes;
            uint startAddress, length;

            switch (cmd)
            {
                case BootloaderCommand.PROGRAM_FLASH:
                    // Asks for up to HEX_RECORDS_PER_PACKET records; zero records means the end of
                    // the file, and false with no frame ends LoadHex's loop.
                    result = (HexReader.ReadBytes(HEX_RECORDS_PER_PACKET, out hexBytes) > 0);
                    if (result)
                        frame.AddRange(hexBytes);
                    else frame.Clear();
                    break;
                case BootloaderCommand.ERASE_FLASH:
                    break;
                case BootloaderCommand.READ_CRC:
                    startAddress = length = 0x00;
                    // If ReadImage fails the address bytes are still added, but result is false so
                    // no frame is sent.
                    result = HexReader.ReadImage(out startAddress, out length, out expectedCrc);
                   
                    // Start address and image length go out little-endian, 4 bytes each.
                    frame.Add((byte)startAddress);
                    frame.Add((byte)(startAddress >> 8));
                    frame.Add((byte)(startAddress >> 16));
                    frame.Add((byte)(startAddress >> 24));
                    frame.Add((byte)length);
                    frame.Add((byte)(length >> 8));
                    frame.Add((byte)(length >> 16));
                    frame.Add((byte)(length >> 24));

                    break;
                default:
                    break;
            }

            if (result)
            {
                // The CRC covers the command and payload before escaping and is appended low byte
                // first, so escaping also applies to the CRC bytes.
                ushort crc = Firmware.Crc16.Compute(frame.ToArray());
                frame.Add((byte)crc);
                frame.Add((byte)(crc >> 8));

                // Inserting DLE shifts the marker byte to i+1, and i++ skips past it so it is not
                // escaped again; 03 10 AB becomes 03 10 10 AB.
                for (int i = 0; i < frame.Count; i++)
                {
                    switch (frame[i])
                    {
                        case FrameMarkers.SOH:                        
                        case FrameMarkers.EOT:                   
                        case FrameMarkers.DLE:           
                            frame.Insert(i, FrameMarkers.DLE);
                            i++;
                            break;
                        default:
                            break;
                    }
                }

                // SOH and EOT are added after escaping so they stay the only unescaped markers in
                // the frame.
                frame.Insert(0, FrameMarkers.SOH);
                frame.Insert(frame.Count, FrameMarkers.EOT);
                toSend = frame.ToArray();
            }
            return result;

        }


        /// <summary>
        /// Rebuilds the reply from the stored report: an unescaped SOH restarts the frame, DLE
        /// makes the next byte literal, and an unescaped EOT ends the frame and checks its CRC.
        /// </summary>
        private bool ExtractTargetData(out byte[] raw)
        {
            raw = null;
            if (TargetDataBuffer != null)
            {
                bool escaped = false;
                List<byte> frame = new List<byte>();
                // Stops at the first frame whose CRC matches; a frame that fails the check leaves
                // raw null and scanning goes on.
                for (int i = 0; (i < TargetDataBuffer.Length) && (raw == null); i++)
                {
                    switch (TargetDataBuffer[i])
                    {
                        case FrameMarkers.SOH:
                            if (escaped)
                            {
                                frame.Add(TargetDataBuffer[i]);
                                escaped = false;
                            }
                            else frame.Clear();
                            break;
                        case FrameMarkers.EOT:
                            if (escaped)
                            {
                                frame.Add(TargetDataBuffer[i]);
                                escaped = false;
                            }
                            else
                            {
                                uint crc;
                                ushort testCRC;
                                // The last byte is the CRC high byte and the one before it the low
                                // byte, matching the order formatToSend writes.
                                crc = ((uint)frame[frame.Count - 1] << 8) & 0xFF00;
                                crc |= frame[(frame.Count - 2)] & 0xffu;
                                // The CRC is computed over everything before the two CRC bytes,
                                // including the command byte.
                                List<byte> crcBytes = frame.GetRange(0, (frame.Count - 2));
                                testCRC = Firmware.Crc16.Compute(crcBytes.ToArray());

                                // accept the frame only if the CRC matches
                                if (testCRC == crc) raw = frame.ToArray();

                            }
                            break;
                        case FrameMarkers.DLE:
                            if (escaped)
                            {
                                frame.Add(TargetDataBuffer[i]);
                                escaped = false;
                            }
                            else escaped = true;
                            break;
                        default:
                            frame.Add(TargetDataBuffer[i]);
                            escaped = false;
                            break;
                    }
                }

            }


            return raw != null;
        }

        public void ShutDown()
        {
            // A new delegate for the same method and target compares equal, so this removes the
            // handler added in the constructor.
            Device.DataReceived -= new EventHandler<DataReceivedEventArgs>(OnDataReceived);            
        }
        
    }


}
