/*
 * Declares monitoring: logging with module, subject, error text, time and severity, sending a test
 * email, and returning a password changer.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;

namespace Dravodor.JalmeZo.ApplicationServer.WorkablingMonitoring
{
    public interface IWorkablingMonitoring
    {
        void Logging(string moduleName, string subject, string error, DateTime errorTime, LogEventLevel logEventLevel);

        void SendTestEmail();
        IPasswordChanger ChangePassword();
    }

    /// <summary>
    /// Implicit values run from 0 for Verbose to 5 for Fatal.
    /// </summary>
    public enum LogEventLevel
    {
        Verbose,
        Debug,
        Information,
        Warning,
        Error,
        Fatal
    }
}
