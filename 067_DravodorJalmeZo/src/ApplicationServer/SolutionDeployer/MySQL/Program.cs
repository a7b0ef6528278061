/*
 * Starts the application: sets up visual styles and localization, registers a handler that shows
 * UI-thread exceptions in a message box, then runs MainForm as a dialog. The exit code is 0 when
 * the dialog ends with OK, 2 otherwise, and 1 when an exception escapes setup or the form's
 * constructor, such as one for an unknown command-line key.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using Dravodor.FUIS.Localization;

namespace Dravodor.JalmeZo.ApplicationServer.SolutionDeployer.MySQL
{
	static class Program
	{
		private static void _ShowExceptionMessageBox(Exception e)
        {
			MessageBox.Show(
				e.Message,
				string.Format(
					Resource.MainForm_Text,
					Dravodor.JalmeZo.ApplicationServer.ProductName.Name
				),
				MessageBoxButtons.OK,
				MessageBoxIcon.Stop
			);
        }

		/// <summary>
		/// Главная процедура
		/// </summary>
		/// <param name="args">Аргументы командной строки</param>
		/// <returns>Код возврата приложения</returns>
		[STAThread]
		static int Main(string[] args)
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			try
			{
				Dravodor.FUIS.Localization.LocalizationManager.SetSupportedApplicationLocales(new string[] { "en", "ru", "uk" });
				// Runs before MainForm is built, so the thread settings it applies are in place
				// when the form's constructor and resources read them.
				Dravodor.FUIS.Localization.LocalizationManager.ApplyLocalizationSettingsToCurrentThread();
				Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
				MainForm mainForm = new MainForm(args);
				return mainForm.ShowDialog() == DialogResult.OK ? 0 : 2;
			}
			catch (Exception e)
			{
				_ShowExceptionMessageBox(e);
				return 1;
			}
		}

		/// <summary>
		/// Уведомлять о проблемах с потоком
		/// </summary>
		/// <param name="sender">Отправитель события</param>
		/// <param name="e">Аргументы события</param>
		static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
		{
			_ShowExceptionMessageBox(e.Exception);
		}
	}
}
