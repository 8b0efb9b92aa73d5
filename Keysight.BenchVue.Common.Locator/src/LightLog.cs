namespace Keysight.BenchVue.Common.Locator
{
    using System;
    using System.IO;

    /// <summary>
    /// The locator's own log: it runs before any other assembly is found, so it writes the file
    /// itself. Each line is appended to Filename, whose folder is created when missing.
    /// </summary>
    public static class LightLog
    {
        private static readonly object syncRoot = new object();

        public static string Filename { get; set; }

        public static void Log(string message)
        {
            lock (syncRoot)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Filename));
                File.AppendAllText(Filename, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff ") + message + Environment.NewLine);
            }
        }
    }
}
