using System;
using System.Runtime.InteropServices;

namespace Dravodor.FUIS.WindowsFormsPatches.WindowsAPI
{
    /// <summary>
    /// user32 scroll bar information (winuser.h).
    /// </summary>
    public static class User
    {
        public const int OBJID_HSCROLL = unchecked((int)0xFFFFFFFA);
        public const int STATE_SYSTEM_UNAVAILABLE = 0x00000001;
        public const int STATE_SYSTEM_INVISIBLE = 0x00008000;
        public const int STATE_SYSTEM_OFFSCREEN = 0x00010000;

        [StructLayout(LayoutKind.Sequential)]
        public struct SCROLLBARINFO
        {
            public int cbSize;
            public WinApi.RECT rcScrollBar;
            public int dxyLineButton;
            public int xyThumbTop;
            public int xyThumbBottom;
            public int reserved;
            /// <summary>
            /// State of the bar itself (element 0) and of its parts.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
            public int[] rgstate;
        }

        [DllImport("user32.dll")]
        public static extern int GetScrollBarInfo(IntPtr hwnd, int idObject, ref SCROLLBARINFO psbi);
    }
}
