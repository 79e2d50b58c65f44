/*
 * Tests the firmware code directly, without its dialogs: the hex reader on small files written to
 * temp files, and the two bootloader updaters against the virtual board or with no device. The
 * PIC16 updater reports progress through a callback, so its test waits on an event set by the done
 * report.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Firmware;
using Xunit;

namespace GunControl.Tests
{
    public class FirmwareTests
    {
        /// <summary>
        /// Each call writes the lines to a new temp file and returns its path.
        /// </summary>
        static string WriteHex(params string[] lines)
        {
            string path = Path.GetTempFileName();
            File.WriteAllLines(path, lines);
            return path;
        }

        [Fact]
        public void HexReaderPlacesDataUnderExtendedLinearAddress()
        {
            // 0x9D00 linear base; two bytes at 0x0000 and two at 0x0006, so 0xFF fills 0x02..0x05
            string path = WriteHex(":020000049D005D", ":02000000112233", ":02000600445560", ":00000001FF");
            var reader = new HexFileReader();
            Assert.True(reader.Open(path));
            // ReadImage gives the start address, length and CRC of the whole image. The CRC is
            // checked against Crc16 over the bytes with the gap filled, compared as 16 bits.
            Assert.True(reader.ReadImage(out uint start, out uint length, out uint crc));
            reader.Close();

            Assert.Equal(0x9D000000u, start);
            Assert.Equal(8u, length);
            Assert.Equal(Crc16.Compute(new byte[] { 0x11, 0x22, 0xFF, 0xFF, 0xFF, 0xFF, 0x44, 0x55 }), (ushort)crc);
        }

        [Fact]
        public void HexReaderRefusesLineWithoutColon()
        {
            string path = WriteHex("020000049D005D", ":02000000112233");
            var reader = new HexFileReader();
            Assert.True(reader.Open(path));
            // A line without the leading colon fails at once: no record is returned and the line
            // counter stays at zero.
            Assert.False(reader.ReadRecord(out byte[] record));
            Assert.Null(record);
            Assert.Equal(0ul, reader.CurrentLineNo);
            reader.Close();
        }

        [Fact]
        public void Pic16UpdaterReportsEachStepThenDone()
        {
            var messages = new List<Talvevex.BootloaderPIC16.ProgressEventArgs>();
            var done = new ManualResetEventSlim();
            var updater = new Talvevex.BootloaderPIC16.dsPIC30F();
            // Reports may arrive on another thread, so the list is locked. done is set on the
            // IsDone report, and the test waits up to 20 seconds for it. A file with only an end
            // record still goes through the full sequence, ending with an empty done message.
            Assert.True(updater.Send("COM3", WriteHex(":00000001FF"), (s, e) => { lock (messages) messages.Add(e); if (e.IsDone) done.Set(); }));
            Assert.True(done.Wait(20000));

            Assert.Equal(new[] { "Port COM3 is open.", "Parsing HEX file..", "HEX file parsed.", "Data sent!", "Device reset.", "Port COM3 is closed.", "" },
                messages.ConvertAll(m => m.Message));
            Assert.Single(messages, m => m.IsDone);
        }

        [Fact]
        public void Pic32UpdaterWithoutDeviceReportsError()
        {
            var messages = new List<Talvevex.BootloaderPIC32.ProgressEventArgs>();
            // The reports are read right after Send returns. With no device, the last one is a
            // done report whose message equals Error.
            var updater = new Talvevex.BootloaderPIC32.PIC32((s, e) => messages.Add(e));
            updater.HexFileName = WriteHex(":00000001FF");
            updater.Send();

            var last = messages[messages.Count - 1];
            Assert.True(last.IsDone);
            Assert.StartsWith("Unable to connect to the device.", last.Message);
            Assert.Equal(updater.Error, last.Message);
        }
    }
}
