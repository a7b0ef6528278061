using System.Linq;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using AccessControlTags = Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags;
using ObjectTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

namespace JalmeZo.Web.Site.ServerJobs.Tests
{
	/// <summary>The user's own folders on the server (the private folders its messaging keeps), read and filled through the user's session.</summary>
	public static class UserFolders
	{
		public static DS.OID PrivateFolders(ISession session)
		{
			return session.ObjectDataManager.GetProperties(session.AccessControlManager.RoleManager.ActAsUserOID,
				new[] { AccessControlTags.UserPrivateEntryPoint })[0].Value.GetoidVal();
		}

		public static DS.OID Folder(ISession session, string displayName)
		{
			DS.OID[] folders = session.ObjectDataManager.GetChildren(new[] { PrivateFolders(session) },
				new[] { ObjectWithMessageFolders.PR_CONTAINER_HIERARCHY }, default(DS.TableRestriction), default(DS.SortOrderSet));
			return folders.Single(oid => session.ObjectDataManager.GetObjectDisplayName(oid) == displayName);
		}

		/// <summary>A message received into the folder: an inbound message in its contents, its subject its name.</summary>
		public static DS.OID PutMessage(ISession session, DS.OID folder, string subject)
		{
			return session.ObjectDataManager.CreateObject(folder, MessagesFolder.PR_CONTAINER_CONTENTS, new[]
			{
				Properties.ObjectPropertyBuilder.Create(InboundMessage.CategoryOID, ObjectTags.ObjectCategoryOID),
				Properties.ObjectPropertyBuilder.Create(subject, ObjectTags.DisplayName),
				Properties.ObjectPropertyBuilder.Create(subject, Message.PR_SUBJECT),
			});
		}

		public static string Text(this DS.OID oid)
		{
			return OID.ToString(oid);
		}
	}
}
