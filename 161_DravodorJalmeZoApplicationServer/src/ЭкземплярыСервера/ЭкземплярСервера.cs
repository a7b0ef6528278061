using System;
using System.Collections.Generic;
using System.Configuration.Install;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configurator;
using Dravodor.JalmeZo.ApplicationServer.Host.Configurator.ПроверкаИНастройкаОС;
using Dravodor.JalmeZo.ApplicationServer.Host.Configurator.СборИнформации;
using Dravodor.JalmeZo.ApplicationServer.Host.Configurator.Утилиты;

namespace Dravodor.JalmeZo.ApplicationServer.Host.Configurator.ЭкземплярыСервера
{
	/// <summary>
	/// One application server instance: a folder under the instances folder that holds the instance's copy of
	/// the host configuration file (database provider, connection string, remoting channels), its License.xml
	/// and its certificates, and the system service that runs the host with that configuration file.
	/// Changes are kept in memory until <see cref="СохранитьИзменения"/>.
	/// </summary>
	internal class ЭкземплярСервера
	{
		[Flags]
		public enum СоответствиеИмениСлужбы
		{
			ИгнорироватьРегистрСимволов = 1,
			Префикс = 2,
			Полное = 4,
			Суффикс = 8
		}

		public delegate void ServerInstanceFolderCreated(object sender, InstanceFolderArgs e);

		private const string КраткоеИмяФайлаКонфигурации = "JalmeZo Application Server.exe.config";
		private const string КраткоеИмяФайлаЛицензии = "License.xml";
		private const string КраткоеИмяФайлаОтсоединённогоСостояния = "DetachedState.xml";
		private const string ПутьКаналов = "/configuration/system.runtime.remoting/application/channels";

		private readonly Контроллер _Контроллер;
		private XmlDocument _Конфигурация;
		private bool _Новый;
		private bool _Удалён;
		private bool _ПапкаСозданаЭтимЭкземпляром;
		private string _Имя;
		private string _ОригинальноеИмя;
		private string _ИмяФайлаЛицензии;
		private string _ПоставщикХранилищаДанных;
		private string _СтрокаПодключенияПровайдераХранилищаДанных;
		private List<Channel> _Каналы;
		private int[] _СохранённыеПорты;
		private List<string> _PFXfiles = new List<string>();
		private List<string> _ЗависимостьОтСлужб = new List<string>();
		private bool _ЗависимостиИзменены;

		public event ServerInstanceFolderCreated OnNewServerFolderCreated;

		private ЭкземплярСервера(Контроллер контроллер)
		{
			_Контроллер = контроллер;
		}

		/// <summary>
		/// A new, not yet saved instance whose settings start from the server's base configuration file.
		/// </summary>
		public static ЭкземплярСервера Создать(Контроллер контроллер, string имяБазовогоФайлаКонфигурации)
		{
			ЭкземплярСервера экземпляр = new ЭкземплярСервера(контроллер);
			экземпляр._Новый = true;
			экземпляр._ЗагрузитьКонфигурацию(имяБазовогоФайлаКонфигурации);
			экземпляр._ИмяФайлаЛицензии = string.Empty;
			return экземпляр;
		}

		/// <summary>
		/// The instance kept in the given instance folder.
		/// </summary>
		public static ЭкземплярСервера Загрузить(Контроллер контроллер, string папка)
		{
			ЭкземплярСервера экземпляр = new ЭкземплярСервера(контроллер);
			экземпляр._Загрузить(Path.GetFileName(ПутьФайловойСистемы.УдалитьПоследнийРазделительПути(папка)));
			return экземпляр;
		}

		private void _Загрузить(string имя)
		{
			_Имя = _ОригинальноеИмя = имя;
			string папка = ИмяПапкиЭкземпляраСервера;
			_ЗагрузитьКонфигурацию(Path.Combine(папка, КраткоеИмяФайлаКонфигурации));
			_ИмяФайлаЛицензии = Path.Combine(папка, КраткоеИмяФайлаЛицензии);
			_СохранённыеПорты = _Порты(_Каналы);
			_ЗависимостьОтСлужб = new List<string>();
			try
			{
				using (ServiceController служба = new ServiceController(ИмяСлужбы))
					foreach (ServiceController зависимость in служба.ServicesDependedOn)
						_ЗависимостьОтСлужб.Add(зависимость.ServiceName);
			}
			catch (InvalidOperationException)
			{
				// The service is not installed (the instance is detached): it has no dependencies yet.
			}
			_ЗависимостиИзменены = false;
			_PFXfiles = new List<string>();
		}

		private void _ЗагрузитьКонфигурацию(string имяФайла)
		{
			_Конфигурация = new XmlDocument();
			_Конфигурация.XmlResolver = null;
			_Конфигурация.Load(имяФайла);
			_ПоставщикХранилищаДанных = _ПолучитьПараметр("DatabaseProvider");
			_СтрокаПодключенияПровайдераХранилищаДанных = _ПолучитьПараметр("ConnectionString");
			_Каналы = new List<Channel>();
			XmlNode каналы = _Конфигурация.SelectSingleNode(ПутьКаналов);
			if (каналы != null)
				foreach (XmlNode канал in каналы.SelectNodes("channel"))
					_Каналы.Add(new Channel(канал));
		}

		#region Свойства

		public string Имя
		{
			get { return _Имя; }
			set { _Имя = value; }
		}

		/// <summary>
		/// The name under which the instance is saved; null for a new instance.
		/// </summary>
		public string ОригинальноеИмя
		{
			get { return _ОригинальноеИмя; }
		}

		public bool Новый
		{
			get { return _Новый; }
		}

		public string ИмяПапкиЭкземпляраСервера
		{
			get { return Path.Combine(_Контроллер.ИмяПапкиЭкземпляровСервера, (_Новый ? _Имя : _ОригинальноеИмя) ?? string.Empty); }
		}

		public string ИмяФайлаЛицензии
		{
			get { return _ИмяФайлаЛицензии; }
			set { _ИмяФайлаЛицензии = value; }
		}

		/// <summary>
		/// The port of the first channel; the other channels keep their distance to it unless they were set by hand.
		/// </summary>
		public string БазовыйСетевойПорт
		{
			get { return _Каналы.Count == 0 ? null : _Каналы[0].port.ToString(); }
			set
			{
				int новыйПорт = int.Parse(value);
				int[] порты = _ПортыПриБазовом(новыйПорт);
				for (int i = 0; i < порты.Length; i++)
					_Каналы[i].port = порты[i];
			}
		}

		public string ПоставщикХранилищаДанных
		{
			get { return _ПоставщикХранилищаДанных; }
			set { _ПоставщикХранилищаДанных = value; }
		}

		public string СтрокаПодключенияПровайдераХранилищаДанных
		{
			get { return _СтрокаПодключенияПровайдераХранилищаДанных; }
			set { _СтрокаПодключенияПровайдераХранилищаДанных = value; }
		}

		/// <summary>
		/// The configurator of the chosen provider; it prepares the data storage when the instance is saved.
		/// </summary>
		public IConfigurator Configurator { get; set; }

		/// <summary>
		/// The connection string of the clients of this instance (its first channel on this computer).
		/// </summary>
		public string СтрокаПодключения
		{
			get { return string.Format("URL=corbaloc::1.2@localhost:{0}/AccessRoot", БазовыйСетевойПорт); }
		}

		/// <summary>
		/// When set, the channels are saved without their bindTo address, so the server listens on every interface.
		/// </summary>
		public bool УстановитьСерверНаВсеСетевыеИнтерфейсы { get; set; }

		public bool DatabaseForNewInstanceReady { get; set; }

		public List<Channel> AllChannels
		{
			get { return _Каналы; }
			set { _Каналы = value; }
		}

		/// <summary>
		/// Certificate files chosen for SSL channels; they are copied into the instance folder on save.
		/// </summary>
		public List<string> PFXfiles
		{
			get { return _PFXfiles; }
			set { _PFXfiles = value; }
		}

		public bool AdvancedChannelSettings { get; set; }

		/// <summary>
		/// On removal the instance folder is kept (with the state of its service) instead of being deleted.
		/// </summary>
		public bool СохранятьДанныеПриУдалении { get; set; }

		public bool УдалятьНастройкиВКорзину { get; set; }

		public static bool УдалениеНастроекВКорзинуПоддерживается
		{
			get { return Корзина.Поддерживается; }
		}

		public string РекомендованноеИмяХранилищаДанных
		{
			get
			{
				string имя = ProductName.Name + "_" + _Имя;
				return new string(имя.Select(c => char.IsLetterOrDigit(c) ? c : '_').ToArray());
			}
		}

		public string ИмяСлужбы
		{
			get
			{
				// The same name the solution deployer looks the service up by.
				string имяСлужбы = "FD22 - " + (_Новый ? _Имя : _ОригинальноеИмя);
				if (имяСлужбы.Length > 50)
					имяСлужбы = имяСлужбы.Substring(0, 50) + имяСлужбы.GetHashCode().ToString();
				return имяСлужбы;
			}
		}

		private string _ИмяФайлаКонфигурации
		{
			get { return Path.Combine(ИмяПапкиЭкземпляраСервера, КраткоеИмяФайлаКонфигурации); }
		}

		#endregion

		#region Проверки

		public void УбедитьсяВПравильностиИмени(string имя)
		{
			if (string.IsNullOrWhiteSpace(имя) || имя.IndexOfAny(Path.GetInvalidFileNameChars()) != -1 || имя.Trim() != имя || имя.EndsWith("."))
				throw new ApplicationException(string.Format(Resource.InvalidInstanceName, ProductName.Name, имя));
		}

		/// <summary>
		/// A licence file must exist and hold a licence of the application server.
		/// </summary>
		public static void УбедитьсяВПравильностиФайлаЛицензии(string имяФайла)
		{
			if (!File.Exists(имяФайла))
				throw new ApplicationException(string.Format(Resource.LicenseFileNotFound, имяФайла));
			XmlDocument документ = new XmlDocument();
			документ.XmlResolver = null;
			try
			{
				документ.Load(имяФайла);
			}
			catch (XmlException исключение)
			{
				throw new ApplicationException(string.Format(Resource.LicenseFileInvalid, имяФайла, ProductName.Name), исключение);
			}
			if (документ.DocumentElement.LocalName != "JalmeZoApplicationServerLicense")
				throw new ApplicationException(string.Format(Resource.LicenseFileInvalid, имяФайла, ProductName.Name));
		}

		public void ВалидироватьНовыйБазовыйСетевойПорт(string порт)
		{
			_ВалидироватьПорты(_ПортыПриБазовом(int.Parse(порт)));
		}

		public void ВалидироватьНовыйБазовыйСетевойПорт()
		{
			_ВалидироватьПорты(_Порты(_Каналы));
		}

		private void _ВалидироватьПорты(int[] порты)
		{
			foreach (int порт in порты)
			{
				ЭкземплярСервера другой = _Контроллер.ПолучитьЭкземплярСервераИспользующегоСетевойПорт(порт.ToString(), this);
				if (другой != null)
					throw new InvalidOperationException(string.Format(Resource.PortUsedByInstance, порт, другой.Имя));
				// The saved instance's own running server holds its saved ports.
				if ((_СохранённыеПорты == null || Array.IndexOf(_СохранённыеПорты, порт) == -1) && СетевойПорт.Занят(порт))
					throw new ApplicationException(string.Format(Resource.PortIsBusy, порт));
			}
		}

		public bool ИспользуетСетевойПорт(string порт)
		{
			return _Каналы.Exists(канал => канал.port.ToString() == порт);
		}

		public string ПолучитьПредставлениеНабораИспользуемыхПортов()
		{
			return string.Join(", ", _Порты(_Каналы).Select(порт => порт.ToString()).ToArray());
		}

		private static int[] _Порты(List<Channel> каналы)
		{
			return каналы.Select(канал => канал.port).ToArray();
		}

		private int[] _ПортыПриБазовом(int базовыйПорт)
		{
			int[] порты = _Порты(_Каналы);
			if (порты.Length == 0)
				return порты;
			int сдвиг = базовыйПорт - порты[0];
			if (AdvancedChannelSettings)
				порты[0] = базовыйПорт;
			else
				for (int i = 0; i < порты.Length; i++)
					порты[i] += сдвиг;
			return порты;
		}

		#endregion

		#region Зависимости службы

		public string[] ЗависимостьОтСлужб
		{
			get { return _ЗависимостьОтСлужб.ToArray(); }
		}

		public void ДобавитьЗависимостьОтСлужбы(string имяСлужбы)
		{
			ДобавитьЗависимостьОтСлужб(имяСлужбы);
		}

		/// <summary>
		/// For each name, true when it was added, false when the instance already depended on it.
		/// </summary>
		public bool[] ДобавитьЗависимостьОтСлужб(params string[] именаСлужб)
		{
			bool[] результат = new bool[именаСлужб.Length];
			for (int i = 0; i < именаСлужб.Length; i++)
			{
				if (_ЗависимостьОтСлужб.Exists(имя => string.Equals(имя, именаСлужб[i], StringComparison.OrdinalIgnoreCase)))
					continue;
				_ЗависимостьОтСлужб.Add(именаСлужб[i]);
				результат[i] = true;
				_ЗависимостиИзменены = true;
			}
			return результат;
		}

		/// <summary>
		/// Removes the dependencies that match the name and returns them.
		/// </summary>
		public string[] УдалитьСлужбыИзЗависимостей(string имяСлужбы, СоответствиеИмениСлужбы соответствие)
		{
			string[] удалённые = _ЗависимостьОтСлужб.Where(имя => _Соответствует(имя, имяСлужбы, соответствие)).ToArray();
			if (удалённые.Length != 0)
			{
				_ЗависимостьОтСлужб.RemoveAll(имя => _Соответствует(имя, имяСлужбы, соответствие));
				_ЗависимостиИзменены = true;
			}
			return удалённые;
		}

		/// <summary>
		/// For each name, true when some dependency matching it was removed.
		/// </summary>
		public bool[] УдалитьСлужбыИзЗависимостей(СоответствиеИмениСлужбы соответствие, params string[] именаСлужб)
		{
			bool[] результат = new bool[именаСлужб.Length];
			for (int i = 0; i < именаСлужб.Length; i++)
				результат[i] = УдалитьСлужбыИзЗависимостей(именаСлужб[i], соответствие).Length != 0;
			return результат;
		}

		private static bool _Соответствует(string зависимость, string имяСлужбы, СоответствиеИмениСлужбы соответствие)
		{
			StringComparison сравнение = (соответствие & СоответствиеИмениСлужбы.ИгнорироватьРегистрСимволов) != 0
				? StringComparison.OrdinalIgnoreCase
				: StringComparison.Ordinal;
			return ((соответствие & СоответствиеИмениСлужбы.Полное) != 0 && string.Equals(зависимость, имяСлужбы, сравнение))
				|| ((соответствие & СоответствиеИмениСлужбы.Префикс) != 0 && зависимость.StartsWith(имяСлужбы, сравнение))
				|| ((соответствие & СоответствиеИмениСлужбы.Суффикс) != 0 && зависимость.EndsWith(имяСлужбы, сравнение));
		}

		#endregion

		#region Сохранение, удаление, присоединение

		/// <summary>
		/// Writes the pending changes: creates, changes or removes the instance folder and its service.
		/// </summary>
		public void СохранитьИзменения()
		{
			if (_Удалён)
			{
				_ЗавершитьУдаление();
				return;
			}

			УбедитьсяВПравильностиИмени(_Имя);
			if (_Новый)
			{
				string папка = ИмяПапкиЭкземпляраСервера;
				Directory.CreateDirectory(папка);
				_ПапкаСозданаЭтимЭкземпляром = true;
				if (OnNewServerFolderCreated != null)
					OnNewServerFolderCreated(this, new InstanceFolderArgs(папка));
				_ЗаписатьФайлы();
				_ПодготовитьХранилищеДанных();
				_УстановитьСлужбу(null);
				_ЗапуститьСлужбу();
				_Новый = false;
				_ОригинальноеИмя = _Имя;
				_СохранённыеПорты = _Порты(_Каналы);
				_ЗависимостиИзменены = false;
				_Контроллер.СообщитьОСозданииЭкземпляраСервера(this);
				return;
			}

			bool переименован = _Имя != _ОригинальноеИмя;
			bool службаРаботала = _СлужбаРаботает;
			JalmeZoApplicationServerInstanceDetachedState состояние = null;
			if (переименован || _ЗависимостиИзменены)
				состояние = _ОтсоединитьСлужбу();
			else
				ОстановитьСлужбу();
			if (переименован)
			{
				Directory.Move(ИмяПапкиЭкземпляраСервера, Path.Combine(_Контроллер.ИмяПапкиЭкземпляровСервера, _Имя));
				_ОригинальноеИмя = _Имя;
			}
			_ЗаписатьФайлы();
			_ПодготовитьХранилищеДанных();
			if (состояние != null)
				_УстановитьСлужбу(состояние.StartupMode);
			if (службаРаботала)
				_ЗапуститьСлужбу();
			_СохранённыеПорты = _Порты(_Каналы);
			_ЗависимостиИзменены = false;
			_Контроллер.СообщитьОбИзмененииЭкземпляраСервера(this);
		}

		/// <summary>
		/// Drops the unsaved changes; a removal not yet saved is undone and the service is attached again.
		/// </summary>
		public void ОткатитьИзменения()
		{
			if (_Новый)
				return;
			if (_Удалён)
			{
				_Удалён = false;
				Присоединить(null, null);
			}
			_Загрузить(_ОригинальноеИмя);
		}

		/// <summary>
		/// Stops and removes the service at once (its state is kept in the instance folder); the folder is
		/// removed on <see cref="СохранитьИзменения"/>. A folder this object has just created is removed at once.
		/// </summary>
		public void Удалить()
		{
			if (!_Новый || _ПапкаСозданаЭтимЭкземпляром)
				_СохранитьОтсоединённоеСостояние(_ОтсоединитьСлужбу());
			_Удалён = true;
			if (_ПапкаСозданаЭтимЭкземпляром && Directory.Exists(ИмяПапкиЭкземпляраСервера))
			{
				Directory.Delete(ИмяПапкиЭкземпляраСервера, true);
				_ПапкаСозданаЭтимЭкземпляром = false;
			}
		}

		private void _ЗавершитьУдаление()
		{
			string папка = ИмяПапкиЭкземпляраСервера;
			if (!СохранятьДанныеПриУдалении && Directory.Exists(папка))
			{
				if (УдалятьНастройкиВКорзину && УдалениеНастроекВКорзинуПоддерживается)
					Корзина.Удалить(папка);
				else
					Directory.Delete(папка, true);
			}
			_Контроллер.СообщитьОбУдаленииЭкземпляраСервера(this);
		}

		/// <summary>
		/// Installs the service of a detached instance again with its former start mode, lets the provider
		/// configurator attach to the instance and starts the service if it was running when detached.
		/// </summary>
		public void Присоединить(MethodInvoker присоединитьКонфигуратор, JalmeZoApplicationServerInstanceDetachedState состояние)
		{
			string файлСостояния = Path.Combine(ИмяПапкиЭкземпляраСервера, КраткоеИмяФайлаОтсоединённогоСостояния);
			if (состояние == null && File.Exists(файлСостояния))
			{
				XmlSerializer сериализатор = new XmlSerializer(typeof(JalmeZoApplicationServerInstanceDetachedState));
				using (Stream поток = File.OpenRead(файлСостояния))
					состояние = (JalmeZoApplicationServerInstanceDetachedState)сериализатор.Deserialize(поток);
			}
			if (!_СлужбаУстановлена)
				_УстановитьСлужбу(состояние == null ? null : состояние.StartupMode);
			if (присоединитьКонфигуратор != null)
				присоединитьКонфигуратор();
			if (состояние != null && состояние.ServiceWasRunning)
				_ЗапуститьСлужбу();
			if (File.Exists(файлСостояния))
				File.Delete(файлСостояния);
		}

		public void ОстановитьСлужбу()
		{
			if (!_СлужбаУстановлена)
				return;
			using (ServiceController служба = new ServiceController(ИмяСлужбы))
			{
				if (служба.Status == ServiceControllerStatus.Stopped)
					return;
				служба.Stop();
				служба.WaitForStatus(ServiceControllerStatus.Stopped, Валидация.ТаймаутЗапускаСлужб);
			}
		}

		private void _ЗаписатьФайлы()
		{
			string папка = ИмяПапкиЭкземпляраСервера;
			_УстановитьПараметр("DatabaseProvider", _ПоставщикХранилищаДанных);
			_УстановитьПараметр("ConnectionString", _СтрокаПодключенияПровайдераХранилищаДанных);
			_ЗаписатьКаналы();
			_Конфигурация.Save(_ИмяФайлаКонфигурации);

			string файлЛицензии = Path.Combine(папка, КраткоеИмяФайлаЛицензии);
			if (!string.IsNullOrEmpty(_ИмяФайлаЛицензии) && !ПутьФайловойСистемы.Равны(_ИмяФайлаЛицензии, файлЛицензии))
			{
				File.Copy(_ИмяФайлаЛицензии, файлЛицензии, true);
				_ИмяФайлаЛицензии = файлЛицензии;
			}

			foreach (string сертификат in _PFXfiles)
				File.Copy(сертификат, Path.Combine(папка, Path.GetFileName(сертификат)), true);
			_PFXfiles.Clear();
		}

		private void _ПодготовитьХранилищеДанных()
		{
			if (Configurator != null)
				Configurator.PrepareStorageDataBase(_ИмяФайлаКонфигурации, _СтрокаПодключенияПровайдераХранилищаДанных);
		}

		#endregion

		#region Файл конфигурации

		private string _ПолучитьПараметр(string ключ)
		{
			XmlElement параметр = (XmlElement)_Конфигурация.SelectSingleNode("/configuration/appSettings/add[@key='" + ключ + "']");
			return параметр == null ? null : параметр.GetAttribute("value");
		}

		private void _УстановитьПараметр(string ключ, string значение)
		{
			XmlElement параметр = (XmlElement)_Конфигурация.SelectSingleNode("/configuration/appSettings/add[@key='" + ключ + "']");
			if (параметр == null)
			{
				XmlElement параметры = (XmlElement)_Конфигурация.SelectSingleNode("/configuration/appSettings");
				if (параметры == null)
					параметры = (XmlElement)_Конфигурация.DocumentElement.PrependChild(_Конфигурация.CreateElement("appSettings"));
				параметр = (XmlElement)параметры.AppendChild(_Конфигурация.CreateElement("add"));
				параметр.SetAttribute("key", ключ);
			}
			параметр.SetAttribute("value", значение ?? string.Empty);
		}

		/// <summary>
		/// One channel element per channel, in order; added channels are copies of the first element, so they
		/// keep its channel type and sink providers.
		/// </summary>
		private void _ЗаписатьКаналы()
		{
			XmlNode каналы = _Конфигурация.SelectSingleNode(ПутьКаналов);
			XmlNodeList узлы = каналы.SelectNodes("channel");
			XmlNode образец = узлы[0];
			for (int i = _Каналы.Count; i < узлы.Count; i++)
				каналы.RemoveChild(узлы[i]);
			for (int i = 0; i < _Каналы.Count; i++)
			{
				XmlElement узел = (XmlElement)(i < узлы.Count ? узлы[i] : каналы.AppendChild(образец.CloneNode(true)));
				Channel канал = _Каналы[i];
				узел.SetAttribute("name", канал.name);
				узел.SetAttribute("port", канал.port.ToString());
				_УстановитьАтрибут(узел, "bindTo", УстановитьСерверНаВсеСетевыеИнтерфейсы ? null : канал.bindTo);
				_УстановитьАтрибут(узел, "machineName", канал.machineName);
				_УстановитьАтрибут(узел, "SSLServerCertificatePath", канал.protection ? канал.SSLServerCertificatePath : null);
				_УстановитьАтрибут(узел, "SSLServerCertificatePassword", канал.protection ? канал.SSLServerCertificatePassword : null);
			}
		}

		private static void _УстановитьАтрибут(XmlElement узел, string имя, string значение)
		{
			if (string.IsNullOrEmpty(значение))
				узел.RemoveAttribute(имя);
			else
				узел.SetAttribute(имя, значение);
		}

		#endregion

		#region Служба

		private bool _СлужбаУстановлена
		{
			get
			{
				string имяСлужбы = ИмяСлужбы;
				return ServiceController.GetServices().Any(служба => string.Equals(служба.ServiceName, имяСлужбы, StringComparison.OrdinalIgnoreCase));
			}
		}

		private bool _СлужбаРаботает
		{
			get
			{
				if (!_СлужбаУстановлена)
					return false;
				using (ServiceController служба = new ServiceController(ИмяСлужбы))
					return служба.Status != ServiceControllerStatus.Stopped;
			}
		}

		/// <summary>
		/// Installs the host as a service that runs with this instance's configuration file.
		/// </summary>
		private void _УстановитьСлужбу(string режимЗапуска)
		{
			List<string> аргументы = new List<string>
			{
				"/LogFile=",
				"/name=" + ИмяСлужбы,
				"/displayname=" + string.Format("{0} Application Server ({1})", ProductName.Name, _Имя),
				"/commandline=\"" + _ИмяФайлаКонфигурации + "\""
			};
			if (!string.IsNullOrEmpty(режимЗапуска))
				аргументы.Add("/startmode=" + режимЗапуска);
			if (_ЗависимостьОтСлужб.Count != 0)
				аргументы.Add("/dependencies=" + string.Join(";", _ЗависимостьОтСлужб.ToArray()));
			аргументы.Add(ЛокаторПриложений.СерверПриложенийJalmeZo);
			ManagedInstallerClass.InstallHelper(аргументы.ToArray());
		}

		/// <summary>
		/// Stops and uninstalls the service; returns its state (null when it was not installed).
		/// </summary>
		private JalmeZoApplicationServerInstanceDetachedState _ОтсоединитьСлужбу()
		{
			if (!_СлужбаУстановлена)
				return null;
			JalmeZoApplicationServerInstanceDetachedState состояние = new JalmeZoApplicationServerInstanceDetachedState();
			using (ServiceController служба = new ServiceController(ИмяСлужбы))
			{
				состояние.ServiceWasRunning = служба.Status != ServiceControllerStatus.Stopped;
				состояние.StartupMode = служба.StartType.ToString();
			}
			ОстановитьСлужбу();
			ManagedInstallerClass.InstallHelper(new[] { "/u", "/LogFile=", "/name=" + ИмяСлужбы, ЛокаторПриложений.СерверПриложенийJalmeZo });
			return состояние;
		}

		private void _СохранитьОтсоединённоеСостояние(JalmeZoApplicationServerInstanceDetachedState состояние)
		{
			if (состояние == null || !Directory.Exists(ИмяПапкиЭкземпляраСервера))
				return;
			XmlSerializer сериализатор = new XmlSerializer(typeof(JalmeZoApplicationServerInstanceDetachedState));
			using (Stream поток = File.Create(Path.Combine(ИмяПапкиЭкземпляраСервера, КраткоеИмяФайлаОтсоединённогоСостояния)))
				сериализатор.Serialize(поток, состояние);
		}

		private void _ЗапуститьСлужбу()
		{
			using (ServiceController служба = new ServiceController(ИмяСлужбы))
			{
				if (служба.Status == ServiceControllerStatus.Running)
					return;
				служба.Start();
				служба.WaitForStatus(ServiceControllerStatus.Running, Валидация.ТаймаутЗапускаСлужб);
				if (служба.Status != ServiceControllerStatus.Running)
					throw new ApplicationException(string.Format(Валидация.СообщениеОНевозможностиЗапускаСлужбы, ИмяСлужбы));
			}
		}

		#endregion

		public override string ToString()
		{
			return _Имя;
		}
	}
}
