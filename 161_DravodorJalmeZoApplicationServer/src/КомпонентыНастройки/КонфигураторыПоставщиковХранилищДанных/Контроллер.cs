/*
 * Holds the loaded configurators and answers lookups against them. The constructor loads them
 * through Загрузчик and rejects an empty set. НайтиКонфигуратор maps a provider string to a
 * configurator through a per-string cache, and ПолучитьПоставщикаПользовательскогоИнтерфейса
 * creates one GUI supplier per configurator on first request. Dispose releases the suppliers
 * first, then the configurators, and leaves the instance unusable.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configurator;
using PS = Dravodor.JalmeZo.ApplicationServer.Host.Configurator.ПроверкаИНастройкаОС;


namespace Dravodor.JalmeZo.ApplicationServer.Host.Configurator.КомпонентыНастройки.КонфигураторыПоставщиковХранилищДанных
{
	internal class Контроллер : IDisposable
	{
		private IConfigurator[] _Конфигураторы;
		private Dictionary<string, IConfigurator> _КэшПоискаКонфигураторов;
		private Dictionary<IConfigurator, IGUISupplier> _ПоставщикиПользовательскогоИнтерфейса;


		public Контроллер(string папкаСервера)
		{
			_Конфигураторы = Загрузчик.НайтиИЗагрузить(папкаСервера);

			// Loading can succeed with zero configurators when every file fails, so the empty case
			// is rejected here.
			if (_Конфигураторы.Length == 0)
			{
				throw new ApplicationException(PS.Resource.String1);
			}

			_КэшПоискаКонфигураторов = new Dictionary<string, IConfigurator>();
		}

		public int КоличествоКонфигураторов { get { return _Конфигураторы.Length; } }

		public IConfigurator[] Конфигураторы { get { return _Конфигураторы; } }


		public IConfigurator НайтиКонфигуратор(
			string поставщикХранилищаДанных)
		{
			if (String.IsNullOrEmpty(поставщикХранилищаДанных))
				return null;

			// Кэшируемся ради оптимизации производительности: не приходится пересоздавать AssemblyName при каждом поиске.
			IConfigurator конфигуратор;
			// A miss is cached as null too, so a later lookup of the same string returns null
			// without searching again.
			if (!_КэшПоискаКонфигураторов.TryGetValue(поставщикХранилищаДанных, out конфигуратор))
			{
				 конфигуратор = _НайтиКонфигураторБезКэша(поставщикХранилищаДанных);
				_КэшПоискаКонфигураторов.Add(поставщикХранилищаДанных, конфигуратор);
			}

			return конфигуратор;
		}

		private IConfigurator _НайтиКонфигураторБезКэша(
			string поставщикХранилищаДанных)
		{
			// A comma marks a full assembly display name, such as "Name, Version=…". Without a
			// comma the value is treated as a file path or simple name; the whole file name is
			// compared first, then the part before the extension.
			if (поставщикХранилищаДанных.Contains(","))
			{
				AssemblyName имяСборкиПоставщикаХранилищаДанных;

				// An unparsable display name gives null, and that null is cached by the caller.
				try { имяСборкиПоставщикаХранилищаДанных = new AssemblyName(поставщикХранилищаДанных); }
				catch (System.Threading.ThreadAbortException) { throw; }
				catch { return null; }

				foreach (IConfigurator конфигуратор in _Конфигураторы)
				{
					AssemblyName значениеАтрибутаПоставщик = конфигуратор.DatabaseProviderAssemblyName;

					// The array is sorted by Order, so the lowest-Order matching configurator
					// wins.
					if (AssemblyName.ReferenceMatchesDefinition(имяСборкиПоставщикаХранилищаДанных, значениеАтрибутаПоставщик))
						return конфигуратор;
				}

				return null;
			}

			// Example: for "C:\p\Foo.Bar.dll" the first pass compares "Foo.Bar.dll" and the second
			// compares "Foo.Bar" with each provider assembly's simple name.
			string имяФайла = System.IO.Path.GetFileName(поставщикХранилищаДанных);
			foreach (IConfigurator конфигуратор in _Конфигураторы)
			{
				if (имяФайла == конфигуратор.DatabaseProviderAssemblyName.Name)
					return конфигуратор;
			}

			string имяФайлаБезРасширения = System.IO.Path.GetFileNameWithoutExtension(поставщикХранилищаДанных);
			foreach (IConfigurator конфигуратор in _Конфигураторы)
			{
				string имяСборкиБезРасширения = конфигуратор.DatabaseProviderAssemblyName.Name;

				if (имяФайлаБезРасширения == имяСборкиБезРасширения)
					return конфигуратор;
			}
			return null;
		}


		public IGUISupplier ПолучитьПоставщикаПользовательскогоИнтерфейса(
			IConfigurator конфигуратор)
		{
			// Created lazily; the dictionary is sized for one supplier per configurator.
			if (_ПоставщикиПользовательскогоИнтерфейса == null)
				_ПоставщикиПользовательскогоИнтерфейса = new Dictionary<IConfigurator, IGUISupplier>(_Конфигураторы.Length);

			IGUISupplier поставщик;
			if (!_ПоставщикиПользовательскогоИнтерфейса.TryGetValue(конфигуратор, out поставщик))
			{
				поставщик = конфигуратор.CreateGUISupplier();

				_ПоставщикиПользовательскогоИнтерфейса.Add(конфигуратор, поставщик);
			}

			return поставщик;
		}


		public void Dispose()
		{
			// A second call finds _Конфигураторы null and throws ObjectDisposedException.
			if (_Конфигураторы == null) throw new ObjectDisposedException(ToString());

			if (_ПоставщикиПользовательскогоИнтерфейса != null)
			{
				foreach (KeyValuePair<IConfigurator, IGUISupplier> keyValuePair in _ПоставщикиПользовательскогоИнтерфейса)
				{
					IGUISupplier поставщик = keyValuePair.Value;
					поставщик.Dispose();
				}
				_ПоставщикиПользовательскогоИнтерфейса = null;
			}

			foreach (IConfigurator конфигуратор in _Конфигураторы)
			{
				конфигуратор.Dispose();
			}
			_Конфигураторы = null;
		}
	}


}
