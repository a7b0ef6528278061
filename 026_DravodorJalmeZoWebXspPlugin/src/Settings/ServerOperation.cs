/*
 * Flags for server actions: Restart (0x11) combines Start (1) and Stop (0x10).
 */
using System;

namespace Dravodor.JalmeZo.WebXsp.Plugin.Settings
{
    [Flags]
    internal enum ServerOperation
    {
        None = 0,
        Start = 1,
        Stop = 0x10,
        Restart = 0x11
    }
}
