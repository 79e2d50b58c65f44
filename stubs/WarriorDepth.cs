// Stand-in for WarriorDepth, the wrapper of WDBase32.dll, the depth library of the separate
// Warrior 8 Windows product, which cannot be had here. It loads nothing: Start reports failure,
// so the program takes its own "library could not be loaded" path, and the depth reads 0.
namespace Talvevex.CFSoftware
{
    public class WarriorDepth
    {
        /// <summary>
        /// No Warrior installation is registered here.
        /// </summary>
        public static bool GetLibraryFileNameFromRegistry(out string fileName)
        {
            fileName = "";
            return false;
        }

        public bool IsStarted
        {
            get { return false; }
        }

        public float DepthInInches
        {
            get { return 0f; }
        }

        public bool Start(string libraryFileName)
        {
            return false;
        }

        public void Stop()
        {
        }
    }
}
