/*
 * Bit flags for selecting user fields; they combine, e.g. Name | Role = 0x0009.
 */
using System;

namespace Dravodor.JalmeZo.ActiveDirectory.Plugin
{
    [Flags]
    public enum UserFields
    {
        None = 0,
        Name = 0x0001,
        Department = 0x0002,
        Position = 0x0004,
        Role = 0x0008,
        FMMail = 0x0010,
        AccountOptions = 0x0020
    }
}
