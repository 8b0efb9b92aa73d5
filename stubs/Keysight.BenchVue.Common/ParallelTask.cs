// Stand-in for the background-task base of the outside assembly Keysight.BenchVue.Common: the work
// runs on its own thread until it ends or is cancelled; an exception it throws, and its end when it
// ended by itself rather than by Stop, are reported through the events.
using System;
using System.Threading;

namespace Keysight.BenchVue.Common
{
    public enum ParallelTaskStatus
    {
        Finished
    }

    public class ParallelTaskExceptionEventArgs : EventArgs
    {
        public ParallelTaskExceptionEventArgs(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; private set; }
    }

    public class ParallelTaskStatusEventArgs : EventArgs
    {
        public ParallelTaskStatusEventArgs(ParallelTaskStatus status)
        {
            Status = status;
        }

        public ParallelTaskStatus Status { get; private set; }
    }

    public abstract class BaseParallelTask
    {
        CancellationTokenSource _cancellation;

        /// <summary>
        /// Cancelled by Stop; the work checks it.
        /// </summary>
        protected CancellationToken _Token;

        public event EventHandler<ParallelTaskExceptionEventArgs> ExceptionNotifier;

        public event EventHandler<ParallelTaskStatusEventArgs> TaskStatusNotifier;

        protected abstract void PerformTask();

        public void Start()
        {
            _cancellation = new CancellationTokenSource();
            _Token = _cancellation.Token;
            new Thread(Run) { IsBackground = true, Name = GetType().Name }.Start();
        }

        /// <summary>
        /// Asks the work to stop and returns at once.
        /// </summary>
        public void Stop()
        {
            if (_cancellation != null)
            {
                _cancellation.Cancel();
            }
        }

        void Run()
        {
            try
            {
                PerformTask();
            }
            catch (Exception e)
            {
                ExceptionNotifier?.Invoke(this, new ParallelTaskExceptionEventArgs(e));
            }
            if (!_Token.IsCancellationRequested)
            {
                TaskStatusNotifier?.Invoke(this, new ParallelTaskStatusEventArgs(ParallelTaskStatus.Finished));
            }
        }
    }

    /// <summary>
    /// Marks a class whose calls may be traced; this stand-in traces nothing.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class TsTraceAttribute : Attribute
    {
    }
}
