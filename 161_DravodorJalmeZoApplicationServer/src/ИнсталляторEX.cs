/*
 * Installer hooks for the JalmeZo server setup: Install refuses to continue from a network source
 * folder, and Commit hands control to the configurator executable once the files are in place.
 * Both hooks get the source folder from _ПолучитьИсправленыйПутьКПапкеСИнсталяцией, which prefers
 * the bootstrapper location and repairs a single-backslash UNC prefix. Commit builds one argument
 * string (/sourcedir, /action=commit, /pid, optional /instanceName and /silent). That string is
 * registered under RunOnce and is also used to start the configurator at once. Exceptions in
 * either hook are shown in a message box and rethrown, so the installer sees the failure.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Configuration.Install;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.Host.Configurator.ПроверкаИНастройкаОС;
using Dravodor.JalmeZo.ApplicationServer.Host.Configurator.Утилиты;
using Microsoft.Win32;

namespace Dravodor.JalmeZo.ApplicationServer.Host.Configurator
{
	[RunInstaller(true)]
	public class ИнсталляторEX : Installer
	{
		/// <summary>
		/// Key of the installer context parameter that holds the UI level; values up to 3 are
		/// treated as silent.
		/// </summary>
		public const string UI_LEVEL = "UILevel";

		/// <summary>
		/// Commit uses this to get the process id of the window found by FindWindow, and passes
		/// that id on as /pid.
		/// </summary>
		[DllImport("User32.dll")]
		public static extern uint GetWindowThreadProcessId(IntPtr hwnd, out uint lpdwProcessId);

		[DllImport("User32.dll")]
		public static extern int FindWindow(string className, string windowName);

		/// <summary>
		/// Функция инсталяции завершена, запуск приложения настройки с доп параметрами
		/// </summary>
		public override void Commit(IDictionary savedState)
		{
			try
			{
				// ищем окно установщика, после завершения будем его активировать
				// если ничего не активировать установщик может скрыться за другими окнами.
				IntPtr asda = (IntPtr)FindWindow("MsiDialogCloseClass", null);
				uint msiGuidPid = 0;
				GetWindowThreadProcessId(asda, out msiGuidPid);

				if (Context.Parameters != null)
				{
					bool silentMode = false;
					if (Context.Parameters.ContainsKey(UI_LEVEL))
					{
						string value = Context.Parameters[UI_LEVEL];
						int iVal;
						// A value that does not parse leaves iVal at 0, so it also counts as
						// silent: "5" gives full UI, while "2" or "abc" give silent mode.
						int.TryParse(value, out iVal);
						if (iVal <= 3)
						{
							silentMode = true;
						}
					}

					bool sourcedirЯвляетсяСетевымПутём;
					string sourcedirСИсправленыйРазделителем = _ПолучитьИсправленыйПутьКПапкеСИнсталяцией(out sourcedirЯвляетсяСетевымПутём);

					// Проверка наличия обязательных технологий
					if (_ЭтоАвтоматическаяУстановка(sourcedirСИсправленыйРазделителем))
					{
						// The MSXML2 check runs only when the synthetic commit mode says automatic
						// SQL setup is needed; its failure is rethrown as InstallException with
						// the same message.
						try
						{
							Валидация.ВалидацияMSXML2();
						}
						catch (Exception ex)
						{
							throw new InstallException(ex.Message);
						}
					}

					// конфигуратору передается путь к папке с инсталяцией. После 
					// выполнения конфигуратор ищет информацию о местонахождении только по параметру /sourcedir
					string param = string.Format("/sourcedir=\"{0}\" /action=\"commit\" /pid=\"{1}\" ", sourcedirСИсправленыйРазделителем, msiGuidPid);
					string instanceName = Context.Parameters["instanceName"];
					if (!string.IsNullOrEmpty(instanceName))
					{
						param += string.Format("/instanceName=\"{0}\" ", instanceName);
					}

					if (silentMode)
						param += " /silent=true";
					// The folder is checked only after the arguments are built; a missing folder
					// shows an error box and throws, and the outer catch then reports it again and
					// rethrows.
					if (!Directory.Exists(sourcedirСИсправленыйРазделителем))
					{
						MessageBox.Show(string.Format(Resource.CancelErorrMessage, sourcedirСИсправленыйРазделителем), string.Format(Resource.InstallJalmeZoCaption, ProductName.Name), MessageBoxButtons.OK, MessageBoxIcon.Error);
						throw new Exception(Resource.CancelSetup);
					}

					string assemblypath = Context.Parameters["assemblypath"];

					// если запустить по RunOnce эта программа будет запущена только после перезагрузки,
					// но пользователю может понадобиться информация, которую показывает настроечное 
					// приложение, поэтому оно запускается и по RunOnce
					try
					{
						// Any failure here, including a missing RunOnce key or no write access, is
						// ignored so that the immediate launch below still happens; each commit
						// overwrites the value named JalmeZo.
						using (RegistryKey key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\RunOnce", true))
						{
							key.SetValue("JalmeZo", string.Format("\"{0}\" {1}", assemblypath, param));
						}
					}
					catch (Exception)
					{
					}

					//если запустить сразу, то конфигуратор прикрывает окно установщика
					Process process = Process.Start(assemblypath, param);
				}
				// base.Commit still runs when Context.Parameters is null, and in that case the
				// launch is skipped.
				base.Commit(savedState);
			}
			catch (Exception ex)
			{
				// Every exception, including the InstallException from the MSXML2 check, is shown
				// and rethrown so that Commit fails.
				MessageBox.Show(ex.ToString(), "Debug");
				throw ex;
			}
		}

		private void _RunServiceManager()
		{            
			// The install path is joined to the file name without a separator, so the registry
			// value must end with a backslash: "C:\Server\" gives "C:\Server\JalmeZo service
			// manager.exe".
			string installPath = Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\DRAVODOR\\JalmeZo Application Server", "InstallPath", null) as string;
			if (!string.IsNullOrEmpty(installPath))
			{
				string path = installPath + "JalmeZo service manager.exe";
				if (File.Exists(path)) 
				{
					Process.Start(path, "-autorun");
				}
			}
		}


		private string _ПолучитьИсправленыйПутьКПапкеСИнсталяцией(out bool установкаПоСети)
		{
            // Путь может оказаться сетевым, но это нужно проверить позже

			установкаПоСети = false; // по умолчанию
			string sourceDir = string.Empty;
			// The bootstrapper path names a file, so its directory is taken; otherwise the
			// sourcedir parameter is used. Trailing backslashes are trimmed in both cases.
			if (Context.Parameters.ContainsKey("bootstrapperpath") && !string.IsNullOrEmpty(Context.Parameters["bootstrapperpath"]))
			{
				sourceDir = Path.GetDirectoryName(Context.Parameters["bootstrapperpath"]).TrimEnd( '\\' );
			}
			else
			{
				sourceDir = Context.Parameters["sourcedir"].ToString().TrimEnd('\\');
			}

			// Кто-то сюда прописал сетевой путь "\\server\share" в виде "\server\share".
			// Что добавляет проблем в разрешении пути к себе самому.
			if (sourceDir.Length > 2 && sourceDir[0] == '\\' && sourceDir[1] != '\\')
			{
				// Example: "\srv\share" becomes "\\srv\share" and is flagged as network; a
				// two-character value such as "\a" is left as it is and is not flagged.
				sourceDir = "\\" + sourceDir;
				установкаПоСети = true;
			}
			else if (sourceDir.StartsWith("\\\\"))
			{
				установкаПоСети = true;
			}

			return sourceDir;
		}

		public override void Install(IDictionary stateSaver)
		{
			try
			{
				// The base install runs first; the network check that follows throws
				// InstallException, which aborts the install.
				base.Install(stateSaver);
				// установка из сетевой папки не поддерживается
				bool установкаПоСети;
				string sourceDir = _ПолучитьИсправленыйПутьКПапкеСИнсталяцией(out установкаПоСети);
				if (установкаПоСети == true)
				{
					throw new InstallException(string.Format(Resource.InstallCancel_NetworkNotSupported, ProductName.Name));
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.ToString(), "Debug");
				throw ex;
			}
		}

		// Если запущены от имени Админстратора
		private bool ДанныйПользовательАдминестратор
		{
			// Probes write access by creating and deleting dummy.txt in Program Files; any
			// exception, including a failed delete, yields false.
			get
			{
				try
				{
					string dir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles);
					string file = System.IO.Path.Combine(dir, "dummy.txt");
					using (System.IO.StreamWriter stream = System.IO.File.CreateText(file))
					{
						stream.Write("Тест");
						stream.Flush();
						stream.Close();
					}
					System.IO.File.Delete(file);
					return true;
				}
				catch
				{
					return false;
				}
			}
		}

		// UAC
		private bool UACВключен
		{
			// http://blogs.msdn.com/vistacompatteam/archive/2006/09/14/754017.aspx
			get
			{
				// Defaults to enabled: a missing key or value, or a value that is not an int,
				// keeps 1, and only a stored 0 counts as disabled.
				int enableLua = 1;
				try
				{
					using (RegistryKey key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Policies\\System"))
					{
						enableLua = (int)key.GetValue("EnableLUA");
					}
				}
				catch
				{
				}
				return enableLua != 0;
			}
		}


		private bool _ЭтоАвтоматическаяУстановка(string путьКПапкеCИнсталяцией)
		{
			// Builds a synthetic command line with /action=commit so that РежимРаботы parses it as
			// the configurator would, without the install branch's upgrade attempt; the result is
			// _Авто.НужнаНастройкаСервераSQL.
			StringDictionary парамыКоманднойСтроки = АнализаторКоманднойСтроки.Анализировать(new[] { string.Format("/sourcedir={0}", путьКПапкеCИнсталяцией), "/action=commit" });
			РежимРаботы режим = new РежимРаботы(парамыКоманднойСтроки);
			return режим.Авто.НужнаНастройкаСервераSQL;
		}
	}
}
