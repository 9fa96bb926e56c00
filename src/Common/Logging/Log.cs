/*
 * Appends time-stamped lines to one log file in an inPhoto folder under ApplicationData. Init must
 * run first; until then, Info does nothing. A lock makes appends from several threads happen one
 * after another.
 */
using System;
using System.IO;

namespace Mars.Common.Logging
{
    /// <summary>
    /// The program's log: one file in the user's data folder, a time-stamped line per entry.
    /// </summary>
    public static class Log
    {
        private static readonly object syncRoot = new object();

        public static string FileName { get; private set; }

        public static void Init()
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "inPhoto");
            Directory.CreateDirectory(folder);
            FileName = Path.Combine(folder, "inPhoto.log");
        }

        public static void Info(string message)
        {
            // Messages sent before Init are dropped without any error.
            if (FileName == null)
                return;
            lock (syncRoot)
            {
                // Each line is the local time as year-month-day and 24-hour hours:minutes:seconds,
                // a space, the message and a newline.
                File.AppendAllText(FileName, string.Format("{0:yyyy-MM-dd HH:mm:ss} {1}{2}", DateTime.Now, message, Environment.NewLine));
            }
        }
    }
}
