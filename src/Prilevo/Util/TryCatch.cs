using System;
using System.Diagnostics;

namespace Prilevo.Util
{
    /// <summary>
    /// Runs code and keeps its exceptions from reaching the caller.
    /// </summary>
    public class TryCatch
    {
        public delegate void CodeToRun();

        /// <summary>
        /// Runs the code at once on the calling thread; an exception is written to the trace
        /// output and swallowed.
        /// </summary>
        public static void RunBG(CodeToRun code)
        {
            try
            {
                code();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }
    }
}
