using System;
using System.Diagnostics;

namespace BRIRODOR.Families
{
    /// <summary>
    /// Reports the errors of the family and shared-parameter tools to the trace listeners.
    /// </summary>
    public static class ExceptionHandle
    {
        public static void BRIRODORHandle(string message)
        {
            Trace.WriteLine("BRIRODOR: " + message);
        }

        public static void BRIRODORHandle(string message, Exception ex)
        {
            Trace.WriteLine("BRIRODOR: " + message + "\r\n" + ex);
        }
    }
}
