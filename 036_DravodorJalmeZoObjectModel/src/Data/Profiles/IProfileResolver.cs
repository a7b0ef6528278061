using System;
using OID = DS.OID;
using UserPropertyTag = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyTag;

namespace Dravodor.JalmeZo.ObjectModel.Data.Profiles
{
	/// <summary>
	/// Default ProfileResolver.
	/// This resolves the profile of the user
	/// logged on (connected to) the Server.
	/// </summary>
	public class DefaultProfileResolver : MarshalByRefObject,
		IProfileResolver
	{
		/// <summary>
		/// Lazily created shared instance that backs the Instance property.
		/// </summary>
		static DefaultProfileResolver _DefaultProfileResolver;

		/// <summary>
		/// Infrastructure.
		/// </summary>
		/// <param name="session"></param>
		/// <param name="profileId"></param>
		/// <param name="modificationTime"></param>
		/// <returns></returns>
		public bool GetProfileId(IJalmeZoSession session, out OID profileId, out DateTime modificationTime)
		{
			// Defaults are set first because out parameters must be assigned on every path,
			// including the early false returns.
			profileId = UserPropertyTag.DefaultUserOID;
			modificationTime = DateTime.UtcNow;
			try
			{
				// The inner try lets a server failure fall back to the profiles manager, and the
				// outer catch turns any failure in that fallback into false.
				try
				{
					// Try getting the current user profile known on the server.
					session.Session.GetCurrentUserProfile(out profileId, out modificationTime);
				}
				catch // Ignore server exceptions here.
				{
					// If failed getting the current user, get the profile defined as
					// default user profile.
					IProfilesManager profileManager = session.ProfilesManager;
					// One user id is passed, so only the first result element is read.
					ProfileInfo[] profile = profileManager.GetDefaultUserProfile(new OID[] { session.UserId });
					if (profile[0] == null)
						profile[0] = profileManager.DefaultProfile;

					// If failed getting the default user, get the profile defined as
					// installation default profile.

					if (profile[0] == null)
						return false;// Failed getting profile.
					// The modification time keeps the UtcNow default on this path, because only
					// the profile id comes from the fallback lookup.
					profileId = profile[0].Id;
				}
			}
			catch
			{
				return false;// Failed getting profile.
			}
			return true;
		}

		/// <summary>
		/// Makes the object live forever.
		/// </summary>
		/// <returns></returns>
		public override object InitializeLifetimeService()
		{
			// Returning null gives the remoted resolver an unlimited lease, so it is not collected
			// while clients still hold it.
			return null;
		}

		/// <summary>
		/// Returns an instance of DefaultProfileResolver
		/// </summary>
		public static DefaultProfileResolver Instance
		{
			get
			{
				// Not synchronized, so concurrent first calls may each create an instance, and
				// only the last one is stored.
				if (_DefaultProfileResolver == null)
					_DefaultProfileResolver = new DefaultProfileResolver();

				return _DefaultProfileResolver;
			}
		}
	}

	/// <summary>
	/// Serializable so it can be passed by value across remoting boundaries.
	/// </summary>
	[Serializable]
	public class ProfileInfo
	{
		public OID Id;

		public string DisplayName;

		public ProfileInfo(OID oid, string name)
		{
			Id = oid;
			DisplayName = name;
		}

		public override string ToString()
		{
			return DisplayName;
		}
	}
}
