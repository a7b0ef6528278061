/*
 * Finds database-provider configurator assemblies, loads them and returns their IConfigurator
 * instances sorted by Order. НайтиИЗагрузить passes the file list from _НайтиФайлы to
 * _ЗагрузитьФайлы and then sorts the result. Files come from the server folder itself or, when it
 * has none, from a repository folder three levels up, filtered to bin\<configuration>. Each loaded
 * file's folder is registered with one shared AssemblyResolve handler so that the configurator's
 * dependencies can be found beside it. The subscription flag and the folder list are static state,
 * used only inside the two synchronized methods.
 */
using System;
using System.IO;
using System.Reflection;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configurator;
using PS = Dravodor.JalmeZo.ApplicationServer.Host.Configurator.ПроверкаИНастройкаОС;


namespace Dravodor.JalmeZo.ApplicationServer.Host.Configurator.КомпонентыНастройки.КонфигураторыПоставщиковХранилищДанных
{
	internal static class Загрузчик
	{
		private const string МаскаПодходящихФайлов = "*.DatabaseProvider.*.Configurator.dll";


		public static IConfigurator[] НайтиИЗагрузить(
			string папкаСервера)
		{
			IConfigurator[] конфигураторы = _ЗагрузитьФайлы(_НайтиФайлы(папкаСервера));

			// Array.Sort is not stable, so configurators with equal Order values can come out in
			// any relative order.
			Array.Sort<IConfigurator>(конфигураторы, delegate(IConfigurator первый, IConfigurator второй)
			{
				return первый.Order.CompareTo(второй.Order);
			});

			return конфигураторы;
		}

		private static string[] _НайтиФайлы(
			string папкаСервера)
		{
			string[] файлы = Directory.GetFiles(папкаСервера, МаскаПодходящихФайлов,
				SearchOption.TopDirectoryOnly);
			// Files beside the server take precedence; the repository is searched only when no
			// file there matches the mask.
			if (файлы.Length != 0)
				return файлы;

			string папкаРепозиторияПоставщиковХранилищДанных = Path.Combine(папкаСервера,
				@"..\..\..\DatabaseProvider");
			if (СборИнформации.ДетекторРепозиторияРазработчика.ЯвляетсяРепозиториемРазработчика(
				папкаРепозиторияПоставщиковХранилищДанных))
			{
				// All subfolders are searched, so builds of every project and configuration are
				// found here and filtered below.
				файлы = Directory.GetFiles(папкаРепозиторияПоставщиковХранилищДанных,
					МаскаПодходящихФайлов, SearchOption.AllDirectories);

				string имяИспользуемойКонфигурации =
					СборИнформации.ДетекторРепозиторияРазработчика.ПолучитьИмяИспользуемойКонфигурацииРешения(папкаСервера);

				List<string> файлыПроектовИспользуемойКонфигурации = new List<string>(файлы.Length);
				// Example with configuration "Debug":
				// ...\X\bin\Debug\A.DatabaseProvider.B.Configurator.dll passes, because its folder
				// is "Debug" and that folder's parent is "bin"; the same file under
				// ...\X\obj\Debug is skipped.
				for (int i = 0; i < файлы.Length; i++)
				{
					string файлПроекта = файлы[i];
					string папкаПроекта = Path.GetDirectoryName(файлПроекта);
					string папкаКонфигурации = Path.GetFileName(папкаПроекта);

					if (папкаКонфигурации != имяИспользуемойКонфигурации) continue;

					string папкаВыводаСборок = Path.GetDirectoryName(папкаПроекта);
					string имяПапкиВыводаСборок = Path.GetFileName(папкаВыводаСборок);

					if (имяПапкиВыводаСборок != "bin") continue;

					файлыПроектовИспользуемойКонфигурации.Add(Path.GetFullPath(файлПроекта));
				}

				if (файлыПроектовИспользуемойКонфигурации.Count != 0)
				{
					return файлыПроектовИспользуемойКонфигурации.ToArray();
				}
			}
			
			// Reached when neither location gives a file, including a repository whose builds
			// don't match the current configuration.
			throw new ApplicationException(String.Format(PS.Resource.String3, ProductName.Name));
		}


		/// <summary>
		/// Set once, so the handler is attached only a single time per process; the folder list is
		/// created together with it.
		/// </summary>
		private static bool _ПодписанНаСобытияОРазрешенииСборок;


		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		private static void _РазрешатьЗависимостиКонфигуратора(
			string файл)
		{
			if (!_ПодписанНаСобытияОРазрешенииСборок)
			{
				_ПапкиКонфигураторовДляКоторыхРазрешатьЗависимости = new List<string>();
				AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);

				_ПодписанНаСобытияОРазрешенииСборок = true;
			}

			// Folders are appended for each file, so a folder shared by several configurators
			// appears more than once; this only repeats the checks in the handler.
			_ПапкиКонфигураторовДляКоторыхРазрешатьЗависимости.Add(Path.GetDirectoryName(файл));
		}


		private static List<string> _ПапкиКонфигураторовДляКоторыхРазрешатьЗависимости;

		/// <summary>
		/// Synchronized on a static method locks on the type, so registration and lookup never run
		/// at the same time.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		private static Assembly CurrentDomain_AssemblyResolve(
			object sender,
			ResolveEventArgs args)
		{
			try
			{
				AssemblyName имяСборкиИзКотороройПроисходитЗагрузка = new AssemblyName(args.Name);

				string имяФайлаЗагружаемойСборки = имяСборкиИзКотороройПроисходитЗагрузка.Name;

				foreach (string папкаКонфигуратора in _ПапкиКонфигураторовДляКоторыхРазрешатьЗависимости)
				{
					string возможныйФайлЗагружаемойСборки = Path.Combine(папкаКонфигуратора, имяФайлаЗагружаемойСборки + ".dll");

					if (File.Exists(возможныйФайлЗагружаемойСборки))
					{
						AssemblyName имяСборкиФайла = AssemblyName.GetAssemblyName(возможныйФайлЗагружаемойСборки);

						// A file with the right simple name is loaded only if its identity matches
						// the request; otherwise the search moves to the next folder.
						if (AssemblyName.ReferenceMatchesDefinition(имяСборкиИзКотороройПроисходитЗагрузка, имяСборкиФайла))
							return Assembly.LoadFrom(возможныйФайлЗагружаемойСборки);
					}
				}
			}
			catch { }
			// Returning null, including after any caught exception, tells the runtime this handler
			// couldn't resolve the assembly.
			return null;
		}


		private static IConfigurator[] _ЗагрузитьФайлы(
			string[] файлы)
		{
			List<IConfigurator> конфигураторы = new List<IConfigurator>(файлы.Length);

			string полноеИмяТипаIConfigurator = typeof(IConfigurator).FullName;
			string полноеИмяТипаIConfiguratorAccessor = typeof(IConfiguratorAccessor).FullName;

			foreach (string файл in файлы)
			{
				try
				{
					Assembly сборка = Assembly.LoadFile(файл);

					// Registration comes before GetExportedTypes and CreateInstance, which may
					// need the configurator's dependencies from its own folder.
					_РазрешатьЗависимостиКонфигуратора(файл);

					bool проэкспортированыКонфигуратораИлиДоступыККонфигураторам = false;

					foreach (Type экспортированныйТипКонфигурируемогоПоставщика in сборка.GetExportedTypes())
					{
						// The accessor interface is checked first: a type implementing both
						// interfaces contributes its Configurator property, not itself.
						if (экспортированныйТипКонфигурируемогоПоставщика.GetInterface(полноеИмяТипаIConfiguratorAccessor) != null)
						{
							IConfiguratorAccessor доступККонфигуратору = (IConfiguratorAccessor)Activator.CreateInstance(экспортированныйТипКонфигурируемогоПоставщика);
							конфигураторы.Add(доступККонфигуратору.Configurator);
							проэкспортированыКонфигуратораИлиДоступыККонфигураторам = true;
						}
						else if (экспортированныйТипКонфигурируемогоПоставщика.GetInterface(полноеИмяТипаIConfigurator) != null)
						{
							IConfigurator конфигуратор = (IConfigurator)Activator.CreateInstance(экспортированныйТипКонфигурируемогоПоставщика);
							конфигураторы.Add(конфигуратор);
							проэкспортированыКонфигуратораИлиДоступыККонфигураторам = true;
						}
					}

				}
				catch (System.Threading.ThreadAbortException) { throw; }
				catch (Exception исключение)
				{
					// A failing file is traced and skipped; configurators already added from that
					// file before the failure stay in the list.
					System.Diagnostics.Trace.TraceError(PS.Resource.String2, файл, исключение);
				}
			}

			// May be empty; the caller decides whether that is an error.
			return конфигураторы.ToArray();
		}
	}


}
