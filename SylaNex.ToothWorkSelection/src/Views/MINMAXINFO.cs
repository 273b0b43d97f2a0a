/*
 * Sequential layout mirroring the Win32 MINMAXINFO structure: five POINTs giving the window's
 * maximised size, position and tracking limits.
 */
using System.Runtime.InteropServices;

namespace SylaNex.ToothWorkSelection.Views
{
    [StructLayout(LayoutKind.Sequential)]
    public struct MINMAXINFO
    {
        public POINT ptReserved;
        public POINT ptMaxSize;
        public POINT ptMaxPosition;
        public POINT ptMinTrackSize;
        public POINT ptMaxTrackSize;
    } ; 
}
