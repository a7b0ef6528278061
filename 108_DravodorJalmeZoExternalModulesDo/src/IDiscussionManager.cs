/*
 * Contract for posting a discussion message on a document to recipient users, and for subscribing
 * listeners per document, which are called through MessagePosted with a DiscussionRecordInfo.
 */
using System;

namespace Dravodor.JalmeZo.ExternalModules.DocumentDiscussion
{
	public interface IDiscussionNotificable
	{
		void MessagePosted(DiscussionRecordInfo info);
	}

	public interface IDiscussionManager : IDisposable
	{
		void SendDiscussionMessage(DS.OID document, string message, params DS.OID[] recipientUsers);

		void SubscribeEvents(DS.OID document, IDiscussionNotificable notificable);
		void UnSubscribeEvents(DS.OID document, IDiscussionNotificable notificable);
	}
}
