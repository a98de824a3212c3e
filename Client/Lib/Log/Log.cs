/*
 * Each level method funnels into Write, which appends one entry per call while holding a lock on
 * the shared path string. Threads of this process therefore don't interleave their writes.
 * File.AppendAllText creates the file when it is missing.
 */
using System;
using System.IO;

namespace Lib.Log
{
    /// <summary>
    /// Writes the program's log lines to Client.log beside the program.
    /// </summary>
    public static class Log
    {
        public static readonly string FilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Client.log");

        public static void Info(string message, Exception ex = null)
        {
            Write("INFO", message, ex);
        }

        public static void Error(string message, Exception ex)
        {
            Write("ERROR", message, ex);
        }

        public static void Error(string source, string message, Exception ex)
        {
            Write("ERROR", source + " " + message, ex);
        }

        private static void Write(string level, string message, Exception ex)
        {
            lock (FilePath)
            {
                // An exception's text follows the message after a space and can span several
                // lines; the three-argument Error puts the source before the message.
                File.AppendAllText(FilePath, string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} {1} {2}{3}{4}", DateTime.Now, level, message, ex == null ? "" : " " + ex, Environment.NewLine));
            }
        }
    }
}
