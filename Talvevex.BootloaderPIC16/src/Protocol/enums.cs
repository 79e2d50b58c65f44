/*
 * Shared constants and enumerations of the upload protocol: Intel HEX record types, how many
 * blocks each memory region gets, the region and device-type selectors, and the single-byte
 * command codes that start a message to the device.
 */
using System;

namespace Talvevex.BootloaderPIC16.Protocol
{

    enum HexRecordType : int
    {
        Data = 0x00,
        EndOfFile = 0x01,
        ExtendedSegment = 0x02,
        StartSegment = 0x03,
        ExtendedLinear = 0x04,
        StartLinear = 0x05

    };

    static class RegionSizes
    {
        /// <summary>
        /// Program blocks come before data blocks, and data blocks before config blocks, in
        /// dsPIC30F's table, so these counts also serve as offsets into it.
        /// </summary>
        public const int ProgramBlockCount = 1536;
        public const int DataBlockCount = 128;
        public const int ConfigBlockCount = 8;

    };

    enum MemoryRegion : int
    {
        Program = 0,
        Data = 1,
        Config = 2

    };


    enum MemoryType : int
    {
        Standard = 0,
        Extended = 1,
        Legacy = 2,
        Reserved = 3
    };

    /// <summary>
    /// A message to the device starts with one of these bytes, followed by a body that depends on
    /// the command, such as a three-byte address.
    /// </summary>
    static class ProgrammerCommands
    {
        public const byte Nop                       = 0x00;
        public const byte Status                    = 0x01;
        public const byte ReadConfig                = 0x02;

        public const byte WriteProgram              = 0x03;
        public const byte Erase                     = 0x04;
        public const byte WriteData                 = 0x05;
        public const byte ReadData                  = 0x06;

        public const byte WriteConfig               = 0x07;

        public const byte Reset                     = 0x08;
        public const byte Version                   = 0x09;

    };
}
