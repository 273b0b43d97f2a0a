/*
 * Managed copy of the Win32 MINMAXINFO structure describing a window's size and position limits.
 */
namespace SylaNex.ToothWorkSelection.Views
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Sequential layout keeps the fields in native order, so marshaling lines up.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct MINMAXINFO
    {
        public POINT ptReserved;
        public POINT ptMaxSize;
        public POINT ptMaxPosition;
        public POINT ptMinTrackSize;
        public POINT ptMaxTrackSize;
    };
}
