/*
 * Read-only integer lockout settings, plus a Reload method so callers can ask for the values to be
 * refreshed.
 */
using Dravodor.JalmeZo.ThreadManagement;

namespace Dravodor.JalmeZo.ApplicationServer.AccessControl.Authentication.AccountsLockoutThreshold
{
    internal interface ISettings
    {
        int DisableIntervalInMinutes { get; }
        int BlockAfterAttempts { get; }
        int ResetCounterInMinutes { get; }

        void Reload();
    }
}
