// Stands in for Telerik UI for WinForms (commercial, not available here): its zip archives, over
// System.IO.Compression. Only the members the GUI calls.
using System;
using System.IO;

namespace Telerik.WinControls.Zip
{
    public class ZipArchive : IDisposable
    {
        internal ZipArchive(System.IO.Compression.ZipArchive archive)
        {
            Archive = archive;
        }

        internal System.IO.Compression.ZipArchive Archive { get; }

        public void Dispose()
        {
            Archive.Dispose();
        }
    }

    public enum ZipArchiveMode { Create }

    /// <summary>Best is System.IO.Compression's Optimal.</summary>
    public enum CompressionLevel { Best }
}

namespace Telerik.WinControls.Zip.Extensions
{
    using Telerik.WinControls.Zip;

    public static class ZipFile
    {
        private const System.IO.Compression.CompressionLevel Best = System.IO.Compression.CompressionLevel.Optimal;

        /// <summary>Creates the archive, replacing a file of that name.</summary>
        public static ZipArchive Open(string path, ZipArchiveMode mode)
        {
            return new ZipArchive(new System.IO.Compression.ZipArchive(File.Create(path), System.IO.Compression.ZipArchiveMode.Create));
        }

        public static void CreateFromDirectory(string sourceDirectoryName, string destinationArchiveFileName, CompressionLevel compressionLevel, bool includeBaseDirectory)
        {
            // The compressionLevel argument is ignored and Optimal is always used, whereas
            // Telerik's method applies the level it is given.
            System.IO.Compression.ZipFile.CreateFromDirectory(sourceDirectoryName, destinationArchiveFileName, Best, includeBaseDirectory);
        }

        public static void CreateEntryFromFile(ZipArchive destination, string sourceFileName, string entryName)
        {
            System.IO.Compression.ZipFileExtensions.CreateEntryFromFile(destination.Archive, sourceFileName, entryName);
        }

        public static void CreateEntryFromFile(ZipArchive destination, string sourceFileName, string entryName, CompressionLevel compressionLevel)
        {
            // Here too the passed level is ignored in favour of Optimal.
            System.IO.Compression.ZipFileExtensions.CreateEntryFromFile(destination.Archive, sourceFileName, entryName, Best);
        }
    }
}
