/*
 * Finds the profile assigned to a session, keeps a cached copy of its binary data plus a settings
 * file on local disk, and registers the loaded Profile as a configuration provider of the session.
 * ResolveProfile asks the session's resolver for the profile id and modification time. Under a
 * lock shared by all instances it compares them with the settings file to choose between the
 * cached file and a fresh download. ProfileSerializer is the binary reader and writer that Profile
 * uses, limited by a binder to the profile data types.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

using Dravodor.TemplateLibrary;

using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

namespace Dravodor.JalmeZo.ObjectModel.Data.Profiles
{
	/// <summary>
	/// Вспомогательный класс для получения профиля
	/// Сначала проверяется нужно ли грузить с сервера
	/// После получения значений профиля - обновляет сессионную конфигурацию
	/// Если профиль менеялся - обновляет бинарник и файл для обновлений для получения на клиенте
	/// </summary>
	class ProfileResolverHelper
	{
		private readonly JalmeZoSession _JalmeZoSession;
		public ProfileResolverHelper(JalmeZoSession jalmeZoSession)
		{
			_JalmeZoSession = jalmeZoSession;
		}
		/// <summary>
		/// Static, so helpers of different sessions apply profiles one at a time.
		/// </summary>
		private static object _LockRoot = new object();

		private const string JalmeZoDirectoryName = @"DRAVODOR-On-Line";
		private const string ProfileSettingsDirectoryName = "Profiles";
		private const string ProfileBinName = @"profile{0}.bin";
		private const string ProfileSettingsName = @"profile{0}.settings";

		/// <summary>
		/// пытается получить профиль
		/// </summary>
		public void ResolveProfile()
		{
			if (_JalmeZoSession.ProfileResolver == null)
				return;
			DS.OID newProfileOID;
			DateTime newModificationTime;

			if (_JalmeZoSession.ProfileResolver.GetProfileId(_JalmeZoSession, out newProfileOID, out newModificationTime))
			{
				lock (_LockRoot)
				{
					_ApplyProfile(newProfileOID, newModificationTime);
				}
			}
		}


		#region _ApplyProfile

		private void _ApplyProfile(DS.OID profileOID, DateTime modificationTime)
		{
			// Nothing is loaded for an empty or unspecified id, or for the administrator user.
			if (Converters.OID.IsEmptyOrUnspecified(profileOID))
			{
				return;
			}
			if (Converters.OID.Equals(_JalmeZoSession.UserId, Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.AdministratorUserOID))
				return;

			Stream profileStream = null;
			try
			{
				// загрузить настройки
				string modificationTimeInSettings;
				DS.OID profileOIDInSettings;

				_LoadSettings(out profileOIDInSettings, out modificationTimeInSettings);

				bool fromBin = false;

				// The cache is reused only when the stored id and modification-time text both
				// match and the binary file exists; the time is compared as DateTime.ToString()
				// text, the same form _SaveSettings writes.
				if (!DS.OIDExtensions.IsEquals(profileOID, profileOIDInSettings) || String.Compare(modificationTime.ToString(), modificationTimeInSettings) != 0
					|| !File.Exists(ProfileBinPath))
				{
					profileStream = _GetProfileAndSaveToFile(profileOID);
				}
				else
				{
					fromBin = true;
					// FileShare.ReadWrite lets other handles open the file while it is being read.
					profileStream = File.Open(ProfileBinPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
				}

				Profile profile = new Profile();
				try
				{
					profile.Load(profileStream);
				}
				catch
				{
					// A cached file that cannot be read is downloaded again once; a failure on a
					// fresh download is passed on to the caller.
					if (fromBin)
					{
						Disposable.TryDisposeAndClear(ref profileStream);
						profileStream = _GetProfileAndSaveToFile(profileOID);
						profile.Load(profileStream);
					}
					else
						throw;
				}

				//загрузка AutoHideHiddenContainers
				var autoHideContainers = _JalmeZoSession.GetObjectsProperties(
					new[] { profileOID }, new[] { Dravodor.JalmeZo.ApplicationServer.Profiles.Schema.Profile.Attributes.AutoHideHiddenContainers.Tag });

				// The flag is set only when the property exists on the profile object; otherwise
				// AutoHideContainers keeps its default false.
				if (autoHideContainers[0][0].Exists)
				{
					bool auto = autoHideContainers[0][0].Property.GetbVal();
					profile.AutoHideContainers = auto;
				}

				_JalmeZoSession.Configuration.AddProvider(profile);

				// The stream is closed before the settings file is written; the finally block then
				// finds it already cleared.
				Disposable.TryDisposeAndClear(ref profileStream);

				// Settings are written only after a fresh download that loaded without error, so
				// if that load throws they stay mismatched and the next call downloads again.
				if (!fromBin)
				{
					_SaveSettings(profileOID, modificationTime.ToString());
				}

			}
			catch (Exception)
			{
				throw;
			}
			finally
			{
				Disposable.TryDisposeAndClear(ref profileStream);
			}
		}

		/// <summary>
		/// Загружает настройки из файла
		/// </summary>
		private void _LoadSettings(out DS.OID profileOIDInSettings, out string modificationTimeInSettings)
		{
			string content = null;
			try
			{
				// A missing or unreadable file counts as empty, which yields an unspecified id and
				// an empty time and so forces a download.
				content = File.ReadAllText(ProfileSettingsPath);
			}
			catch
			{

			}
			modificationTimeInSettings = string.Empty;
			if (!string.IsNullOrEmpty(content))
			{
				// The file holds the id text and the modification time separated by ';', as
				// _SaveSettings writes them.
				var s = content.Split(';');
				content = s[0];
				modificationTimeInSettings = s[1];
			}
			profileOIDInSettings = String.IsNullOrEmpty(content) ? Converters.OID.Unspecified : Converters.OID.FromString(content);
		}

		private void _SaveSettings(DS.OID profileOID, string modificationTime)
		{
			File.WriteAllText(ProfileSettingsPath, DS.OIDExtensions.ToStringRepresentation(profileOID) + ";" + modificationTime);
		}

		/// <summary>
		/// Copies the server data into the bin file, replacing any existing one, and returns the
		/// file stream rewound to the start; the caller owns and disposes it. If the copy fails,
		/// the file stream is closed and the exception is passed on.
		/// </summary>
		private Stream _GetProfileAndSaveToFile(DS.OID profileOID)
		{
			Stream profileBin;
			//profilestream сейчас будет положен в файл ProfileBinPath
			using (Stream profileData = _JalmeZoSession.ProfilesManager.OpenProfileData(profileOID, BinaryStreamAccessMode.Read))
			{
				if (!Directory.Exists(ProfileSettingsDirectoryPath))
				{
					Directory.CreateDirectory(ProfileSettingsDirectoryPath);
				}

				profileBin = File.Create(ProfileBinPath);
				try
				{
					StreamCopy.Copy(profileData, profileBin);
				}
				catch
				{
					profileBin.Dispose();
					throw;
				}

				profileBin.Position = 0;
			}
			return profileBin;
		}
		#endregion

		private static readonly string _JalmeZoDirectoryPath;

		private static string JalmeZoDirectoryPath
		{
			get
			{
				return _JalmeZoDirectoryPath;
			}
		}

		/// <summary>
		/// Picks the base directory: the user's application-data folder if its files can be listed
		/// (the listing only checks access), else a per-user folder under common application data,
		/// else the temporary folder.
		/// </summary>
		static ProfileResolverHelper()
		{
			try
			{
				var appDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
				Directory.GetFiles(appDataPath);
				_JalmeZoDirectoryPath = Path.Combine(appDataPath, JalmeZoDirectoryName);
			}
			catch
			{
				try
				{
					_JalmeZoDirectoryPath = Path.Combine(
						Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
						JalmeZoDirectoryNameWithUserName);
				}
				catch
				{
					_JalmeZoDirectoryPath = Path.Combine(Path.GetTempPath(), JalmeZoDirectoryName);
				}
			}

		}

		/// <summary>
		/// Appends the user name and drops invalid file-name and path characters; for user name
		/// "a/b" the result is "DRAVODOR-On-Line_ab".
		/// </summary>
		private static string JalmeZoDirectoryNameWithUserName
		{
			get
			{
				var strUserName = Environment.UserName;
				var sb = JalmeZoDirectoryName + "_" + strUserName;
				string chars = new string(Path.GetInvalidFileNameChars()) + new string(Path.GetInvalidPathChars());

				for (int i = 0; i < chars.Length; i++)
				{
					sb = sb.Replace(chars[i].ToString(), "");
				}
				return sb;
			}
		}
		private static string ProfileSettingsDirectoryPath
		{
			get
			{
				return Path.Combine(JalmeZoDirectoryPath, ProfileSettingsDirectoryName);
			}
		}

		/// <summary>
		/// путь к файлу бинарника профиля
		/// </summary>
		private string ProfileBinPath
		{
			// The file name carries the session object's hash code, so hash 42 gives profile42.bin
			// and sessions with different hash codes use separate files.
			get { return Path.Combine(ProfileSettingsDirectoryPath, String.Format(ProfileBinName, _JalmeZoSession.GetHashCode())); }
		}

		/// <summary>
		/// путь к файлу с настройками
		/// </summary>
		private string ProfileSettingsPath
		{
			get { return Path.Combine(ProfileSettingsDirectoryPath, String.Format(ProfileSettingsName, _JalmeZoSession.GetHashCode())); }
		}

		/// <summary>
		/// Asks the resolver on every read and ignores its return value and the time; gives
		/// Unspecified when the session has no resolver.
		/// </summary>
		public DS.OID CurrentProfileOID
		{
			get
			{
				DateTime dt;
				DS.OID result = Converters.OID.Unspecified;
				if (_JalmeZoSession.ProfileResolver != null)
					_JalmeZoSession.ProfileResolver.GetProfileId(_JalmeZoSession, out result, out dt);
				return result;
			}
		}
	}

	/// <summary>
	/// Serializer class for ProfileConfig
	/// </summary>
	class ProfileSerializer
	{
		private static BinaryFormatter _BinaryFormatter;

		/// <summary>
		/// One BinaryFormatter with a type-restricting binder serves every Serialize and
		/// Deserialize call.
		/// </summary>
		static ProfileSerializer()
		{
			_BinaryFormatter = new BinaryFormatter();
			_BinaryFormatter.Binder = new ProfileSerializationBinder();
		}

		public static ProfileConfig Deserialize(Stream data)
		{
			return (ProfileConfig)_BinaryFormatter.Deserialize(data);
		}
		public static void Serialize(ProfileConfig value, Stream data)
		{
			_BinaryFormatter.Serialize(data, value);
		}

		/// <summary>
		/// Allows only the profile data types, enums and primitives
		/// </summary>
		private sealed class ProfileSerializationBinder : SerializationBinder
		{
			/// <summary>
			/// Resolves the type without throwing and unwraps array element types, so int[][] is
			/// checked as int. It accepts only primitives, enums, string and types in
			/// ProfileConfig's assembly and namespace; an unresolvable or other type raises
			/// SerializationException.
			/// </summary>
			public override Type BindToType(string assemblyName, string typeName)
			{
				Type type = Type.GetType(typeName + ", " + assemblyName, false);
				Type checkedType = type;
				while (checkedType != null && checkedType.IsArray)
					checkedType = checkedType.GetElementType();

				if (checkedType == null
					|| !(checkedType.IsPrimitive || checkedType.IsEnum || checkedType == typeof(string)
						|| (checkedType.Assembly == typeof(ProfileConfig).Assembly && checkedType.Namespace == typeof(ProfileConfig).Namespace)))
					throw new SerializationException("Unexpected type in profile data: " + typeName);

				return type;
			}
		}
	}
}
