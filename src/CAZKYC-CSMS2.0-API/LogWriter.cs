/*
 * Both Exception overloads reduce to the string overload. There, one lock makes appends from
 * concurrent threads in this process take turns, so lines never interleave.
 */
using System;
using System.IO;

namespace OBREREX.Logs
{
    // Appends each message, with its time, to a log file beside the program
    public static class LogWriter
    {
        public static string LogFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CAZKYC-CSMS2.0-API.log");
        private static object locker = new object();

        public static void Log(Exception ex)
        {
            WriteLog(ex.ToString());
        }

        public static void WriteLog(Exception ex)
        {
            WriteLog(ex.ToString());
        }

        public static void WriteLog(string message)
        {
            lock (locker)
            {
                // The stamp uses local time and a month abbreviation; a failing append throws to
                // the caller.
                File.AppendAllText(LogFile, DateTime.Now.ToString("dd-MMM-yyyy HH:mm:ss") + " " + message + Environment.NewLine);
            }
        }
    }
}
