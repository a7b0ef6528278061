/*
 * Publishes a new-mail event when an inbound message is delivered into a folder. It reads the
 * object category of the message and of its parent through the context session and copies any it
 * finds into the event. The event is stamped with the recipient session's users and session ID
 * when one is given, otherwise with the context session's, and is sent through the effective
 * sender supplied at construction.
 */
using DSEvents = DS.Events;
using Dravodor;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Schema_Object_Attributes = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Object.Attributes;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Transport;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Events;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Spooling
{
	using DS;
    using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;

	internal class TransportSiteContext
	{
		private ISession _Session;
		private IEffectiveSender _EffectiveSender;

		public TransportSiteContext(ISession session, IEffectiveSender effectiveSender)
		{
			_Session = session;
			_EffectiveSender = effectiveSender;
		}

		public void NotifyNewInboundMessageReceived(OID messageOID, OID parentOID, ISession recipientSession)
		{
			DSEvents.NewMail newMailEvent = new DSEvents.NewMail();
			newMailEvent.ObjectId = messageOID;
			newMailEvent.ParentObjectId = parentOID;

			List<OID> objectOIDs = new List<OID>();
			List<TPropertyTag[]> propertyTags = new List<TPropertyTag[]>();

			objectOIDs.Add(messageOID);
			objectOIDs.Add(parentOID);

			// One tag array per OID, each asking only for the object category, so result[0] is the
			// message and result[1] is the parent.
			for (int i = 0; i < objectOIDs.Count; i++)
				propertyTags.Add(new[] { PropertyTags.ObjectCategoryOID });

			ObjectProperty[][] result = _Session.ObjectDataManager.GetProperties(objectOIDs.ToArray(), propertyTags.ToArray());

			// A category is set only when a returned property carries the category tag; a missing
			// or differently tagged result leaves that category unset.
			if ((result != null) && (result.Length == 2))
			{
				if ((result[0] != null) && (result[0].Length > 0) &&
					result[0][0].PropertyTag.IsEquals(PropertyTags.ObjectCategoryOID))
					newMailEvent.ObjectCategory.SetValueCategory(result[0][0].Value.GetoidVal());

				if ((result[1] != null) && (result[1].Length > 0) &&
					result[1][0].PropertyTag.IsEquals(PropertyTags.ObjectCategoryOID))
					newMailEvent.ParentObjectCategory.SetValueCategory(result[1][0].Value.GetoidVal());
			}

			DSEvents._Event e = new DSEvents._Event();

			// A null recipient session falls back to the context session for the author and
			// session fields.
			ISession session = (recipientSession != null) ?
				recipientSession : _Session;

			e.AuthorInfo.AgentId = session.AccessControlManager.RoleManager.ActAsUserOID;
			e.ActingAuthorInfo.AgentId = session.AccessControlManager.RoleManager.ActingUserOID;
			e.AuthorSessionID = session.USID;

			e.Info.SetaNewMail(newMailEvent);

			_EffectiveSender.Send(e);
		}
	}
}
