/*
 * Dialog shown when loading the plugin assembly throws FileNotFoundException; clicking its link
 * opens a download page through the shell.
 */
using System.Diagnostics;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.Messaging.CryptoPlugin.Interfaces
{
    public partial class DownloadForm : Form
    {
        public DownloadForm()
        {
            InitializeComponent();
        }

        private void _LinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("https://www.microsoft.com/en-us/download/details.aspx?id=52685");
        }
    }
}
