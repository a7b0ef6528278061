/*
 * Declares the entry points of the native IdleTracker.dll and the message number that
 * MainTrackerWindow watches for. UserWorkTracker.WorkTracker passes the hidden control's handle to
 * the init call, then registers and unregisters document windows with the append and remove calls.
 */
namespace Dravodor.JalmeZo.IdleTracker.PInvoke {
    
    using System;
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// PInvoke
    /// </summary>
    internal static class IdleTracker {

        public static int WM_TRACKING_WINDOW_ACTIVATED = 0x0590;
        
        [DllImport("IdleTracker.dll")]
        public static extern int IdleTrackerInit(IntPtr hWndMain);
        
        [DllImport("IdleTracker.dll")]
        public static extern int AppendTrackerWindow(IntPtr hWndMain);

        [DllImport("IdleTracker.dll")]
        public static extern int RemoveTrackerWindow(IntPtr hWndMain);
        
        [DllImport("IdleTracker.dll")]
        public static extern void IdleTrackerTerm(IntPtr hWndMain);

        [DllImport("IdleTracker.dll")]
        public static extern IntPtr GetDesktopActiveWindow();
    }
}
