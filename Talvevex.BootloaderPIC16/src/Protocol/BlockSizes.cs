/*
 * Sector sizes from which MemoryBlock picks each block's address span and payload length.
 */
namespace Talvevex.BootloaderPIC16.Protocol
{
    static class BlockSizes
    {
        public const int SmallBlockSize = 32;
        public const int LargeBlockSize = 512;
        public const int TinyBlockSize  = 16;
    };

    
}
