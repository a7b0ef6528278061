using System;

namespace Dravodor.JalmeZo.Client
{
    /// <summary>
    /// Reads the switches of the client's command line. The connection string and
    /// SavePassword=... arguments are read by Program itself.
    /// </summary>
    internal class ArgumentAnalyzer
    {
        /// <summary>
        /// The switch that starts the client as the tray notifier only, without the browser
        /// window (the autorun shortcut of NotificatorTrayManager passes it).
        /// </summary>
        internal const string NotifierArgument = "Notifier";

        public ArgumentAnalyzer(string[] arguments)
        {
            foreach (string argument in arguments)
            {
                if (string.Equals(argument, NotifierArgument, StringComparison.OrdinalIgnoreCase))
                {
                    IsNotifier = true;
                }
            }
        }

        /// <summary>
        /// True when the notifier switch stands among the arguments, in any case.
        /// </summary>
        public bool IsNotifier { get; private set; }
    }
}
