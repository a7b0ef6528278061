using System;
using System.Threading;
using System.Windows.Forms;
using Dravodor.AdministratorWizard.UI;
using Dravodor.AdministratorWizard.UI.Connection;
using Dravodor.FUIS.ErrorUI;
using Dravodor.FUIS.Localization;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.SplashScreen;

namespace Dravodor.JalmeZo.Administrator
{
	/// <summary>
	/// The main entry point for the administration console.
	/// </summary>
	internal static class Program
	{
		[STAThread]
		private static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			SplashScreenManager splashScreenManager = null;
			try
			{
				LocalizationManager.SetSupportedApplicationLocales(new[] { "en", "ru", "uk" });
				LocalizationManager.ApplyLocalizationSettingsToCurrentThread();

				Application.ThreadException += Application_ThreadException;

				// The updater starts the console with the connection string first ("<connection string>" runFromUpdater ...);
				// without one the login dialog asks for it.
				string connectionString = (args.Length > 0 && Dravodor.JalmeZo.ApplicationServer.Connection.ConnectionString.IsValid(args[0])) ? args[0] : null;
				JalmeZoSession session = Connector.Connect(connectionString, ProductName.Name);
				// Null: the login dialog was cancelled.
				if (session == null)
					return;

				using (session)
				using (DravodorAdministrativeSessionHolder administrativeSession = new DravodorAdministrativeSessionHolder(session))
				{
					// The main form hides the splash when it is first shown.
					splashScreenManager = new SplashScreenManager();
					splashScreenManager.SplashScreen = new Splash();
					splashScreenManager.ShowSplashScreen(true, typeof(Program).Assembly.GetName().Version);

					Application.Run(new MainForm(administrativeSession, splashScreenManager));
				}
			}
			catch (Exception e)
			{
				if (splashScreenManager != null)
					splashScreenManager.HideSplashScreen();
				ExceptionForm.ShowException(e, ProductName.Name);
			}
		}

		private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
		{
			UnhandledException.ProcessUnhandledException(e.Exception);
		}
	}
}
