/*
 * Manages user profiles held as children of the profile dictionary object, reached through the
 * session. Profiles are listed from the dictionary's profiles property, created there as new
 * children with a display name, and their body is opened as a stream. Per-user profile lists go
 * through the user's available-profiles property. Default profiles are read as OID properties and
 * then resolved to display names in a second batched read. InitializeLifetimeService returns null
 * so that a remoting proxy keeps the instance alive.
 */
using System;
using System.IO;
using DS;
using System.Collections.Generic;

using Dravodor.JalmeZo.ApplicationServer.Profiles.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ObjectModel.Data;


namespace Dravodor.JalmeZo.ObjectModel.Data.Profiles
{
	/// <summary>
	/// Предоставляет методы для управления профилями пользователей JalmeZo.
	/// </summary>
	internal class ProfilesManager : MarshalByRefObject, IProfilesManager
	{
		private readonly IJalmeZoSession _Session;

		/// <summary>
		/// Parsed once from their string form and shared by all instances.
		/// </summary>
		private static readonly TPropertyTag ProfilesTag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromString("0x81AC1F00");
		private static readonly TPropertyTag ProfileBodyTag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromString("0x81AE0102");
		private static readonly TPropertyTag UserAvailProfilesTag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromString("0x81AF1F00");

		/// <summary>
		/// Создаёт экземпляр класса ProfilesManager с указанной сессией
		/// </summary>
		/// <param name="session">Сессия используемая для доступа к ObjectDataManager и прочим обьектам объектной модели.</param>
		public ProfilesManager(IJalmeZoSession session)
		{
            _Session = session;
		}

		/// <summary>
		/// Читает список всех профилей из словаря профилей.
		/// </summary>
		/// <returns>Список профилей</returns>
		public ProfileInfo[] Profiles
		{
			get
			{
				List<ProfileInfo> result = new List<ProfileInfo>();
				using (IObjectHolder holder = _Session.OpenObject(ProfileDictionary.OID))
				{
					IObjectPropertyHolder prop = holder[ProfilesTag];
					// A dictionary without the profiles property is treated as unsupported.
					if (prop == null)
						throw new NotSupportedException();

					using (IObjectContainer container = prop.OpenChildrenObjectsContainer())
					{
						((IFetchedAttributes)container).ReSetFetchedAttributes("Display name");
						IObjectHolder[] infos = container.QueryObjects(0, false);
						for (int i = 0; i < infos.Length; i++)
							result.Add(new ProfileInfo(infos[i].Id, infos[i].DisplayName));
					}
				}

				return result.ToArray();
			}
		}

		public ProfileInfo DefaultProfile
		{
			get
			{
				// Reads the global default profile OID from the dictionary, then that profile's
				// display name in a second call; it returns null when either value is missing.
				IPropertyValueHolder[][] values = _Session.GetObjectsProperties(new OID[] { ProfileDictionary.OID },
				                                                                new TPropertyTag[] { ProfileDictionary.Attributes.GlobalDefaultProfile.Tag });

				// Indexing [0][0] relies on one row for the single OID and one value for the
				// single tag.
				if (false == values[0][0].Exists)
					return null;

				IPropertyValueHolder[][] names = _Session.GetObjectsProperties(new OID[] { values[0][0].Property.GetoidVal() },
				                                                               new TPropertyTag[] { Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName });

				if (names == null)
					return null;

				if (names[0] == null)
					return null;

				if (false == names[0][0].Exists)
					return null;

				return new ProfileInfo(values[0][0].Property.GetoidVal(), names[0][0].Property.GetstrVal());
			}
		}

		public ProfileInfo[] GetDefaultUserProfile(params OID[] userOIDs)
		{
			// One row per user, each holding that user's default profile OID if one is set.
			IPropertyValueHolder[][] userProfileIDs = _Session.GetObjectsProperties(userOIDs, new TPropertyTag[] { User.Attributes.DefaultProfile.Tag });

			Dictionary<Int32, Int32> indexMap = new Dictionary<Int32, Int32>();
			List<OID> profileIDs = new List<OID>();
			for (Int32 i = 0; i < userOIDs.Length; i++)
			{
				if (userProfileIDs[i][0].Exists)
				{
					profileIDs.Add(userProfileIDs[i][0].Property.GetoidVal());
					// Maps a user's position to its position in profileIDs, e.g. users [A, B, C]
					// where only A and C have defaults give profileIDs [pA, pC], indexMap {0→0,
					// 2→1}, and result [info(pA), null, info(pC)].
					indexMap[i] = profileIDs.Count - 1;
				}
			}

			IPropertyValueHolder[][] profilesDefaultProps = null;
			if (profileIDs.Count > 0)
				profilesDefaultProps = _Session.GetObjectsProperties(profileIDs.ToArray(), new TPropertyTag[] { Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName });

			List<ProfileInfo> result = new List<ProfileInfo>();
			for (Int32 i = 0; i < userOIDs.Length; i++)
			{
				ProfileInfo profileInfo = null;
				Int32 profilesCollectiondef;
				// A profile without a display name is labelled Resource.WithoutName; a user
				// without a default profile gets null at its position.
				if (profilesDefaultProps != null && indexMap.TryGetValue(i, out profilesCollectiondef))
					profileInfo = new ProfileInfo(profileIDs[profilesCollectiondef], profilesDefaultProps[profilesCollectiondef][0].Exists ? profilesDefaultProps[profilesCollectiondef][0].Property.GetstrVal() : Resource.WithoutName);

				result.Add(profileInfo);
			}

			return result.ToArray();
		}

		public void AddUserProfiles(OID userId, params OID[] profiles)
		{
			// The nested arrays address one user, one property and one list of profiles.
			_Session.ObjectDataManager.AddChildren(new OID[] { userId }, new TPropertyTag[][] { new TPropertyTag[] { UserAvailProfilesTag } }, new OID[][][] { new OID[][] { profiles } });
		}

		public void RemoveUserProfiles(OID userId, params OID[] profiles)
		{
			_Session.ObjectDataManager.RemoveChildren(new OID[] { userId }, new TPropertyTag[][] { new TPropertyTag[] { UserAvailProfilesTag } }, new OID[][][] { new OID[][] { profiles } });
		}

		public ProfileInfo CreateProfile(String name)
		{
			// The returned info uses the caller's name together with the new object's OID, with no
			// read-back.
			return new ProfileInfo(_Session.ObjectDataManager.CreateObject(ProfileDictionary.OID,
			                                                               ProfilesTag,
			                                                               new ObjectProperty[] { Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(name, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName) }),
			                       name);
		}

		/// <summary>
		/// Открывает содержимое профиля.
		/// </summary>
		/// <param name="profileOID">OID профиля</param>
		/// <param name="access">Режим доступа к содержимому</param>
		/// <returns>Поток, содержащий данные профиля.</returns>
		public Stream OpenProfileData(OID profileOID, BinaryStreamAccessMode access)
		{
			Stream result = null;
			using (IObjectHolder holder = _Session.OpenObject(profileOID))
			{
				IObjectPropertyHolder propHolder = holder[ProfileBodyTag];
				if (propHolder.Exists)
				{
					// A large body is opened as a stream from the store; a small one is copied
					// into a MemoryStream.
					if (propHolder.IsBinaryPropertyTooBig)
						result = propHolder.OpenStream(access, false);
					else
						result = new MemoryStream(propHolder.BinaryValue);
				}
				else
					throw new Exception("Profile body not exists!");
			}

			return result;
		}
		/// <summary>
		/// Читает ProfileInfo[] пользователя.
		/// </summary>
		/// <param name="userOID">Объект пользователя, для которого нужно прочитать профили</param>
		/// <returns>Список доступных пользователю профилей</returns>
		public ProfileInfo[] GetAvailableUserProfiles(OID userOID)
		{
			List<ProfileInfo> result = new List<ProfileInfo>();
			using (IObjectHolder holder = _Session.OpenObject(userOID))
			{
				((IFetchedAttributes)holder).ReSetFetchedAttributes(UserAvailProfilesTag);
				IObjectPropertyHolder prop = holder[UserAvailProfilesTag];
				// A user object lacking this property or its attribute means the server does not
				// support user profiles.
				if (prop == null || prop.Attribute == null)
					throw new NotSupportedException(Resource.ServerDoesnotSupportUserProfiles);

				using (IObjectContainer container = prop.OpenChildrenObjectsContainer())
				{
					((IFetchedAttributes)container).ReSetFetchedAttributes("Display name");
					IObjectHolder[] infos = container.QueryObjects(0, false);
					for (int i = 0; i < infos.Length; i++)
						result.Add(new ProfileInfo(infos[i].Id, infos[i].DisplayName));
				}
			}

			return result.ToArray();
		}

		/// <summary>
        /// Указывает что объект не должен быть уничтожен сборщиком мусора удалённого домена.
		/// </summary>
		/// <returns>null, время жизни объекта не ограничено.</returns>
		public override object InitializeLifetimeService()
		{
			return null;
		}
	}
}
