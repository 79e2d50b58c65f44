/*
 * Holds one block of device memory as it moves from parsed HEX words to bytes on the serial line.
 * The constructor fixes the block's region, start address and sizes. TryStoreWord accepts words
 * that fall inside that range, FlushPayload packs the stored words into the byte payload, and
 * SendBlock writes a header and the payload and then waits for a one-byte reply. The calls must
 * run in that order, because SendBlock sends only what the last FlushPayload packed. A block that
 * never stored a word counts as empty and is skipped, except in the config region.
 */
using System;
using System.Linq;
using System.IO;
using System.IO.Ports;

namespace Talvevex.BootloaderPIC16.Protocol
{
    class MemoryBlock
    {
        /// <summary>
        /// Pause between polls of the port; with ReadAttempts this bounds each reply wait at about
        /// 400 × 10 ms = 4 s.
        /// </summary>
        private const int uploadWaitTimeInMS = 10;
        private const int ReadAttempts = 400;

        /// <summary>
        /// Program and data blocks each span sectorSize × 2 word addresses, while config blocks
        /// span two addresses whatever this value is.
        /// </summary>
        private int sectorSize;
        private int myIndex;
        private uint blockStartAddress;
        /// <summary>
        /// Stays true until TryStoreWord accepts a word; FlushPayload and SendBlock skip empty
        /// blocks, and config blocks send this value as a flag byte.
        /// </summary>
        private bool isEmpty;
        private MemoryRegion myRegion;
        private MemoryType myPICtype;
        /// <summary>
        /// Packed payload that SendBlock sends; the constructor sets its length from the region,
        /// and it stays zero-filled until FlushPayload runs.
        /// </summary>
        private byte[] dataByteArray = null;
        /// <summary>
        /// Word image indexed by address minus blockStartAddress; 1024 entries fit the largest
        /// span, 512 × 2 for a non-Standard program block, and unwritten entries keep 0x00FF.
        /// </summary>
        private UInt16[] dataUI16Array = new UInt16[1024];

        public MemoryBlock(MemoryRegion region, uint startAddr, int index, MemoryType type)
        {
            this.myIndex = index;
            this.myPICtype = type;
            this.myRegion = region;
            this.isEmpty = true;
            // The switch below covers all three regions, so this starting size only remains for a
            // region value outside the enum.
            int size = 96;

            // Only program blocks depend on the device type: Standard gets 32 and any other type
            // 512, while data and config blocks use 16.
            if (this.myRegion == MemoryRegion.Program)
            {
                if (this.myPICtype == MemoryType.Standard)
                    this.sectorSize = BlockSizes.SmallBlockSize;
                else
                    this.sectorSize = BlockSizes.LargeBlockSize;
            }
            else
                this.sectorSize = BlockSizes.TinyBlockSize;

            switch (this.myRegion)
            {
                case MemoryRegion.Program:
                    size = this.sectorSize * 3;
                    // Consecutive program blocks tile the space without gaps: with Standard type,
                    // index 3 starts at 0 + 3 × 32 × 2 = 192 and covers 192..255, and its payload
                    // holds three bytes per word pair, 96 bytes.
                    this.blockStartAddress = startAddr + (uint)(index * this.sectorSize * 2);
                    break;
                case MemoryRegion.Data:
                    size = this.sectorSize * 2;
                    // Data block 2 from base 0x7FF000 starts at 0x7FF000 + 2 × 16 × 2 = 0x7FF040,
                    // and its payload holds two bytes per even word, 32 bytes.
                    this.blockStartAddress = startAddr + (uint)(index * this.sectorSize * 2);
                    break;
                case MemoryRegion.Config:
                    size = 3 * 1;
                    // Each config block covers two addresses, so index 5 from 0xF80000 starts at
                    // 0xF8000A, and its one word pair packs into 3 bytes.
                    this.blockStartAddress = startAddr + (uint)(index * 2);
                    break;
            }

            this.dataByteArray = new byte[size];

            for (int i = 0; i < this.dataUI16Array.Length; i++)
            {
                this.dataUI16Array[i] = 0x00FF;
            }
        }

        /// <summary>
        /// Accepts a word only when its address lies in [blockStartAddress, blockStartAddress +
        /// span) and returns false otherwise, so a caller can try the next block; e.g. Standard
        /// program block 1 (start 64) stores address 70 at index 6 and rejects 128. A repeated
        /// address overwrites the earlier word.
        /// </summary>
        public bool TryStoreWord(uint address, UInt16 data)
        {
            if (address >= blockStartAddress)
            {
                if (this.myRegion == MemoryRegion.Program && blockStartAddress + (this.sectorSize * 2) <= address)
                    return false;
                if (this.myRegion == MemoryRegion.Data && blockStartAddress + (this.sectorSize * 2) <= address)
                    return false;
                if (this.myRegion == MemoryRegion.Config && (blockStartAddress + 2 <= address))
                    return false;

                isEmpty = false;
                dataUI16Array[address - blockStartAddress] = data;
                return true;
            }
            else
            {
                return false;

            }
        }

        /// <summary>
        /// Rebuilds the whole payload from the word image each time it runs; an empty block leaves
        /// its payload untouched.
        /// </summary>
        public void FlushPayload()
        {
            if (isEmpty)
                return;

            switch (this.myRegion)
            {
                case MemoryRegion.Program:
                    // Each word pair becomes three bytes: the high and low byte of the even word,
                    // then the high byte of the odd word, whose low byte is not sent. Words 0xAB12
                    // and 0x3400 give 0xAB, 0x12, 0x34, and an unwritten pair of 0x00FF words
                    // gives 0x00, 0xFF, 0x00.
                    for (int i = 0; i < this.sectorSize; i++)
                    {
                        dataByteArray[0 + (i * 3)] = (byte)(((this.dataUI16Array[0 + (i * 2)]) >> 8) & 0xFF);
                        dataByteArray[1 + (i * 3)] = (byte)((this.dataUI16Array[0 + (i * 2)]) & 0xFF);
                        dataByteArray[2 + (i * 3)] = (byte)(((this.dataUI16Array[1 + (i * 2)]) >> 8) & 0xFF);
                    }
                    break;

                case MemoryRegion.Config:
                    dataByteArray[0] = (byte)(((this.dataUI16Array[0]) >> 8) & 0xFF);
                    dataByteArray[1] = (byte)((this.dataUI16Array[0]) & 0xFF);
                    dataByteArray[2] = (byte)(((this.dataUI16Array[1]) >> 8) & 0xFF);
                    break;

                default:
                    // Data blocks take only the even-indexed words, two bytes each with the high
                    // byte first, so 16 iterations read words 0, 2, … 30 and fill all 32 bytes.
                    for (int i = 0; i < this.sectorSize; i++)
                    {
                        dataByteArray[(i * 2)] = (byte)(((this.dataUI16Array[0 + (i * 2)]) >> 8) & 0xFF);
                        dataByteArray[1 + (i * 2)] = (byte)((this.dataUI16Array[0 + (i * 2)]) & 0xFF);
                    }
                    break;

            };
        }

        /// <summary>
        /// Repeats the whole message, header and payload, until the device answers with the byte
        /// 0x01; any other reply causes a resend, and a missing reply ends the loop through the
        /// IOException from GetByteArrayFromSerialPort.
        /// </summary>
        public void SendBlock(SerialPort serialPort)
        {

            // Config blocks go out even when empty, because their messages carry the empty flag.
            if (isEmpty && this.myRegion != MemoryRegion.Config)
                return;

            byte[] byteRcd = new byte[4];

            do
            {
                switch (this.myRegion)
                {

                    case MemoryRegion.Program:

                        byteRcd[0] = ProgrammerCommands.WriteProgram;
                        // The block start goes out as three bytes, lowest first: 0x7FF040 is sent
                        // as 0x40, 0xF0, 0x7F.
                        byteRcd[1] = (byte)(blockStartAddress & 0xFF);
                        byteRcd[2] = (byte)((blockStartAddress >> 8) & 0xFF);
                        byteRcd[3] = (byte)((blockStartAddress >> 16) & 0xFF);

                        WriteBytesToSerialPort(serialPort, byteRcd, 4);
                        // Sends sectorSize × 3 bytes, which is the whole payload that FlushPayload
                        // packed.
                        WriteBytesToSerialPort(serialPort, this.dataByteArray, this.sectorSize * 3);

                        break;
                    case MemoryRegion.Data:

                        byteRcd[0] = ProgrammerCommands.WriteData;
                        byteRcd[1] = (byte)(blockStartAddress & 0xFF);
                        byteRcd[2] = (byte)((blockStartAddress >> 8) & 0xFF);
                        byteRcd[3] = (byte)((blockStartAddress >> 16) & 0xFF);

                        WriteBytesToSerialPort(serialPort, byteRcd, 4);
                        WriteBytesToSerialPort(serialPort, this.dataByteArray, this.sectorSize * 2);
                        break;
                    case MemoryRegion.Config:

                        // Only the first config block sends the WriteConfig command byte; later
                        // blocks send just the empty flag and the first two packed bytes.
                        // Convert.ToByte turns the flag into 1 when the block is empty and 0
                        // otherwise.
                        if (this.myIndex == 0)
                        {
                            byteRcd[0] = ProgrammerCommands.WriteConfig;
                            byteRcd[1] = Convert.ToByte(this.isEmpty);
                            byteRcd[2] = this.dataByteArray[0];
                            byteRcd[3] = this.dataByteArray[1];

                            WriteBytesToSerialPort(serialPort, byteRcd, 4);
                        }
                        else
                        {
                            // On a Standard-type device the eighth config block sends nothing and
                            // returns without waiting for a reply.
                            if (this.myPICtype == MemoryType.Standard && this.myIndex == 7)
                                return;

                            byteRcd[0] = Convert.ToByte(this.isEmpty);
                            byteRcd[1] = this.dataByteArray[0];
                            byteRcd[2] = this.dataByteArray[1];

                            WriteBytesToSerialPort(serialPort, byteRcd, 3);
                        }
                        break;

                    default:
                        throw new Exception("Unknown memory type");
                }

                // Reuses byteRcd as the reply buffer; only its first byte is overwritten, and the
                // loop test reads that byte.
                GetByteArrayFromSerialPort(serialPort, ref byteRcd, 1);
            }
            while (byteRcd[0] != 0x01);
        }

        /// <summary>
        /// A write exception is passed on to the caller, so the upload ends with its real cause.
        /// </summary>
        private bool WriteBytesToSerialPort(SerialPort serialPort, byte[] bytes, int size)
        {
            bool success = false;
            try
            {
                serialPort.Write(bytes, 0, size);
                success = true;
            }
            catch
            { throw; }

            return success;
        }

        /// <summary>
        /// Polls until at least length bytes are waiting, then reads them into the start of buffer
        /// in one call; a null or closed port counts as zero bytes and so just runs into the
        /// timeout. A short read, or ReadAttempts polls without enough data, throws IOException.
        /// </summary>
        private void GetByteArrayFromSerialPort(SerialPort fromPort, ref byte[] buffer, int length)
        {
            int attempts = 0;
            int numBytesRead = 0;

            /* The system needs some time to respond to a serial request, so we
             * 'wait' a timeout period before sampling.  We sample the serial port up
             * to 'ReadAttempts' times and implement a timeout for the overall
             * function via the iterative loop below.
             */
            for (attempts = 0; attempts < ReadAttempts; attempts++)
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
                System.Threading.Thread.Sleep(uploadWaitTimeInMS);
            }

            // Reaching ReadAttempts means the loop ended without a break, which is the timeout
            // case.
            if (attempts == ReadAttempts)
                throw new System.IO.IOException("Serial IO did not receive the expected number of bytes.");
        }
    }


}
