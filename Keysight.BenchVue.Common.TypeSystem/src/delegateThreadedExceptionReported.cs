using System;

namespace Keysight.BenchVue.Common.TypeSystem.DAQ
{
    /// <summary>
    /// Reports an exception raised on a background task.
    /// </summary>
    public delegate void delegateThreadedExceptionReported(Exception exception);
}
