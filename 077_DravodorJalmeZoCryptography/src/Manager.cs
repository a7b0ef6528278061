using System;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using System.Reflection;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Roles;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using System.IO;
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature;
using OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.PropertyTags;
using SchemaPropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

namespace Dravodor.JalmeZo.Cryptography
{
	/// <summary>
	/// Представляет менеджер цифровой подписи.
	/// </summary>
	public sealed class Manager
	{
		/// <summary>
		/// Ассоциированный сеанс работы с сервером JalmeZo.
		/// </summary>
		private SessionHolder _Session = null;

		/// <summary>
		/// Кеширует загруженные сборки.
		/// </summary>
		private Dictionary<string, Assembly> _LoadedAssemblies = new Dictionary<string, Assembly>();

		/// <summary>
		/// Кеширует идентификатор провайдера по умолчанию.
		/// </summary>
		private DS.OID _DefaultProviderId = OID.Unspecified;

		/// <summary>
		/// Кэширует информацию о провайдерах.
		/// </summary>
		private Dictionary<DS.OID, ProviderInfo> _ProvidersCache = new Dictionary<DS.OID, ProviderInfo>(OID.EqualityComparer.Instance);


		/// <summary>
		/// Конструктор с параметром.
		/// </summary>
		/// <param name="session">Ассоциированный сеанс сервера JalmeZo.</param>
		public Manager(Dravodor.JalmeZo.ApplicationServer.ISession session)
		{
			_Session = new SessionHolder(session);
		}


		/// <summary>
		/// Загружает сборку по имени.
		/// </summary>
		/// <param name="assemblyName">Имя сборки.</param>
		/// <returns>Информация о сборке или null, если она не найдена.</returns>
		private Assembly _LoadAssembly(string assemblyName)
		{
			// Assemblies are cached by the exact name string, so the same assembly requested under
			// two different spellings is loaded and cached twice. A null result from
			// _ReallyLoadAssembly is cached too, and later calls return it without retrying.
			Assembly result;

			if (_LoadedAssemblies.TryGetValue(assemblyName, out result))
			{
				return result;
			}

			result = this._ReallyLoadAssembly(assemblyName);
			_LoadedAssemblies [assemblyName] = result;

			return result;
		}

		/// <summary>
		/// Загружает сборку по имени.
		/// </summary>
		/// <param name="assemblyName">Имя сборки.</param>
		/// <returns>Информация о сборке или null, если она не найдена.</returns>
		private Assembly _ReallyLoadAssembly(string assemblyName)
		{
			try
			{
				// The name is tried first as an assembly display name. Any failure falls through
				// to LoadFrom, which treats the same string as a file path, so the exception a
				// caller sees comes from the path attempt.
				return Assembly.Load(assemblyName);
			}
			catch
			{
				return Assembly.LoadFrom(assemblyName);
			}
		}

		/// <summary>
		/// Получает идентификатор провайдера по умолчанию.
		/// </summary>
		public DS.OID DefaultProviderId
		{
			get
			{
				// The default provider is read from the server only while the cached value is
				// empty or unspecified. A configured value is kept until Reset clears it, so later
				// server-side changes are not seen before that.
				if (OID.IsEmptyOrUnspecified(_DefaultProviderId))
				{
					ObjectProperty[] providersDictionaryProperties = _Session.ObjectDataManager.GetProperties(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.Objects.ProvidersDictionary, PropertyTags.DefaultProvider);
					// The server can return a property with a different tag type in place of the
					// requested one, so the value is read only when the type matches. Otherwise
					// the cache stays unspecified and the next access asks the server again.
					if ((providersDictionaryProperties != null) && (providersDictionaryProperties[0].PropertyTag.Type == PropertyTags.DefaultProvider.Type))
					{
						_DefaultProviderId = providersDictionaryProperties[0].Value.GetoidVal();
					}
				}
				return _DefaultProviderId;
			}
		}

		/// <summary>
		/// Получает идентификатор провайдера по умолчанию.
		/// </summary>
		/// <returns>Идентификатор провайдера по умолчанию.</returns>
		/// <exception cref="Dravodor.JalmeZo.Cryptography.CryptographyException">Невозможно получить идентификатор по умолчанию.</exception>
		public DS.OID GetDefaultProviderId()
		{
			// The property returns an unspecified id rather than failing; this method turns that
			// case into a CryptographyException for callers that need a provider.
			DS.OID result = this.DefaultProviderId;
			if (OID.IsEmptyOrUnspecified(result))
			{
				throw new CryptographyException(Resources.DefaultProviderNotSet);
			}
			return result;
		}

		/// <summary>
		/// Получает идентификаторы провайдеров.
		/// </summary>
		public ProviderDescription[] ProviderDescriptions
		{
			get
			{
				List<ProviderDescription> result = new List<ProviderDescription>();
				DS.OID[] providersDictionaryChildren = _Session.ObjectDataManager.GetChildren(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.Objects.ProvidersDictionary, PropertyTags.Providers);
				if ((providersDictionaryChildren != null) && (providersDictionaryChildren.Length != 0))
				{
					// Each row of properties lines up by index with providersDictionaryChildren. A
					// null row means that child returned nothing and is skipped, so the result can
					// be shorter than the child list.
					ObjectProperty[][] properties = _Session.ObjectDataManager.GetProperties(providersDictionaryChildren, SchemaPropertyTags.DisplayName, SchemaPropertyTags.Description);
					for (int i = 0; i < properties.Length; i++)
					{
						if (properties[i] != null)
						{
							// Column 0 is DisplayName and column 1 is Description, in the order
							// requested. A column whose tag type does not match becomes an empty
							// string instead of an error.
							result.Add(new ProviderDescription(providersDictionaryChildren[i],
								properties[i][0].PropertyTag.Type == SchemaPropertyTags.DisplayName.Type ?
								properties[i][0].Value.GetstrVal() : string.Empty,
								properties[i][1].PropertyTag.Type == SchemaPropertyTags.Description.Type ?
								properties[i][1].Value.GetstrVal() : string.Empty)
							);
						}
					}
				}
				return result.ToArray();
			}
		}

		/// <summary>
		/// Получает провайдера по идентификатору.
		/// </summary>
		/// <param name="providerId">Идентификатор провайдера.</param>
		/// <returns>Экземпляр провайдера.</returns>
		/// <exception cref="System.InvalidOperationException">Неверная конфигурация провайдера на стороне сервера.</exception>
		/// <exception cref="System.IO.FileLoadException">Не удается загрузить файл сборки.</exception>
		/// <exception cref="System.BadImageFormatException">Файл сборки содержит неверный формат.</exception>
		public IProvider GetProvider(DS.OID providerId)
		{
			ProviderInfo providerInfo = null;
			// Only the assembly and type names are cached per provider id. A fresh provider
			// instance is created and given a new site on every call.
			if (!_ProvidersCache.TryGetValue(providerId, out providerInfo))
			{
				ObjectProperty[] properties = _Session.ObjectDataManager.GetProperties(providerId, PropertyTags.ProviderFilename, PropertyTags.ProviderClassname);
				if (properties == null)
				{
					throw new ObjectNotExists(string.Format(Resources.ProviderNotExists, OID.ToString(providerId)));
				}

				// As in the other reads, a mismatched tag type yields an empty name. The check
				// below then reports this as a provider that is not configured on the server side.
				string assemblyName = properties[0].PropertyTag.Type == PropertyTags.ProviderFilename.Type ? properties[0].Value.GetstrVal() : string.Empty;
				string typeName = properties[1].PropertyTag.Type == PropertyTags.ProviderClassname.Type ?properties[1].Value.GetstrVal() : string.Empty;
				
				
				if (string.IsNullOrEmpty(assemblyName) || string.IsNullOrEmpty(typeName))
				{
					throw new InvalidOperationException(string.Format(Resources.ProviderNotConfiguredOnServerSide, OID.ToString(providerId)));
				}

				// Nothing is cached until both names are present, so a misconfigured provider is
				// read from the server again on the next call.
				providerInfo = _ProvidersCache[providerId] = new ProviderInfo(assemblyName, typeName);
			}

			Assembly assembly = null;

            // Every FileNotFoundException, including the one thrown here for a null assembly, is
            // rethrown with only the file name and a localized message. The original exception is
            // kept as the inner one.
            try
            {
			    assembly = this._LoadAssembly(providerInfo.AssemblyName);
                if (assembly == null)
                {
                    throw new FileNotFoundException(providerInfo.AssemblyName);
                }
            }
            catch (FileNotFoundException ex)
            {
                string filename = Path.GetFileName(ex.FileName);
                throw new FileNotFoundException(string.Format(Resources.CryptoProviderFileNotFound, filename), filename, ex);
            }

			IProvider result = assembly.CreateInstance(
				providerInfo.TypeName
			) as IProvider;

			// This covers both a type missing from the assembly and a type that does not implement
			// IProvider, and both are reported as a server-side configuration error.
			if (result == null)
			{
				throw new InvalidOperationException(string.Format(Resources.ProviderNotConfiguredOnServerSide, OID.ToString(providerId)));
			}

			// The site must be set before the provider is returned; otherwise the provider has no
			// provider id or session.
			result.SetProviderSite(new ProviderSite(providerId, _Session));

			return result;
		}

		/// <summary>
		/// Создает экземпляр провайдера по умолчанию.
		/// </summary>
		/// <returns>Экземпляр провайдера.</returns>
		public IProvider CreateDefaultProviderInstance()
		{
			return GetProvider(this.GetDefaultProviderId());
		}

		/// <summary>
		/// Сбрасывает состояние.
		/// </summary>
		public void Reset()
		{
			// Only the default provider id is cleared. The provider and assembly caches stay, so a
			// changed provider file name needs a new Manager.
			_DefaultProviderId = OID.Unspecified;
		}
	}
}
