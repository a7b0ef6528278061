// Written for this build: the program's entry point, which no part held; it opens the setup form (SetupForm), which signs
// through the mage.exe beside the program (stubs/mage here).
using System;
using System.Windows.Forms;

namespace ClickOnceSetupManager
{
    internal static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new SetupForm());
        }
    }
}
