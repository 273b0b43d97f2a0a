/*
 * P/Invoke bindings into user32. MonitorFromWindow maps a window handle to its monitor according
 * to the flags. GetMonitorInfo then fills a MONITORINFO for that monitor.
 */
using System;
using System.Runtime.InteropServices;

namespace SylaNex.ToothWorkSelection.Views
{
    public static class MonitorInteropHelper
    {
        [DllImport("user32")]
        // http://msdn.microsoft.com/en-us/library/dd145064(VS.85).aspx
        public static extern Boolean GetMonitorInfo(IntPtr hMonitor, MONITORINFO lpmi);

        [DllImport("User32")]
        // http://msdn.microsoft.com/en-us/library/dd145062(VS.85).aspx
        public static extern IntPtr MonitorFromWindow(IntPtr handle, Int32 flags);
    }
}
