using System;
using System.Collections.Generic;
using System.IO;

namespace Firmware
{
    // Usage: Use this class to decode hex files, convert them into image buffers useable by the bootloader host code.

    internal class HexFileReader
    {
        private ulong totalLines;
        private ulong currentLineNo;
        private StreamReader reader = null;

        public HexFileReader()
        {

        }

        public ulong TotalLines
        {
            get { return totalLines; }
            private set { totalLines = value; }
        }

        public ulong CurrentLineNo
        {
            get { return currentLineNo; }
            private set { currentLineNo = value; }
        }

        public bool Open(string path)
        {
            // Opens a StreamReader on the provided *.hex file
            // INPUTS: String path to hex file (Use full file path for maximum compatibility)
            // OUTPUTS: Boolean true if the file contains at least one line and the reader was successfully opened

            bool success = false;
            TotalLines = 0;
            CurrentLineNo = 0;

            try
            {
                string line;

                if (File.Exists(path))
                {
                    reader = new StreamReader(path);

                    // Count the file length in lines first
                    while ((line = reader.ReadLine()) != null)
                    {
                        TotalLines = TotalLines + 1;
                    }

                    // Drop the reader's buffered text before rewinding, or the next ReadLine would
                    // return data from the old position.
                    reader.DiscardBufferedData();
                    reader.BaseStream.Seek(0, SeekOrigin.Begin);
                    // An empty file counts as failure even though the reader stays open and
                    // rewound.
                    success = (TotalLines != 0);
                }
            }

            catch
            {
                // Any I/O failure leaves TotalLines at 0, so callers can't tell a missing file
                // from an empty one.
                success = false;
                TotalLines = 0;
            }

            return success;
        }

        public void Close()
        {
            if (reader != null) reader.Close();
        }

        public int ReadBytes(int lineCount, out List<byte> buffer)
        {
            // Converts a collection of lines from the HEX file into a dynamically sized array
            // INPUTS: Integer number of hex file lines to convert and save into the byte buffer. Note: Some Hex files can have inconsistently lengthed lines!
            // OUTPUTS: Number of converted lines; the buffer holds their bytes

            int converted = 0;
            buffer = new List<byte>();
            byte[] record;

            try
            {
                for (int i = 0; i < lineCount; i++)
                {
                    // Lines that fail to parse are skipped, not counted, so the result can be
                    // lower than lineCount.
                    if (ReadRecord(out record))
                    {
                        buffer.AddRange(record); // Write the converted line's bytes to the buffer
                        converted++;
                    }
                }
            }

            catch
            {
                // Any exception discards every line read so far, not just the bad one.
                converted = 0;
                if (buffer != null) buffer.Clear();
            }

            return converted;
        }

        public bool ReadRecord(out byte[] record)
        {
            // Converts one line from the HEX file into a dynamically sized array
            // INPUTS: None
            // OUTPUTS: Byte array containing the converted ASCII HEX line.

            bool success = false;
            record = null;

            try
            {
                string line = reader.ReadLine();

                // A null line means end of file; an empty line also returns false, which ends
                // ReadImage's loop early.
                if (!(string.IsNullOrEmpty(line)))
                {
                    // A line without a leading colon is thrown to the catch and reported as a
                    // failure, not skipped.
                    if (line[0] == ':')
                    {
                        line = line.Substring(1);
                        // The line counter only advances on a successful parse.
                        if (success = ParseHexBytes(line, out record)) CurrentLineNo = CurrentLineNo + 1;
                    }
                    else throw new Exception();
                }
            }

            catch
            {
                success = false;
                record = null;
            }

            return success;
        }

        private bool ParseHexBytes(string payload, out byte[] bytes)
        {
            bool success = true;

            try
            {
                // An odd-length payload drops its last digit; the record's trailing checksum byte
                // is kept in the array, not verified.
                bytes = new byte[payload.Length / 2];

                string pair;

                for (int i = 0; i < bytes.Length; i++)
                {
                    pair = payload.Substring(i * 2, 2);
                    bytes[i] = byte.Parse(pair, System.Globalization.NumberStyles.HexNumber);
                }
            }

            catch
            {
                success = false;
                bytes = null;
            }

            return success;
        }

        internal bool ReadImage(out uint start /* MEM_ADDR_START */, out uint length /* MEM_LENGTH_BYTES */, out uint crc /* MEM_CRC_CCITT_16 */)
        {
            //  Intel HEX / Extended HEX File Format
            //  ____________________________________
            //  Byte Position	Description
            //  1				Start Code, one character, an ASCII colon ':'.
            //  2–3				Byte count, two hex digits, indicating the number of bytes in the data field.
            //  4–7				Address, four hex digits, representing the 16-bit beginning memory address offset of the data.
            //  8–9				Record type, two hex digits, 00 to 05, defining the meaning of the data field.
            //  10–n			Data, a sequence of n bytes of data, represented by 2n hex digits
            //  n+2				Checksum, two hex digits - the least significant byte of the two's complement of the sum of the values of all fields except fields 1 and 5, ignoring any carry.
            //  ____________________________________

            HexRecord record = new HexRecord();

            bool success = true;
            uint high, low, virtualAddress, offset;
            byte[] line, image;
            int index;
            List<byte> dataBytes, imageList;
            byte[] crcRange;

            // All outputs are zero unless the whole parse succeeds.
            start /* MEM_ADDR_START */ = crc /* MEM_CRC_CCITT_16 */ = length /* MEM_LENGTH_BYTES */ = 0;

            try
            {
                // Fill the entire image buffer with 0xFF because we don't always write to every single byte in the upcoming while() loop
                image = new byte[0x500000];

                for (index = 0; index < image.Length; index++)
                {
                    image[index] = 0xFF;
                }

                record.HighestAddress = 0;
                record.LinearBase = 0;
                record.SegmentBase = 0;
                // Starts at the maximum so the first data record sets it; if none is stored it
                // stays there and the later range copy throws.
                record.LowestAddress = 0xFFFFFFFF;

                while (ReadRecord(out line))
                {
                    record.Length = line[0];
                    record.Type = line[3];
                    dataBytes = new List<byte>(line);
                    // Drops length, address and type bytes; Data still ends with the record
                    // checksum, which is why Array.Copy uses Length instead.
                    dataBytes = dataBytes.GetRange(4, line.Length - 4);
                    record.Data = dataBytes.ToArray();

                    switch (record.Type)
                    {
                        case (byte)RecordType.Data:
                            // Address bytes are big-endian: line[1]=0x12, line[2]=0x34 gives
                            // 0x1234.
                            high = (uint)((line[1] << 8) & 0xFF00);
                            low = (uint)(line[2] & 0x00FF);
                            record.Address = (high | low) & 0xFFFF; // & 0xFFFF precautionary
                            // Both bases are added, but each extended record clears the other, so
                            // at most one is nonzero.
                            record.Address = record.Address + record.LinearBase + record.SegmentBase;
                            // Forces bit 31 so physical addresses like 0x1D000000 become
                            // 0x9D000000 and compare against the boot range.
                            virtualAddress = record.Address | AddressConverter.ToKseg0(record.Address);

                            // Records at or above the boot area are left out of the image and the
                            // bounds.
                            if (virtualAddress < AddressConverter.BootAddressStart)
                            {
                                // HighestAddress is exclusive: a 16-byte record at 0x9D000000
                                // gives 0x9D000010.
                                if ((record.HighestAddress < (virtualAddress + record.Length))) record.HighestAddress = virtualAddress + record.Length;
                                if ((record.LowestAddress > virtualAddress)) record.LowestAddress = virtualAddress;

                                // Addresses below ProgramBase wrap to a huge offset and make
                                // Array.Copy throw.
                                offset = AddressConverter.ToPhysical(virtualAddress);

                                Array.Copy(record.Data, 0, image, offset, record.Length);
                            }
                            break;

                        case (byte)RecordType.ExtendedSegmentAddress:
                            // Segment base is the 16-bit value shifted left 4: 0x1200 becomes
                            // 0x12000.
                            high = (uint)((record.Data[0] << 12) & 0xFF000);
                            low = (uint)((record.Data[1] << 4) & 0xFF0);
                            record.SegmentBase = high | low;
                            record.LinearBase = 0;
                            break;

                        case (byte)RecordType.ExtendedLinearAddress:
                            // Linear base supplies the upper 16 bits: 0x1D00 becomes 0x1D000000.
                            high = (uint)((record.Data[0] << 24) & 0xFF000000);
                            low = (uint)((record.Data[1] << 16) & 0xFF0000);
                            record.LinearBase = high | low;
                            record.SegmentBase = 0;
                            break;

                        default:
                            // Any other record type, EOF included, resets both bases.
                            record.SegmentBase = 0;
                            record.LinearBase = 0;
                            break;
                    }
                }

                // Realign to 4-byte boundaries after importing hex file. Required for writing the image to aligned 32-bit target memory.
                record.LowestAddress = record.LowestAddress - (record.LowestAddress % 4);
                // Rounds up to a multiple of 4: 0x9D000013 becomes 0x9D000014; already aligned
                // values are unchanged.
                record.HighestAddress = record.HighestAddress + ((4 - (record.HighestAddress % 4)) % 4);
                // Alignment can pull in up to three 0xFF fill bytes at each end, which are then
                // part of the CRC.
                length = record.HighestAddress - record.LowestAddress;

                // Setup final consumer variable output values
                start = record.LowestAddress;
                offset = AddressConverter.ToPhysical(record.LowestAddress);

                // Remove padded 0xFF bytes from the consumer in the CRC calculation
                imageList = new List<byte>(image);
                // Only the span from the lowest to the highest written address is checksummed, not
                // the whole buffer.
                crcRange = imageList.GetRange((int)offset, (int)length).ToArray();

                // Compute the CRC-CCITT checksum of the given image file (as raw "file contents" with no offset) for final response to host command
                crc = Crc16.Compute(crcRange);
            }

            catch
            {
                success = false;
            }

            return success;
        }

        internal static class AddressConverter
        {
            // 32-Bit Bootloader MCHP Memory Space Definitions
            public const uint BootAddressStart = 0x9FC00000;
            public const uint ProgramBase = 0x9D000000;

            public static uint ToPhysical(uint address)
            {
                // Relies on unsigned wraparound; inputs below 0x9D000000 give large offsets, not
                // negatives.
                return address - ProgramBase; // Normalize from virtual to physical addressing
            }

            public static uint ToKseg0(uint address)
            {
                return address | 0x80000000; // Map the address into KSEG0 virtual addressing
            }
        }

        /// <summary>
        /// Types 0x03 and 0x05 have no entry and fall to the default branch.
        /// </summary>
        internal enum RecordType : byte
        {
            // Hex file record type definitions
            Data = 0x00, // Data
            EndOfFile = 0x01, // EOF
            ExtendedSegmentAddress = 0x02, // Extended Segment Address
            ExtendedLinearAddress = 0x04, // Extended Linear Address (upper 16 bits)
        }

        internal struct HexRecord
        {
            public byte Length; // Record data byte count
            public uint Address; // Record absolute address
            public uint HighestAddress; // Program memory end boundary tracker
            public uint LowestAddress; // Program memory start boundary tracker
            public byte Type; // Hex file record type
            public byte[] Data; // Record data bytes
            /// <summary>
            /// Never assigned by ReadImage.
            /// </summary>
            public byte Checksum; // Reserved
            public uint SegmentBase; // Extended segment address base
            public uint LinearBase; // Extended linear address base
        }
    }
}
