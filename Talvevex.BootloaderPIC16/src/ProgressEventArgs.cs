/*
 * Carries one progress report for an upload: a status message, and whether the upload has
 * finished.
 */
namespace Talvevex.BootloaderPIC16
{
    public class ProgressEventArgs : System.EventArgs
    {
        public ProgressEventArgs(bool isDone, string message = "")
        {
            this.IsDone     = isDone;
            this.Message    = message;
        }

        public bool   IsDone { get; private set; }
        public string Message { get; private set; }
    }
}
