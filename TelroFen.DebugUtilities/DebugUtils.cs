using System;

namespace TelroFen.DebugUtilities 
{
    public class DebugUtils
    {
        public static void WriteLine(string source) { }
        public static void WriteLine(string source, Exception exception) { }
        public static void WriteLine(string source, Exception exception, object sourceObject)
        {
            try
            {
                // ToString runs only for its side effects; any exception it throws is swallowed,
                // so this call never fails its caller.
                sourceObject?.ToString();
            }
            catch { }
        }
        public static void WriteLine(Exception exception) { }
        /// <summary>
        /// Returns this process's private memory in bytes, read from a fresh Process object on
        /// every call, which is disposed once read.
        /// </summary>
        public static long GetCurrentProcessPrivateMemorySize64() { using (var process = System.Diagnostics.Process.GetCurrentProcess()) return process.PrivateMemorySize64; }
    }
}
