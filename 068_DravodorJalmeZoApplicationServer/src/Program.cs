/*
 * Starts the wizard: sets up visual styles and localization, shows the splash window, loads the
 * remoting settings from the application config file, then runs MainForm modally and turns the
 * outcome into an exit code. The exit code is 0 when the wizard ends with OK and 2 otherwise. It
 * is 1 when startup throws, after the message is shown.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.Remoting;
using Ch.Elca.Iiop;
using DS;
using Dravodor.FUIS.ActionProgress;
using Dravodor.FUIS.Localization;

namespace Dravodor.JalmeZo.ApplicationServer.SolutionDeployer
{
	/// <summary>
	/// The main entry point for the application.
	/// </summary>
	internal static class Program
	{
		/// <summary>
		///  Отображает окно сообщения исключения.
		/// </summary>
		/// <param name="e"></param>
		private static void _ShowExceptionMessageBox(Exception e)
		{
			MessageBox.Show(e.Message, string.Format(Resource.MainForm_Text, ProductName.Name), MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		[STAThread]
		private static int Main(string[] args)
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			try
			{
                LocalizationManager.SetSupportedApplicationLocales(new[] { "en", "ru", "uk" });
                LocalizationManager.ApplyLocalizationSettingsToCurrentThread();

				// The splash runs on its own thread and is shown before remoting setup and form
				// construction, so it is visible while they run.
				ФормаЗапускаМастера.Показать();

                RemotingConfiguration.Configure(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile, false);

				// Exceptions raised on the UI thread while the wizard runs are shown in a box by
				// this handler instead of reaching the catch below.
				Application.ThreadException += Application_ThreadException;

                using (MainForm mainForm = new MainForm(args)) // disposed here, on its own thread, not by the finalizer at exit
				return (mainForm.ShowDialog() == DialogResult.OK) ? 0 : 2;
			}
			catch (Exception e)
			{
				_ShowExceptionMessageBox(e);
				return 1;
			}
		}

		private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
		{
			_ShowExceptionMessageBox(e.Exception);
		}
	}
}
