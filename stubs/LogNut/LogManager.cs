// Stand-in for the outside logging library LogNut: only the members this project calls.
// Each entry is appended, with its time, to a log file (LOGNUT_FILE, or LogNut.log in the temp folder).
using System;
using System.IO;

namespace LogNut
{
    public static class LogManager
    {
        private static readonly object sync = new object();

        public static string LogFile { get; set; } =
            Environment.GetEnvironmentVariable("LOGNUT_FILE") ?? Path.Combine(Path.GetTempPath(), "LogNut.log");

        public static void Log(string message) => Write("INFO", message);

        public static void LogError(string message) => Write("ERROR", message);

        public static void LogException(Exception exception) => Write("EXCEPTION", exception?.ToString());

        public static void LogException(string message, Exception exception) => Write("EXCEPTION", message + ": " + exception);

        private static void Write(string level, string message)
        {
            lock (sync)
            {
                try
                {
                    File.AppendAllText(LogFile, $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} [{level}] {message}{Environment.NewLine}");
                }
                catch (IOException)
                {
                    // a log that cannot be written must not stop the program
                }
            }
        }
    }
}
