/*
 * Carries one progress report: IsDone marks Send's final event, Percentage is -1 for plain status
 * messages, and Message holds status or error text.
 */
using System;

namespace Talvevex.BootloaderPIC32
{
    public class ProgressEventArgs:EventArgs
    {
        public ProgressEventArgs(bool isDone, int percentage,string message)
        {
            IsDone = isDone;
            Percentage = percentage;
            Message = message;
        }


        public bool IsDone { get; private set; }
        public string Message { get; private set;}
        public int Percentage { get; private set; }

    }
}
