/*
 * Win32 imports from user32 for finding the monitor that holds a window and reading that monitor's
 * information.
 */
namespace SylaNex.ToothWorkSelection.Views
{
    using System;
    using System.Runtime.InteropServices;

    internal static class MonitorInteropHelper
    {
        [DllImport("user32")]
        internal static extern bool GetMonitorInfo(IntPtr hMonitor, MONITORINFO lpmi);

        [DllImport("User32")]
        internal static extern IntPtr MonitorFromWindow(IntPtr handle, int flags);
    }
}
