using System;
using System.Threading;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ApplicationServer.Host.Configurator
{
	/// <summary>
	/// The configurator process: its entry point (the wizard) and the exit code it ends with (a failure page sets it).
	/// </summary>
	internal static class Программа
	{
		public static int КодВыхода
		{
			get { return Environment.ExitCode; }
			set { Environment.ExitCode = value; }
		}

		[STAThread]
		private static int Main(string[] аргументы)
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			try
			{
				Журналирование.УбедитьсяЧтоВключено();
				Локализация.ПрименитьКТекущемуПотоку();

				// One configurator at a time; the wizard releases the lock when it is disposed.
				УникальностьЭкземпляраПриложения.Убедиться();

				// Shown before the wizard is built; the wizard hides it once its pages are set.
				ФормаЗапускаМастера.Показать();

				НастройкиПриложения.Инициализировать();
				Application.ThreadException += Application_ThreadException;

				using (Мастер мастер = new Мастер(аргументы))
				{
					мастер.ShowDialog();
				}
				НастройкиПриложения.СохранитьЕслиБылиИзменены();

				// 0 unless a failure page was shown.
				return КодВыхода;
			}
			catch (Exception e)
			{
				ФормаЗапускаМастера.Спрятать();
				СообщениеОбОшибкеВПриложении.Показать(e);
				return 1;
			}
		}

		private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
		{
			СообщениеОбОшибкеВПриложении.Показать(e.Exception);
		}
	}
}
