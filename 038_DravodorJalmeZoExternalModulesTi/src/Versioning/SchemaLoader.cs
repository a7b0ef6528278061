/*
 * Loads or upgrades the module's schema through the base SchemaVersionUpdater, registered under
 * the name TicketAuthentication. LoadSchema first makes sure the guest account exists with the
 * expected name and login, then deploys the schema objects with Schema.Deployer, which is disposed
 * afterwards. TicketManager assigns this guest account as the user for ticket operations.
 */
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ApplicationServer.VersionControl;
using Dravodor.JalmeZo.ExternalModules.TicketAuthentication.Schema;
using Resource = Dravodor.JalmeZo.ExternalModules.TicketAuthentication.Resource;

namespace Dravodor.JalmeZo.ExternalModules.TicketAuthentication.Versioning
{
	using FD = Dravodor.JalmeZo.ApplicationServer;
	/// <summary>
	/// Represents an initial load or upgade schema of external module
	/// </summary>
	internal class SchemaLoader : SchemaVersionUpdater
	{
		/// <summary>
		/// Default constructor. 
		/// </summary>
		/// <param name="session">Session object</param>
		public SchemaLoader(FD.ISession session) : base(session, "TicketAuthentication", 21)
		{
		}
		/// <summary>
		/// Load schema to external module system.
		/// </summary>
		/// <param name="session">Session object</param>
		public override void LoadSchema(FD.ISession session)
		{
			_CreateGuestUser(session);
			using (Deployer deployer = new Schema.Deployer(
				 new SessionHolder(session), TraceSources.Main.Instance))
			{
				deployer.Deploy();
			}
		}

		private void _CreateGuestUser(Dravodor.JalmeZo.ApplicationServer.ISession session)
		{
			// When the guest OID does not exist, a disabled account is created with that OID;
			// otherwise only a display name that differs from the resource text triggers an
			// update.
			if (!session.ObjectDataManager.GetExistance(GuestUser.GuestUserID))
			{
				UserInfo guestUser = new UserInfo();

				guestUser.AccountOptions = AccountOptions.Disabled;
				guestUser.Description = Dravodor.JalmeZo.ExternalModules.TicketAuthentication.Resource.GuestUserDescription;
				guestUser.FullName = Dravodor.JalmeZo.ExternalModules.TicketAuthentication.Resource.GuestUserDisplayName;
				guestUser.Login = "Ticket authentication account";
				guestUser.UserOID = GuestUser.GuestUserID;

				session.AccessControlManager.UserManagment.Create(guestUser);
			}
			else if (session.ObjectDataManager.GetObjectDisplayName(GuestUser.GuestUserID) != Dravodor.JalmeZo.ExternalModules.TicketAuthentication.Resource.GuestUserDisplayName)
			{
				// The repair rewrites both the display name and the login, restoring the login
				// even if only the name had changed; an account whose name already matches is left
				// untouched, login included.
				System.Collections.Generic.List<DS.ObjectProperty> properties =
					new System.Collections.Generic.List<DS.ObjectProperty>();

				properties.Add(ObjectPropertyBuilder.Create(Dravodor.JalmeZo.ExternalModules.TicketAuthentication.Resource.GuestUserDisplayName, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName));
				properties.Add(ObjectPropertyBuilder.Create("Ticket authentication account", Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserLogin));

				session.ObjectDataManager.SetProperties(GuestUser.GuestUserID, properties.ToArray());
			}
		}
	}
}
