using System;
using System.Diagnostics;

namespace BelteDex.Utilities
{
    public static class ExceptionExtensions
    {
        /// <summary>
        /// Writes the exception, with its inner exceptions and stack, to the trace listeners.
        /// </summary>
        public static void Log(this Exception ex)
        {
            Trace.TraceError(ex.ToString());
        }
    }
}
