/*
 * Writes a breadcrumb as "method: message" to the System.Diagnostics trace listeners.
 */
using System.Diagnostics;

namespace Common
{
    public static class DebugHelpers
    {
        public static void DropDebugBreadcrumb(string method, string message)
        {
            Trace.WriteLine(method + ": " + message);
        }
    }
}
