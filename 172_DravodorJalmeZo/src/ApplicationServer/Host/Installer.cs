/*
 * Registers the server as a Windows service and lets install-time parameters override its
 * defaults. The constructor sets defaults: the LocalSystem account, delayed automatic start, and
 * the default name and description. OnBeforeInstall reads the name, displayname, description,
 * startmode, dependencies and account parameters from the install context and applies them,
 * turning unparsable values into ApplicationException. Install then appends the commandline
 * parameter to the ImagePath of the newly registered service. OnBeforeUninstall re-applies the
 * name so that the matching service is removed. HelpText describes the same parameters.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ServiceProcess;
using System.Configuration.Install;
using System.Text;
using System;

namespace Dravodor.JalmeZo.ApplicationServer.Host
{
	#region Класс Installer

	/// <summary>
	/// Предоставляет компонент-установщик для <see cref="Service">службы JalmeZo</see>.
	/// </summary>
	[RunInstaller(true)]
	public class Installer : System.Configuration.Install.Installer
	{
		#region Поля

		/// <summary>
		/// Настройки установщика <see cref="Service">службы JalmeZo</see>.
		/// </summary>
		ServiceInstaller _ServiceInstaller = null;

		/// <summary>
		/// Задает имя службы из параметров контекста установки,
		/// если это требуется и возможно.
		/// </summary>
		void _SetServiceName()
		{
			// GetContextParameter yields null for an absent key, so a missing or empty /name keeps
			// the constructor's default.
			string name = GetContextParameter("name");
			if (!string.IsNullOrEmpty(name))
			{
				_ServiceInstaller.ServiceName = name;
			}

            // The display name is assigned only when given; the constructor never sets one.
            string display_name = GetContextParameter("displayname");
            if (!string.IsNullOrEmpty(display_name))
            {
                _ServiceInstaller.DisplayName = display_name;
            }
            
        }

		/// <summary>
		/// Настройки установщика процесса <see cref="Service">службы JalmeZo</see>.
		/// </summary>
		ServiceProcessInstaller _ProcessInstaller = null;

		#endregion

		#region Конструктор

		/// <summary>
		/// Выполняет инициализацию экземпляра <see cref="Installer"/>.
		/// </summary>
		public Installer()
		{
            // The process installer carries the account for the whole process; /account can
            // replace LocalSystem in OnBeforeInstall.
            _ProcessInstaller = new ServiceProcessInstaller();
            _ProcessInstaller.Account = ServiceAccount.LocalSystem;
            Installers.Add(_ProcessInstaller);

            _ServiceInstaller = new ServiceInstaller();
            _ServiceInstaller.StartType = ServiceStartMode.Automatic;
            // The delay flag applies to automatic start; a later /startmode can change StartType
            // while this flag stays set.
            _ServiceInstaller.DelayedAutoStart = true;

            // This default stays unless _SetServiceName finds a /name parameter at install or
            // uninstall time.
            _ServiceInstaller.ServiceName = Service.DefaultName;
            _ServiceInstaller.Description = Dravodor.JalmeZo.ApplicationServer.Host.Resource.ApplicationServer;

			Installers.Add(_ServiceInstaller);
		}

		#endregion

		#region Переопределяемые методы

		/// <summary>
		/// Writes the enum's names in the order Enum.GetNames returns them, joined by '|' inside
		/// braces; for names A, B, C it appends "{A|B|C}".
		/// </summary>
		static void _AppendEnumNames(StringBuilder sb, Type enumType)
		{
			sb.Append('{');
			string[] names = Enum.GetNames(enumType);
			for (int i = 0; i < names.Length; ++i)
			{
				if (i != 0)
				{
					sb.Append('|');
				}
				sb.Append(names[i]);
			}
			sb.Append('}');
		}

		/// <summary>
		/// Возвращает текст справки по использованию установщика.
		/// </summary>
		public override string HelpText
		{
			get
			{
				// The defaults shown below are read from the live installer objects, so they
				// reflect the constructor's values plus anything already applied.
				StringBuilder sb = new StringBuilder(base.HelpText);
				sb.AppendLine();

				sb.AppendLine("/name=[name]");
				sb.Append("    ");
				sb.AppendFormat(Dravodor.JalmeZo.ApplicationServer.Host.Resource.DefaultServiceName, _ServiceInstaller.ServiceName);
				sb.AppendLine();
				sb.AppendLine();

				sb.AppendLine("/displayname=[display_name]");
				sb.Append("    ");
				sb.AppendFormat("Отображаемое имя сервиса. Необязательный параметр.");
				sb.AppendLine();
				sb.AppendLine();

				sb.AppendLine("/description=[text]");
				sb.Append("    ");
				sb.AppendFormat(Dravodor.JalmeZo.ApplicationServer.Host.Resource.DefaultServiceDescription, _ServiceInstaller.Description);
				sb.AppendLine();
				sb.AppendLine();

				sb.AppendLine("/commandline=[cmdline]");
				sb.Append("    ").AppendLine(Dravodor.JalmeZo.ApplicationServer.Host.Resource.ServiceCommandLine);
				sb.AppendLine();

				sb.Append("/startmode=");
				_AppendEnumNames(sb, typeof(ServiceStartMode));
				sb.AppendLine();
				sb.Append("    ");
				sb.AppendFormat(Dravodor.JalmeZo.ApplicationServer.Host.Resource.DefaultRunningMode, _ServiceInstaller.StartType);
				sb.AppendLine();
				sb.AppendLine();

				sb.Append("/account=");
				_AppendEnumNames(sb, typeof(ServiceAccount));
				sb.AppendLine();
				sb.Append("    ");
				sb.AppendFormat(Dravodor.JalmeZo.ApplicationServer.Host.Resource.ServiceAccountType, _ProcessInstaller.Account);
				sb.AppendLine();
				sb.AppendLine();

				sb.AppendLine("/dependencies=[service_name_1;...;service_name_N]");
				sb.Append("    ");
				sb.AppendLine(Dravodor.JalmeZo.ApplicationServer.Host.Resource.ServiceDependencies);

				return sb.ToString();
			}
		}

		/// <summary>
		/// Возвращает значение параметра контекста установки по имени его ключа.
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public string GetContextParameter(string key)
		{
			try
			{
				// A missing key gives a null entry, and ToString then throws; the catch swallows
				// every exception, so null means absent or unreadable.
				return Context.Parameters[key].ToString();
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Добавить указанные сервисы к списку сервисов, от которых зависит данная служба,
		/// если они еще не были добавлены.
		/// </summary>
		/// <param name="dependencies"></param>
		/// <param name="dependenciesToAdd"></param>
		private static void _AddServiceDependencies(List<string> dependencies, params string[] dependenciesToAdd)
		{
			// An empty array is rejected the same way as null.
			if (dependenciesToAdd == null || dependenciesToAdd.Length == 0)
			{
				throw new ArgumentNullException("dependenciesToAdd");
			}

			// Keys are lower-cased so that matching is case-insensitive; two inputs that differ
			// only in case make Dictionary.Add throw ArgumentException.
			Dictionary<string, string> DependenciesToAddDictionary = new Dictionary<string, string>(dependenciesToAdd.Length);
			for (int i = 0; i < dependenciesToAdd.Length; ++i)
			{
				string depService = dependenciesToAdd[i];
				DependenciesToAddDictionary.Add(depService.ToLower(), depService);
			}

			for (int i = 0; i < dependencies.Count; ++i)
			{
				string dependencyKey = dependencies[i].ToLower();
				string dependency;
				if (DependenciesToAddDictionary.TryGetValue(dependencyKey, out dependency))
				{
					// An existing entry takes the caller's spelling and is removed from the
					// dictionary so it is not appended again. For example, dependencies ["rpcss"]
					// plus inputs "RpcSs" and "Netman" end as "RpcSs" followed by "Netman".
					dependencies[i] = dependency;
					DependenciesToAddDictionary.Remove(dependencyKey);
				}
			}

			dependencies.AddRange(DependenciesToAddDictionary.Values);
		}

		/// <summary>
		/// Запускает установку компонентов.
		/// </summary>
		/// <param name="savedState"></param>
		protected override void OnBeforeInstall(IDictionary savedState)
		{
			base.OnBeforeInstall(savedState);

			_SetServiceName();

			// Unlike name, only null is filtered, so an empty value replaces the default
			// description.
			string description = GetContextParameter("description");
			if (description != null)
			{
				_ServiceInstaller.Description = description;
			}

			string startMode = GetContextParameter("startmode");
			if (startMode != null)
			{
				try
				{
					// Parsing ignores case, so "manual" becomes Manual. On failure, the original
					// text is wrapped into the error message.
					_ServiceInstaller.StartType = (ServiceStartMode) Enum.Parse(typeof(ServiceStartMode), startMode, true);
				}
				catch (Exception exc)
				{
					throw new ApplicationException(string.Format(Dravodor.JalmeZo.ApplicationServer.Host.Resource.InvalidStartModeService, startMode), exc);
				}
			}

			var Dependencies = new List<string>();

			string dependenciesStr = GetContextParameter("dependencies");
			bool ParameterSpecified = !string.IsNullOrEmpty(dependenciesStr);
			try
			{
				if (ParameterSpecified)
				{
					// Both ';' and ',' separate names, so "RpcSs;Netman,Tcpip" gives three
					// entries. Empty segments are kept, so "a;;b" adds an empty name.
					Dependencies.AddRange(dependenciesStr.Split(';', ','));
					_ServiceInstaller.ServicesDependedOn = Dependencies.ToArray();
				}
			}
			catch (Exception exc)
			{
				if (!ParameterSpecified)
				{
					throw;
				}

				// Any failure while applying a given list is reported with the raw parameter
				// string.
				throw new ApplicationException(string.Format(Dravodor.JalmeZo.ApplicationServer.Host.Resource.InvalidDependeciesServiceValue, dependenciesStr), exc);
			}

			string account = GetContextParameter("account");
			if (account != null)
			{
				try
				{
					// The account name is matched case-insensitively against ServiceAccount, the
					// same way as the start mode.
					_ProcessInstaller.Account = (ServiceAccount)Enum.Parse(typeof(ServiceAccount), account, true);
				}
				catch (Exception exc)
				{
					throw new ApplicationException(string.Format(Dravodor.JalmeZo.ApplicationServer.Host.Resource.InvalidServiceAccount, account), exc);
				}
			}
		}

		/// <summary>
		/// Настраивает службу или прерывает установку в случае отказа пользователя.
		/// </summary>
		/// <param name="stateServer"></param>
		public override void Install(IDictionary stateServer)
		{
			// The base install runs first so that the service's registry key exists before
			// ImagePath is edited below.
			base.Install(stateServer);

			string commandline = GetContextParameter("commandline");
			if (!string.IsNullOrEmpty(commandline))
			{
				using (Microsoft.Win32.RegistryKey m = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("System"))
				{
					using (Microsoft.Win32.RegistryKey subKey = m.OpenSubKey("CurrentControlSet"))
					{
						using (Microsoft.Win32.RegistryKey key = subKey.OpenSubKey("Services"))
						{
							// The key is opened writable under the possibly overridden
							// ServiceName. The new arguments go after one space at the end of the
							// existing ImagePath.
							using (Microsoft.Win32.RegistryKey key3 = key.OpenSubKey(_ServiceInstaller.ServiceName, true))
							{
								string val = (string) key3.GetValue("ImagePath");
								val += " " + commandline;
								key3.SetValue("ImagePath", val);

								// This creates the Parameters subkey, or opens it if it already
								// exists, and closes it immediately without writing any values.
								using (key3.CreateSubKey("Parameters"))
								{}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Запускает удаление компонентов.
		/// </summary>
		/// <param name="savedState"></param>
		protected override void OnBeforeUninstall(IDictionary savedState)
		{
			// The name must be applied before the base uninstall runs, otherwise a service
			// installed under a custom /name would not be the one removed.
			_SetServiceName();

			// The base uninstall is given an empty Hashtable when no saved state exists.
			if (savedState == null)
			{
				savedState = new Hashtable();
			}

			base.OnBeforeUninstall(savedState);
		}

		/// <summary>
		/// Удаляет установленные компоненты JalmeZo.
		/// </summary>
		/// <param name="stateServer"></param>
		public override void Uninstall(IDictionary stateServer)
		{
			base.Uninstall(stateServer);
		}

		#endregion
	}
	
	#endregion
	
}
