/*
 * Recovers from a broken configuration file by deleting the file named in a
 * ConfigurationErrorsException, or in one nested inside it, and starting the application again
 * with its original arguments, each quoted so the new process parses them back unchanged.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace Dravodor.FUIS.Settings
{
    public class SettingsHelper
    {
        public static void RemoveSettingsAndRestartApplication(ConfigurationErrorsException configurationErrorsException, string applicationPath, string[] arguments)
        {
            string fileName = string.Empty;
            if (!String.IsNullOrEmpty(configurationErrorsException.Filename))
            {
                //if possible, get the settings in the exception itself.
                fileName = configurationErrorsException.Filename;
            }
            else
            {
                //here we have a ConfigurationErrorsException inside a normal ConfigurationErrorsException : funny but true. So deal with it.
                ConfigurationErrorsException exception = configurationErrorsException.InnerException as ConfigurationErrorsException;
                if (exception != null && !string.IsNullOrEmpty(exception.Filename))
                {
                    fileName = exception.Filename;
                }
            }

            // File.Exists is false for the empty name, so when neither exception names a file
            // nothing is deleted or started; the current process is left running either way.
            if (File.Exists(fileName))
            {
                File.Delete(fileName);
                Process.Start(applicationPath, string.Join(" ", arguments.Select(QuoteArgument)));
            }
        }

        private static string QuoteArgument(string argument)
        {
            // Arguments without whitespace or quotes pass unchanged; an empty one becomes "" so it
            // is not dropped.
            if (argument.Length > 0 && argument.IndexOfAny(new[] { ' ', '\t', '\n', '\v', '"' }) < 0)
            {
                return argument;
            }
            var builder = new System.Text.StringBuilder("\"");
            int backslashes = 0;
            foreach (char c in argument)
            {
                if (c == '\\')
                {
                    backslashes++;
                    continue;
                }
                // Backslashes before a quote are doubled, plus one to escape the quote, e.g. a"b
                // becomes "a\"b"; elsewhere they stay literal.
                builder.Append('\\', c == '"' ? backslashes * 2 + 1 : backslashes);
                builder.Append(c);
                backslashes = 0;
            }
            // Trailing backslashes are doubled because the closing quote follows, e.g. C:\My Dir\
            // becomes "C:\My Dir\\".
            builder.Append('\\', backslashes * 2).Append('"');
            return builder.ToString();
        }
    }
}
