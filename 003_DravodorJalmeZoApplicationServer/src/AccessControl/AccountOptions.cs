/*
 * Account settings as bit flags: each value owns one bit, so values combine with OR, and None is
 * zero.
 */
using System;
namespace Dravodor.JalmeZo.ApplicationServer.AccessControl
{
    [Flags]
    public enum AccountOptions
    {
        None                    = 0,
        ChangePasswordOnNextLogon = 0x0001,
        UserCannotChangePassword = 0x0002,
        PasswordNeverExpires    = 0x0004,
        Disabled                = 0x0008,
    }
}
