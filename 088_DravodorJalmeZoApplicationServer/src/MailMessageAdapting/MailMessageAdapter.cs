using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.InternetMail.Mail;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting
{
	/// <summary>
	/// Implements convertion of MailMessage to/from MessageObject.
	/// </summary>
	public static partial class MailMessageAdapter
	{
		/// <summary>
		/// Saves <see cref="Dravodor.InternetMail.Mail.MailMessage"/> object into repository item.
		/// </summary>
		/// <param name="sourceMailMessage">Source data for item.</param>
		/// <param name="destinationMessageObject">Target repository item.</param>
		/// <param name="serverSession">Session object to be used for accessing transaction management and object data manager.</param>
		public static void SaveMailMessageToObject(MailMessage sourceMailMessage, DS.IObject destinationMessageObject, IManager messagingManager, ISession serverSession, DS.OID troughtAccountOID)
		{
			// This overload ties the saved item to a sending account; the other overload leaves
			// that to the saver's defaults.
			MailMessageSaver mailMessageSaver = new MailMessageSaver(sourceMailMessage, destinationMessageObject, messagingManager, serverSession, troughtAccountOID);
			mailMessageSaver.Save();
		}


		/// <summary>
		/// Saves <see cref="Dravodor.InternetMail.Mail.MailMessage"/> object into repository item.
		/// </summary>
		/// <param name="sourceMailMessage">Source data for item.</param>
		/// <param name="destinationMessageObject">Target repository item.</param>
		/// <param name="serverSession">Session object to be used for accessing transaction management and object data manager.</param>
		public static void SaveMailMessageToObject(MailMessage sourceMailMessage, DS.IObject destinationMessageObject, IManager messagingManager, ISession serverSession)
		{
			MailMessageSaver mailMessageSaver = new MailMessageSaver(sourceMailMessage, destinationMessageObject, messagingManager, serverSession);
			mailMessageSaver.Save();
		}


		/// <summary>
		/// Creates new message and saves <see cref="Dravodor.InternetMail.Mail.MailMessage"/> object into it.
		/// </summary>
		/// <param name="sourceMailMessage">Messaga to save.</param>
		/// <param name="messageObjectParent">OID of parent object.</param>
		/// <param name="session">Session object to be used for accessing transaction management and object data manager.</param>
		/// <returns>Created message.</returns>
		public static DS.OID CreateMessageObjectFromMailMessage(MailMessage sourceMailMessage, DS.OID messageObjectParent, ISession session, DS.OID troughtAccountOID)
		{
			// The new item is placed under the parent's contents collection, as ordinary folder
			// messages are.
			return CreateMessageObjectFromMailMessage(sourceMailMessage, messageObjectParent, MessagesFolder.PR_CONTAINER_CONTENTS, session, troughtAccountOID);
		}


		/// <summary>
		/// Creates a message under the given container of the parent object and saves <see cref="Dravodor.InternetMail.Mail.MailMessage"/> object into it.
		/// </summary>
		/// <param name="sourceMailMessage">Messaga to save.</param>
		/// <param name="messageObjectParent">OID of parent object.</param>
		/// <param name="containerTag">Container property of the parent that receives the message.</param>
		/// <param name="session">Session object to be used for accessing transaction management and object data manager.</param>
		/// <returns>Created message.</returns>
		public static DS.OID CreateMessageObjectFromMailMessage(MailMessage sourceMailMessage, DS.OID messageObjectParent, DS.TPropertyTag containerTag, ISession session, DS.OID troughtAccountOID)
		{
			using (ITransaction transaction = session.TransactionManager.BeginTransactionIfNotExist())
			{
				// The object is created with the message category; the saver then sets the
				// category the content calls for.
				DS.OID messageOID = session.ObjectDataManager.CreateObject(messageObjectParent, containerTag,
					ObjectPropertyBuilder.Create(Message.CategoryOID, ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID));
				DS.IObject messageObject = ((FD.IUserSession)session).OpenLoneObject(messageOID);
				try
				{
					SaveMailMessageToObject(sourceMailMessage, messageObject, session.MessagingManager, session, troughtAccountOID);
					messageObject.SaveChanges();
				}
				finally
				{
					messageObject.Destroy();
				}

				if (transaction != null)
					transaction.Commit();

				return messageOID;
			}
		}


		/// <summary>
		/// Creates message in outbound queue. Returned message OID is OID of new object.
		/// </summary>
		/// <param name="sourceMailMessage">Message to save.</param>
		/// <param name="session">Session object to be used for accessing transaction management and object data manager.</param>
		/// <returns>Created message.</returns>
		public static DS.OID CreateOutboundMessageObjectFromMailMessage(MailMessage sourceMailMessage, ISession session)
		{
			// Joins an enclosing transaction if one exists; then transaction is null and the outer
			// owner commits, so the create and the category update stay atomic.
			using (ITransaction transaction = session.TransactionManager.BeginTransactionIfNotExist())
			{
				DS.OID outbox = session.MessagingManager.GetSpecialMessagingFolder(SpecialMessagingFolder.Outbox);
				
				// No sending account is attached to outbound items at creation.
				DS.OID messageObject = CreateMessageObjectFromMailMessage(sourceMailMessage, outbox, session, Converters.OID.Unspecified);

				// Setting the outbound category after creation marks the item for the outbound
				// queue; without it the item is a plain outbox message.
				session.ObjectDataManager.SetProperties(messageObject, new DS.ObjectProperty [] { ObjectPropertyBuilder.Create(OutboundMessage.CategoryOID, ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID) });

				// Leaving the using block without Commit, for example on an exception, ends the
				// transaction uncommitted.
				if (transaction != null)
					transaction.Commit();

				return messageObject;
			}
		}


		/// <summary>
		/// Creates <see cref="Dravodor.InternetMail.Mail.MailMessage"/> object from repository item.
		/// </summary>
		/// <param name="sourceMessageObject">Repositery item on which source object is based.</param>
		/// <param name="session">Session object to be used for accessing transaction management and object data manager.</param>
		/// <returns>Created <see cref="Dravodor.InternetMail.Mail.MailMessage"/> object.</returns>
		public static MailMessage LoadMailMessageFromObject(DS.IObject sourceMessageObject, ISession session)
		{
			MailMessageLoader mailMessageLoader = new MailMessageLoader(new MailMessageLoaderSite.DefaultMailMessageLoaderSite(sourceMessageObject, session));
			// All extended parts are loaded, which may cost more than a partial load.
			return mailMessageLoader.Load(ExtendedMailMessageFutures.All);
		}


		/// <summary>
		/// Performs search through standard folders. It actualy searches messages by report tag among all JALMEZO mail messages.
		/// </summary>
		/// <param name="session">Active server side session.</param>
		/// <param name="reportTag">Report tag of searched message.</param>
		/// <returns>OID of found message or null if not found.</returns>
		internal static DS.OID? _FindGalviNorMessageByReportTag(ISession session, byte [] reportTag)
		{
			// Folders are searched in this order, but the result order comes from GetChildren, so
			// which match is "first" depends on that.
			DS.OID [] foundOIDs = FindMessagesByReportTag(session, reportTag, new SpecialMessagingFolder[] { SpecialMessagingFolder.SentMessages, SpecialMessagingFolder.WasteBasket, SpecialMessagingFolder.Inbox });
			// Null or empty results both map to null; when several messages share the tag, only
			// the first is returned.
			if (foundOIDs == null || foundOIDs.Length == 0)
				return null;
			else
				return foundOIDs[0];
		}


		/// <summary>
		/// Finds messages that contains message with required report tag. 
		/// </summary>
		/// <param name="session">Server session.</param>
		/// <param name="reportTag">Report tag to search for.</param>
		/// <param name="foldersToSerch">Folders to search in.</param>
		/// <returns>OIDs of found messages.</returns>
		public static DS.OID [] FindMessagesByReportTag(ISession session, byte [] reportTag, params SpecialMessagingFolder [] foldersToSerch)
		{
			DS.ObjectProperty reportTagProp = new DS.ObjectProperty();
			reportTagProp.PropertyTag = Report.Attributes.PR_REPORT_TAG.Tag;
			// The tag bytes are compared as an exact binary value; a null array is passed through
			// unchanged.
			reportTagProp.Value.SetbinVal(reportTag);

			return FindMessagesByReportTag(session, reportTagProp, foldersToSerch);
		}


		/// <summary>
		/// Finds messages that contains message with required report tag. 
		/// </summary>
		/// <param name="session">Server session.</param>
		/// <param name="pReportTag">Report tag to search for.</param>
		/// <param name="foldersToSearch">Folders to search in.</param>
		/// <returns>OIDs of found messages.</returns>
		public static DS.OID [] FindMessagesByReportTag(ISession session, DS.ObjectProperty pReportTag, params SpecialMessagingFolder [] foldersToSearch)
		{
			DS.TableRestriction restriction = new Converters.Restrictions.TableRestrictionHelper(DS.resAND.ConstVal,
				new Converters.Restrictions.IRestrictionHelper[] 
				{
					new Converters.Restrictions.PropertyRestrictionHelper(Report.Attributes.PR_REPORT_TAG.Tag, pReportTag, DS.relopEQ.ConstVal)
				}).GetTableRestriction();

			DS.OID [] folders = session.MessagingManager.GetSpecialMessagingFolders(foldersToSearch);

			// Null, not an empty array, signals "nothing to search"; callers must check for null.
			if (folders == null)
				return null;

			//Remove all empty or unspecified.
			List<DS.OID> specifiedFolders = new List<DS.OID>();
			// Folders that do not exist in this store come back empty or unspecified and are
			// skipped, so a request for Inbox plus a missing folder still searches Inbox.
			for (int i = 0; i < folders.Length; i++)
				if (!Converters.OID.IsEmptyOrUnspecified(folders[i]))
					specifiedFolders.Add(folders[i]);

			// Returns null here as well, so GetChildren is never called with an empty folder list.
			if (specifiedFolders.Count == 0)
				return null;

			// Only direct message children of the listed folders are matched by the equality
			// restriction; subfolders are not searched.
			DS.OID [] messages = session.ObjectDataManager.GetChildren(specifiedFolders.ToArray(), new DS.TPropertyTag[] { MessagesFolder.PR_CONTAINER_CONTENTS }, restriction);

			return messages;
		}
	}
}
