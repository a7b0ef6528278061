/*
 * Error record marshalled with sequential ANSI layout: two int codes followed by an inline
 * 4096-character string buffer.
 */
using System;
using System.Runtime.InteropServices;

namespace Dravodor.JalmeZo.Messaging.CryptoPlugin
{
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 0, CharSet=CharSet.Ansi)]
    public class FpkPluginErrorInfo
    {
        public int ResultCode = 0;
        public int ExtResultCode = 0;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 4096)]
        public string Description;
    } 
}
