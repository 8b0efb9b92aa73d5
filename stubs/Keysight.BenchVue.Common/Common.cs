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

        public BenchVueException(Exception inner) : this(inner, inner is BenchVueException ? ((BenchVueException)inner).ErrorCode : 0)
        {
        }

        public BenchVueException(Exception inner, int errorCode) : base(inner.Message, inner)
        {
            ErrorCode = errorCode;
        }

        /// <summary>
        /// The error number, for an instrument error the instrument's own (for example -221).
        /// </summary>
        public int ErrorCode { get; private set; }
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

        /// <summary>
        /// Writes the message followed by the arguments, separated by spaces.
        /// </summary>
        public void Log(string message, params object[] args)
        {
            lock (sync)
            {
                File.AppendAllText(Filename, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff ") + message + string.Join(" ", args) + Environment.NewLine);
            }
        }

        public void LogError(string message)
        {
            Log("ERROR ", message);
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
