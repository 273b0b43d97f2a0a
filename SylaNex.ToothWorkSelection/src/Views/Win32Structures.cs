using System.Runtime.InteropServices;

namespace SylaNex.ToothWorkSelection.Views
{
    /// <summary>
    /// Win32 POINT, as MINMAXINFO holds it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct POINT
    {
        public int x;
        public int y;
    }

    /// <summary>
    /// Win32 RECT, as MONITORINFO holds it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct RECT
    {
        public int left;
        public int top;
        public int right;
        public int bottom;
    }

    /// <summary>
    /// Win32 MONITORINFO. A class, because GetMonitorInfo is declared to take it by value and
    /// fills it in: a class is passed by reference to the unmanaged call.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class MONITORINFO
    {
        public int cbSize = Marshal.SizeOf(typeof(MONITORINFO));
        public RECT rcMonitor = new RECT();
        public RECT rcWork = new RECT();
        public int dwFlags = 0;
    }
}
