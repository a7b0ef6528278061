using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Dravodor.FUIS.WindowsFormsPatches
{
    /// <summary>
    /// Sends the mouse wheel to the window under the cursor instead of the focused one, so lists
    /// scroll without being clicked first. Where the Windows API is missing the wheel is left to
    /// the normal processing.
    /// </summary>
    public class MouseWheelMessageFilter : IMessageFilter
    {
        private const int WM_MOUSEWHEEL = 0x020A;

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        public bool PreFilterMessage(ref Message m)
        {
            if (m.Msg != WM_MOUSEWHEEL || !WindowsAPI.Support.Present)
                return false;
            IntPtr target = WinApi.WindowFromPoint(WinApi.POINT.FromPoint(Cursor.Position));
            // Only windows of this application get the wheel; the focused window keeps it
            // when it is already under the cursor.
            if (target == IntPtr.Zero || target == m.HWnd || System.Windows.Forms.Control.FromHandle(target) == null)
                return false;
            SendMessage(target, m.Msg, m.WParam, m.LParam);
            return true;
        }
    }
}
