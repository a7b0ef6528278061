using System;
using System.Runtime.InteropServices;

namespace RenviLix
{
    /// <summary>
    /// The Win32 functions the wrapper calls (declared at module level in the original; missing from the part).
    /// </summary>
    internal static class NativeMethods
    {
        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern bool FreeLibrary(IntPtr hModule);
    }
}
