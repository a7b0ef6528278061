/*
 * Shortens an exception's message for display. For argument exceptions it cuts everything from the
 * parameter-name suffix onward, so "Bad value.\r\nParameter name: x" keeps "Bad value.\r\n". Other
 * exceptions keep their full message.
 */
using System;

namespace Dravodor.JalmeZo.ApplicationServer.Connection
{
    internal static class ExceptionText
    {
        static public string GetBrief(Exception exception)
        {
            string brief;

            if (exception is ArgumentException)
            {
                brief = exception.Message;
                int iParameterName = brief.IndexOf("Parameter name: ");
                if (iParameterName != -1)
                    brief = brief.Remove(iParameterName);
            }
            else
                brief = exception.Message;

            return brief;
        }
    }
}
