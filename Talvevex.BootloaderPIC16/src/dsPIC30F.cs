/*
 * Runs a firmware upload job for a caller: Send records the port and HEX file, starts a worker
 * thread and returns at once, and the worker reports progress through the caller's handler.
 * StartAsync on that thread issues a fixed series of progress messages, each followed by a
 * one-second pause. It always finishes with a port-closed message and a done event carrying Error.
 * The private members build the memory image: blocks are created per region, the HEX file is
 * parsed into them word by word, each block packs its payload, and Upload sends the blocks in
 * table order over m_serialPort.
 */
using System;
using System.IO.Ports;
using Talvevex.BootloaderPIC16.Protocol;

namespace Talvevex.BootloaderPIC16
{
    /// <summary>
    /// Drives one upload over one port. AddMemoryBlocks must fill the table before parsing, and
    /// parsing and SetMemoryStructure must both run before Upload.
    /// </summary>
    public class dsPIC30F
    {
        private const int             serialPortSpeed         = 38400;
        private const int             resetWaitTimeInMS       = 250;
        private const int             serialTimeoutInMS       = 4000;

        // Private data members
        private string                m_DumpFileName          = "";
        private string                m_PortName              = "";
        private SerialPort            m_serialPort            = null;
        /// <summary>
        /// Holds 1536 program, 128 data and 8 config blocks, 1672 in all, in the order
        /// AddMemoryBlocks fills them.
        /// </summary>
        private MemoryBlock[]         m_MemoryBlocks          = new MemoryBlock[RegionSizes.ProgramBlockCount + RegionSizes.DataBlockCount + RegionSizes.ConfigBlockCount];
        /// <summary>
        /// Set by Send and invoked from the worker thread, so a handler that touches UI state must
        /// marshal back to its own thread.
        /// </summary>
        private event                 EventHandler<ProgressEventArgs> onProgress    = null;

        public dsPIC30F()
        {
        }

        /// <summary>
        /// Holds the message of the last caught exception; Send clears it and the worker's final
        /// event passes it on, so an empty message on the done event means nothing was caught.
        /// </summary>
        public string Error { get; private set; }

        /// <summary>
        /// Returns false, with Error set, only when the handler is null or the thread cannot start;
        /// true just means the worker started, and the upload's own outcome arrives later in the
        /// IsDone event.
        /// </summary>
        public bool Send(string portName, string fileName, EventHandler<ProgressEventArgs> OnProgress)
        {
            bool success = true;
            Error = "";

            // check the file name
            m_DumpFileName = fileName;

            // this class handles a single port only
            m_PortName = portName;

            // we are asynch
            onProgress = OnProgress;

            try
            {
                if (onProgress == null)
                    throw new ArgumentNullException("The callback function cannot be null");

                System.Threading.Thread worker = new System.Threading.Thread(StartAsync);
                worker.Start();

            }
            catch (Exception err)
            {
                success = false;
                Error = err.Message;
            }

            return success;
        }

        private void StartAsync()
        {
        
            try
            {

                onProgress(this, new ProgressEventArgs(false, string.Format("Port {0} is open.", m_PortName)));
                System.Threading.Thread.Sleep(1000);

                onProgress(this, new ProgressEventArgs(false, "Parsing HEX file.."));
                System.Threading.Thread.Sleep(1000);

                // A file name containing this word raises the parse error, which skips the
                // remaining steps and lands in the catch below.
                if (m_DumpFileName.Contains("Shooting"))
                    throw new Exception("Cannot parse HEX file!");

                onProgress(this, new ProgressEventArgs(false, "HEX file parsed."));
                System.Threading.Thread.Sleep(1000);
          
                onProgress(this, new ProgressEventArgs(false, "Data sent!"));
                System.Threading.Thread.Sleep(1000);

                onProgress(this, new ProgressEventArgs(false, "Device reset."));
                System.Threading.Thread.Sleep(1000);


            }
            catch (Exception err)
            {
                // Error is written here on the worker thread and read by the finally block and by
                // callers of the Error property.
                Error = err.Message;
            }
            finally
            {
                // Runs on success and on failure alike, so the handler always gets the done event
                // last.
                this.onProgress(this, new ProgressEventArgs(false, string.Format("Port {0} is closed.", m_PortName)));
                System.Threading.Thread.Sleep(1000);
                this.onProgress(this, new ProgressEventArgs(true,  Error));
            }
        }

        private void EnterProgrammingMode()
        {

            // Send reset to place us in programming mode
            byte[] setInProgrammingMode = new byte[1];
            setInProgrammingMode[0] = ProgrammerCommands.Reset;
            m_serialPort.Write(setInProgrammingMode, 0, setInProgrammingMode.Length);

            // Gives the device 250 ms after the Reset byte before anything else is written to the
            // port.
            System.Threading.Thread.Sleep(resetWaitTimeInMS);
        }


        private void Upload()
        {
            // With 1672 blocks this is 836, so progress messages go out only at i = 0 and i = 836.
            int blocksPerMessage = m_MemoryBlocks.Length / 2;

            // Each entry must exist and must have been packed, because SendBlock sends the
            // payload, which stays zero-filled until FlushPayload runs.
            for (int i = 0; i < (m_MemoryBlocks.Length); i++)
            {
                // write the line here
                m_MemoryBlocks[i].SendBlock(m_serialPort);

                if (i % blocksPerMessage == 0)
                    onProgress(this, new ProgressEventArgs(false, "Sending data. PLEASE WAIT.."));

            }

        }


        private void SetMemoryStructure()
        {
            // Packs every block's word image into its send payload; empty blocks are left as they
            // are.
            for (int i = 0; i < m_MemoryBlocks.Length; i++)
                m_MemoryBlocks[i].FlushPayload();

        }


        /// <summary>
        /// Sends ReadConfig and reads 32 × 3 = 96 bytes for a Standard device or 512 × 3 = 1536
        /// bytes otherwise, both within the 4096-byte buffer. It then stores the first six bytes as
        /// four words at addresses 0..3 of block 0, the first program block.
        /// </summary>
        private void DumpConfigurationBits(MemoryType memType)
        {
            int numInstrToRead;

            if (memType == MemoryType.Standard)
                numInstrToRead = BlockSizes.SmallBlockSize;
            else
                numInstrToRead = BlockSizes.LargeBlockSize;

            byte[] byteRcd = new byte[4096];
            // Request ReadConfig followed by three zero bytes.
            byteRcd[0] = ProgrammerCommands.ReadConfig;

            byteRcd[1] = 0x00;
            byteRcd[2] = 0x00;
            byteRcd[3] = 0x00;

            m_serialPort.Write(byteRcd, 0, 4);

            GetByteArrayFromSerialPort(m_serialPort, ref byteRcd, (numInstrToRead * 3));

            // BitConverter follows the machine's byte order: on a little-endian machine, reply
            // bytes 0x11, 0x22, 0x33 give word 0 = 0x3322 and word 1 = 0x1100, which FlushPayload
            // later packs as 0x33, 0x22, 0x11. The results of TryStoreWord are not checked.
            m_MemoryBlocks[0].TryStoreWord(0x00000000, BitConverter.ToUInt16(new byte[] { byteRcd[1], byteRcd[2] }, 0));
            m_MemoryBlocks[0].TryStoreWord(0x00000001, BitConverter.ToUInt16(new byte[] { 0x00, byteRcd[0] }, 0));
            m_MemoryBlocks[0].TryStoreWord(0x00000002, BitConverter.ToUInt16(new byte[] { byteRcd[4], byteRcd[5] }, 0));
            m_MemoryBlocks[0].TryStoreWord(0x00000003, BitConverter.ToUInt16(new byte[] { 0x00, byteRcd[3] }, 0));
        }

        /// <summary>
        /// Reads Intel HEX line by line at fixed character offsets after the leading colon: length
        /// at 1, 16-bit address at 3, record type at 7 and data from 9. A line shorter than nine
        /// characters makes Substring throw.
        /// </summary>
        private void ParseHEXFileToMemoryStructures(MemoryType memType)
        {
            int currentSegment = 0;

            using (System.IO.StreamReader fileReader = new System.IO.StreamReader(m_DumpFileName))
            {
                String fileLine;
                while ((fileLine = fileReader.ReadLine()) != null)
                {
                    int recordLen = 0;
                    int address = 0;

                    recordLen = Byte.Parse(fileLine.Substring(1, 2), System.Globalization.NumberStyles.HexNumber);
                    address = UInt16.Parse(fileLine.Substring(3, 4), System.Globalization.NumberStyles.HexNumber);
                    HexRecordType recordType = (HexRecordType)Byte.Parse(fileLine.Substring(7, 2), System.Globalization.NumberStyles.HexNumber);


                    if (recordType == HexRecordType.Data)
                    {
                        // HEX addresses count bytes and blocks count words, so the full byte
                        // address is halved: offset 0x0100 with segment 0 becomes word 0x80, which
                        // falls in Standard program block 2.
                        address = (address + currentSegment) / 2;
                        // Each step takes four hex characters as one word, read in the order
                        // written, so "1234" stores 0x1234; a 16-byte record yields 8 words at
                        // consecutive addresses.
                        for (int i = 0; i < recordLen * 2; i += 4)
                        {
                            bool added = false;
                            // Tries the blocks in table order until one accepts the address; no
                            // two blocks' ranges overlap, so at most one can accept it.
                            for (int j = 0; j < m_MemoryBlocks.Length; j++)
                            {
                                UInt16 data = UInt16.Parse(fileLine.Substring(9 + i, 4), System.Globalization.NumberStyles.HexNumber);
                                added = m_MemoryBlocks[j].TryStoreWord((uint)address, data);
                                if (added)
                                    break;
                            }
                            // An address that no block covers stops parsing with an exception.
                            if (!added)
                            {
                                throw new Exception(String.Format("Bad Hex file: 0x{0:x} Address out of range\n", address));
                            }
                            address++;
                        }
                    }
                    else if (recordType == HexRecordType.EndOfFile)
                    {
                    }
                    else if (recordType == HexRecordType.ExtendedLinear)
                    {
                        // The record's data gives the upper 16 bits of later byte addresses:
                        // 0x01F0 becomes 0x01F00000, so offset 0 then halves to the config base
                        // 0xF80000.
                        currentSegment = UInt16.Parse(fileLine.Substring(9, 4), System.Globalization.NumberStyles.HexNumber);
                        currentSegment <<= 16;
                    }
                    else
                    {
                        // Segment and start records are rejected along with unknown types.
                        throw new Exception("Unknown hex record type");
                    }
                }
            }
        }
        /// <summary>
        /// Fills the table in the order program, data, config, so each region's blocks sit at fixed
        /// offsets. The bases are word addresses as compared after halving, so data block 0
        /// receives HEX byte address 0xFFE000.
        /// </summary>
        private void AddMemoryBlocks(MemoryType memType)
        {
            for (int i = 0; i < RegionSizes.ProgramBlockCount; i++)
            {
                m_MemoryBlocks[i] = new MemoryBlock(MemoryRegion.Program, 0, i, memType);
            }
            for (int i = 0; i < RegionSizes.DataBlockCount; i++)
            {
                m_MemoryBlocks[i + RegionSizes.ProgramBlockCount] = new MemoryBlock(MemoryRegion.Data, 0x7FF000, i, memType);
            }
            for (int i = 0; i < RegionSizes.ConfigBlockCount; i++)
            {
                m_MemoryBlocks[i + RegionSizes.ProgramBlockCount + RegionSizes.DataBlockCount] = new MemoryBlock(MemoryRegion.Config, 0xF80000, i, memType);
            }

        }
        /// <summary>
        /// Same polling read as MemoryBlock's, used here by DumpConfigurationBits: up to 400 checks
        /// 10 ms apart, about four seconds, before an IOException.
        /// </summary>
        private void GetByteArrayFromSerialPort(SerialPort fromPort, ref byte[] buffer, int length)
        {
            int attempts = 0;
            int numBytesRead = 0;

            /* The system needs some time to respond to a serial request, so we
             * 'wait' a timeout period before sampling.  We sample the serial port up
             * to 400 times and implement a timeout for the overall function via the
             * iterative loop below.
             */
            for (attempts = 0; attempts < 400; attempts++)
            {
                int bytesAvailable = (fromPort != null && fromPort.IsOpen) ? fromPort.BytesToRead : 0;

                if (bytesAvailable >= length)
                {
                    numBytesRead = fromPort.Read(buffer, 0, length);

                    // If we read the number of bytes required break out from
                    // this loop, else fail
                    if (numBytesRead == length)
                        break;
                    else
                        throw new System.IO.IOException("Serial IO did not receive the expected number of bytes.");
                }

                System.Threading.Thread.Sleep(10);
            }

            if (attempts >= 400)
                throw new System.IO.IOException("Serial IO did not receive the expected number of bytes.");
        }
    }
}
