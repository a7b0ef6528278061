using System;

namespace Dravodor.FUIS.WindowsFormsPatches.WindowsAPI
{
    /// <summary>
    /// Tells whether the Windows API (user32) behind these patches is there.
    /// </summary>
    public static class Support
    {
        /// <summary>
        /// True on Windows NT; elsewhere callers use their managed fallback.
        /// </summary>
        public static bool Present
        {
            get { return Environment.OSVersion.Platform == PlatformID.Win32NT; }
        }
    }
}
