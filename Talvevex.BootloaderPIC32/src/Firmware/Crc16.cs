/*
 * Computes a 16-bit CRC over a byte array, feeding each byte through a 16-entry lookup table as
 * two 4-bit nibbles.
 */
namespace Firmware
{
    internal static class Crc16
    {
        private static ushort[] Table = new ushort[] { 0x0000, 0x1021, 0x2042, 0x3063, 0x4084, 0x50A5, 0x60C6, 0x70E7, 0x8108, 0x9129, 0xA14A, 0xB16B, 0xC18C, 0xD1AD, 0xE1CE, 0xF1EF };

        public static ushort Compute(byte[] data)
        {
            // Starts from zero, so an empty array returns 0.
            ushort crc = 0;
            ushort index = 0;

            for (int i = 0; i < data.Length; i++)
            {
                // High nibble first: the top four CRC bits XOR the nibble pick the entry, merged
                // with the shifted CRC.
                index = (ushort)((crc >> 12) ^ ((data[i] >> 4) & 0x0F));
                crc = (ushort)(Table[index & 0x0F] ^ (crc << 4));
                index = (ushort)((crc >> 12) ^ (data[i] & 0x0F));
                crc = (ushort)(Table[index & 0x0F] ^ (crc << 4));
            }

            return crc;
        }
    }
}
