/*
 * Computes and checks an 8-bit CRC over the first six bytes of a seven-byte command packet, kept
 * in its last byte. MakeCrc runs CalcCrc8bit once per payload byte, using the last array slot as
 * the running register. IsCrcValid recomputes the CRC on a copy and compares it with the received
 * byte.
 */
using System;

namespace Talvevex.Communication
{
    public static class CommandCrc
    {

        public static byte MakeCrc(byte[] array)
        {
            if (array == null)
                throw new ArgumentNullException("array", "Cannot compute the CRC for a null array.");
            if (array.Length != Command.PacketSize)
                throw new ArgumentException("Invalid array size", "array");

            int counter;
            // Seeds the register with 0xFF in the CRC slot itself, so the old CRC value never
            // enters the sum.
            array[Command.PacketSize - 1] = 0xFF;
            for (counter = 0; counter < Command.PacketSize - 1; counter++)
            {
                array[Command.PacketSize - 1] = CalcCrc8bit(8, array[counter], array[Command.PacketSize - 1]);
            }

            return array[Command.PacketSize - 1];

        }



        // calculate a CRC value to be used by CRC calculation functions
        private static byte CalcCrc8bit(int bitCount, byte data, byte crc)
        {
            for (int i = 0; i < bitCount; ++i)
            {
                // Bits go in least significant first; when the low bits of crc and data differ,
                // the shifted register is XORed with 0x8C, e.g. crc 0xFF with data 0x50 becomes
                // 0xF3.
                bool bit = ((crc ^ data) & 1) == 1;
                crc >>= 1;
                data >>= 1;
                if (bit)
                {
                    crc ^= 0x0c;
                    crc |= 0x80;
                }
                else
                    crc &= 0x7f;
            }
            return crc;
        }

        /// <summary>
        /// Checks serial data compared to CRC.
        /// </summary>
        public static bool IsCrcValid(byte[] array)
        {
            bool result = false;

            if (array != null && array.Length == Command.PacketSize)
            {
                // Copy
                var arrayCopy = new byte[Command.PacketSize];
                // Works on a copy because MakeCrc overwrites the received CRC byte.
                array.CopyTo(arrayCopy, 0);

                CommandCrc.MakeCrc(arrayCopy);

                result = (arrayCopy[Command.PacketSize - 1] == array[Command.PacketSize - 1]);
            }

            return result;
        }
    }
}
