/*
 * With no format arguments, doubles every brace so that a later String.Format prints the braces
 * literally; otherwise the message is returned unchanged.
 */
using System;

namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Logger
{
    class CharReplace
    {
        public static string Replace(string message, params object[] args)
        {
            if (args == null || args.Length == 0)
            {
                return message.Replace("{", "{{").Replace("}", "}}");
            }
            return message;
        }
    }
}
