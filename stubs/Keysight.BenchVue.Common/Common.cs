// Stand-in for the outside platform assembly Keysight.BenchVue.Common (namespace
// Keysight.BenchVue.Common): the exception type, the logger, the per-application folders and the
// safe-invoke helper, as far as this repository's code calls them.
using System;
using System.IO;

namespace Keysight.BenchVue.Common
{
    public class BenchVueException : Exception
    {
        public BenchVueException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// Per-application folders under the user's local application data, created on first use.
    /// </summary>
    public static class Constant
    {
        public static string LocalApplicationDataForApp(string app)
        {
            return Create(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Keysight", "BenchVue", app));
        }

        public static string ExportDirectoryForApp(string app)
        {
            return Create(Path.Combine(LocalApplicationDataForApp(app), "Export"));
        }

        static string Create(string path)
        {
            Directory.CreateDirectory(path);
            return path;
        }
    }

    /// <summary>
    /// Appends time-stamped lines to BenchVue.log in the "Logs" application folder.
    /// </summary>
    public class BenchVueLogger
    {
        static readonly BenchVueLogger instance = new BenchVueLogger();
        readonly object sync = new object();

        public static BenchVueLogger Instance
        {
            get { return instance; }
        }

        public string Filename
        {
            get { return Path.Combine(Constant.LocalApplicationDataForApp("Logs"), "BenchVue.log"); }
        }

        public void Log(string message)
        {
            lock (sync)
            {
                File.AppendAllText(Filename, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff ") + message + Environment.NewLine);
            }
        }
    }

    public static class Utility
    {
        /// <summary>
        /// Runs the action; an exception it throws is logged instead of passed on.
        /// </summary>
        public static void InvokeSafe(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                BenchVueLogger.Instance.Log("InvokeSafe: " + e);
            }
        }
    }
}
