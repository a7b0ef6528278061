using System;

namespace Dravodor.InternetMail.Protocols.AntiSpamFilters
{
    /// <summary>
    /// An error reported by a connection filter.
    /// </summary>
    public class ErrorEventArgs : EventArgs
    {
        public ErrorEventArgs(string message)
        {
            Message = message;
        }

        public string Message { get; private set; }
    }
}
