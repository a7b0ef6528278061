using System;
using System.Linq;
using System.Windows.Forms;

namespace ClickOnceSetupManager.Tests
{
    /// <summary>
    /// SetupForm's setup job as a user does it, run as a program from a copy of ClickOnceSetupManager's folder (SetupForm finds
    /// mage.exe beside the program it runs in): the form opens (its certificate box takes the .pfx beside the program),
    /// the manifest and the password are typed in, Setup is pressed. Prints the result label's colour and the tool's output.
    /// Arguments: manifest file, certificate password, optionally the network address typed over the one proposed.
    /// </summary>
    internal static class SetupDriver
    {
        [STAThread]
        private static int Main(string[] arguments)
        {
            using (var form = new SetupForm())
            {
                form.Show();
                Control<TextBox>(form, "_TextBoxSrcFile").Text = arguments[0];
                Control<TextBox>(form, "_TextBoxCertPsw").Text = arguments[1];
                if (arguments.Length > 2)
                    Control<TextBox>(form, "_TextBoxNetworkPath").Text = arguments[2];
                Control<Button>(form, "_ButtonSetup").PerformClick();
                Console.WriteLine(Control<TextBox>(form, "_TextBoxNetworkPath").Text);
                Console.WriteLine(Control<Label>(form, "_LabelResult").ForeColor.Name);
                Console.WriteLine(Control<TextBox>(form, "_TextBoxResult").Text);
            }
            return 0;
        }

        private static T Control<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }
    }
}
