using System;
using System.IO;

namespace Talvevex.Communication
{
    public class OperatorLogDoneEventArgs : EventArgs
    {
        public OperatorLogDoneEventArgs(string text)
        {
            Text = text;
        }

        /// <summary>
        /// The line written to the operator log.
        /// </summary>
        public string Text { get; private set; }
    }

    /// <summary>
    /// Writes the operator log &lt;job&gt;.txt and the port-command log &lt;job&gt;.log of the
    /// active tool string, or of the default job folder while no string is open.
    /// </summary>
    public static class Logger
    {
        private static readonly object m_Lock = new object();

        /// <summary>
        /// Raised after each line written to the operator log.
        /// </summary>
        public static event EventHandler<OperatorLogDoneEventArgs> OperatorLogDone;

        /// <summary>
        /// The default job folder, used while no tool string has been opened or saved.
        /// </summary>
        public static string DefaultPath { get; set; }

        /// <summary>
        /// Path and name, without extension, of the active job; set by ToolString, and by the
        /// creation of a job before its search.
        /// </summary>
        public static string JobFileName { get; set; }

        public static void WriteOperator(string source, string message)
        {
            WriteOperator(source + ": " + message);
        }

        public static void WriteOperator(string message)
        {
            string line = TextFormatter.Format("{0:yyyy-MM-dd HH:mm:ss} {1}", DateTime.Now, message);
            Write(".txt", line);
            if (OperatorLogDone != null)
                OperatorLogDone(null, new OperatorLogDoneEventArgs(line));
        }

        public static void WriteOperatorSequenceStart(string name)
        {
            WriteOperator(name, "Start");
        }

        public static void WriteOperatorSequenceEnd(string name)
        {
            WriteOperator(name, "End");
        }

        public static void WriteEmptyLineOperator()
        {
            Write(".txt", "");
            if (OperatorLogDone != null)
                OperatorLogDone(null, new OperatorLogDoneEventArgs(""));
        }

        public static void WritePortCommands(string text)
        {
            Write(".log", TextFormatter.Format("{0:yyyy-MM-dd HH:mm:ss.fff} {1}", DateTime.Now, text));
        }

        /// <summary>
        /// A log that cannot be written is skipped, so logging never stops an operation.
        /// </summary>
        private static void Write(string extension, string line)
        {
            string baseName = JobFileName;
            if (baseName == null && DefaultPath != null)
                baseName = Path.Combine(DefaultPath, "Default");
            if (baseName == null)
                return;

            try
            {
                lock (m_Lock)
                {
                    File.AppendAllText(baseName + extension, line + Environment.NewLine);
                }
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
        }
    }
}
