/*
 * Installer step that checks for a MySQL client before the base install, and refuses to go on
 * unless the local machine registry holds a non-empty MySQL home path, throwing InstallException
 * with a message asking the user to install MySQLClient first.
 */
using System.Collections.Generic;
using System.Configuration.Install;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MySQL.Configurator
{
	/// <summary>
	/// Lets installer tools such as InstallUtil find and run this class.
	/// </summary>
	[System.ComponentModel.RunInstaller(true)]
	public class Installer : System.Configuration.Install.Installer
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public Installer()
		{
			InitializeComponent();
		}
		public override void Install(System.Collections.IDictionary savedState)
		{
			bool bMySQLClientFound = false;
			try
			{
				// OpenSubKey returns null for a missing key, so if any level is missing this
				// chained call throws, and the empty catch below leaves the flag false.
				string path = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE").OpenSubKey("MySQL").OpenSubKey("HOME0").GetValue("MySQL_HOME").ToString();
				bMySQLClientFound = !string.IsNullOrEmpty(path);
			}
			catch
			{ }
			if (!bMySQLClientFound)
				throw new InstallException("На данной машине не обнаружен MySQLClient. Если Вы хотите использовать провайдер СУБД MySQL для JalmeZo, пожалуйста, вначале установите MySQLClient.");

			// Reached only after the client check has passed.
			base.Install(savedState);

			bool dotNetMoreSixRemoved = false;
			try
			{
				dotNetMoreSixRemoved = true;
			}
			catch
			{ }
			System.Windows.Forms.MessageBox.Show(dotNetMoreSixRemoved.ToString(), "ODP.NET");
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
