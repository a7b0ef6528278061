/*
 * Resolves and caches, per session, the messaging categories and the Drafts and Contacts folders,
 * and provides static helpers to copy properties and send messages. Every instance getter returns
 * null once the session field is null, which Dispose sets, so cached objects stop being handed out
 * after disposal. Sending runs from SendMail by OID, which opens the message, to SendMail on the
 * holder, which submits it and detaches it from its parent container. It then marks any linked
 * source message with the reply or forward verb, and that source message is saved.
 */
using System;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.Data;
using System.Diagnostics;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.Messaging.MailMessageAdapting;

namespace Dravodor.JalmeZo.Messaging.Plugin
{
    public class BaseMessagingHelper : IDisposable
    {
        #region declarations
        /// <summary>
        /// Protected so subclasses share the same session; cleared by Dispose, which makes all
        /// getters return null afterwards.
        /// </summary>
        protected IJalmeZoSession _JalmeZoSession;
        private ICategoryDescriptionHolder _OutboundMessageCategory;
        /// <summary>
        /// Folder holders are opened by this class and disposed in Dispose, while the category
        /// fields are only cleared of the session dependency, not disposed.
        /// </summary>
        private IObjectHolder _DraftsFolder;
        private IObjectHolder _ContactsFolder;
        private ICategoryDescriptionHolder _ContactsCategory;
        private ICategoryDescriptionHolder _DistributionGroupCategory;
        #endregion
        public BaseMessagingHelper(IJalmeZoSession jalmeZoSession)
        {
            _JalmeZoSession = jalmeZoSession;
        }

        #region IDisposable Members
        /// <summary>
        /// Virtual, so an override that does not call this base method leaves the opened folder
        /// holders undisposed.
        /// </summary>
        public virtual void Dispose()
        {
            _JalmeZoSession = null;
            Disposable.TryDisposeAndClear(ref _DraftsFolder);
            Disposable.TryDisposeAndClear(ref _ContactsFolder);
        }
        #endregion

        public ICategoryDescriptionHolder OutboundMessageCategory
        {
            get
            {
                if (_JalmeZoSession == null)
                    return null;
                // The cache is filled only when the lookup finds at least one category, so a
                // failed lookup returns null and is retried on the next get; if several categories
                // match, the first one is kept.
                if (_OutboundMessageCategory == null)
                {
                    var categories = _JalmeZoSession.CategoriesManager.FindCategories
                    (
                            OutboundMessage.CategoryName
                    );
                    if (categories == null || categories.Length < 1)
                        return null;
                    _OutboundMessageCategory = categories[0];
                }
                return _OutboundMessageCategory;
            }
            // Assigning a value bypasses the lookup; assigning null makes the next get search
            // again.
            set
            {
                _OutboundMessageCategory = value;
            }
        }

        public IObjectHolder DraftsFolder
        {
            get
            {
                if (_JalmeZoSession == null)
                    return null;
                if (_DraftsFolder == null)
                {
                    OID draftMessagesFolderOID = _JalmeZoSession.GetSpecialMessagingFolder(SpecialMessagingFolder.Drafts);
                    // A missing Drafts folder throws rather than returning null, unlike the
                    // category getters.
                    if (draftMessagesFolderOID.IsEmptyOrUnspecified())
                        throw new ApplicationException(Resources.DraftsFolderNotFound);
                    _DraftsFolder = _JalmeZoSession.OpenObject(draftMessagesFolderOID);
                }
                return _DraftsFolder;
            }
        }

        public IObjectHolder ContactsFolder
        {
            get
            {
                if (_JalmeZoSession == null)
                    return null;
                if (_ContactsFolder == null)
                {
                    OID contactsFolderOID = _JalmeZoSession.GetSpecialMessagingFolder(SpecialMessagingFolder.Contacts);
                    // The OID is opened without an emptiness check, and the result is cached even
                    // if it is null, which triggers another open on the next get.
                    _ContactsFolder = _JalmeZoSession.OpenObject(contactsFolderOID);
                }
                return _ContactsFolder;
            }
        }

        public ICategoryDescriptionHolder ContactsCategory
        {
            get
            {
                if (_JalmeZoSession == null)
                    return null;
                // Same caching rule as OutboundMessageCategory: nothing is cached until a lookup
                // by this fixed name succeeds.
                if (_ContactsCategory == null)
                {
                    var categories = _JalmeZoSession.CategoriesManager.FindCategories("JalmeZo.System.Messaging.Mail user");
                    if (categories == null || categories.Length < 1)
                        return null;
                    _ContactsCategory = categories[0];
                }
                return _ContactsCategory;
            }
        }

        public ICategoryDescriptionHolder DistributionGroupCategory
        {
            get
            {
                if (_JalmeZoSession == null)
                    return null;
                if (_DistributionGroupCategory == null)
                {
                    var categories = _JalmeZoSession.CategoriesManager.FindCategories("JalmeZo.System.Messaging.Distribution list");
                    if (categories == null || categories.Length < 1)
                        return null;
                    _DistributionGroupCategory = categories[0];
                }
                return _DistributionGroupCategory;
            }
        }

        #region methods
        /// <summary>
        /// Pairs tags by index, so sourceTags[i] is copied into destinationTags[i]; with null
        /// arguments, arrays of different lengths or empty arrays it returns without doing
        /// anything.
        /// </summary>
        public static void CopyProperties(IObjectHolder sourceObject, IObjectHolder destinationObject, TPropertyTag[] sourceTags, TPropertyTag[] destinationTags)
        {
            if (sourceObject == null || destinationObject == null || sourceTags == null || destinationTags == null || sourceTags.Length != destinationTags.Length || sourceTags.Length < 1)
                return;
            for (int i = 0; i < sourceTags.Length; i++)
            {
                IObjectPropertyHolder srcProperty = sourceObject[sourceTags[i]];
                IObjectPropertyHolder destProperty = destinationObject[destinationTags[i]];
                // Source properties that are absent are skipped, so the destination keeps its old
                // value; for sources [A, B] and destinations [X, Y] with only B present, only Y
                // changes.
                if (srcProperty != null && srcProperty.Exists)
                    destProperty.Value = srcProperty.Value;
            }
        }

        public static void SendMail(IJalmeZoSession jalmeZoSession, OID messageOID)
        {
            // The opened holder is disposed when the send finishes, even if it throws.
            using (IObjectHolder message = jalmeZoSession.OpenObject(messageOID))
            {
                SendMail(message);
            }
        }

        public static void SendMail(IObjectHolder message)
        {
            Trace.TraceInformation("SendMail: SubmitMessage " + message.Id.ToStringRepresentation());
            // Submission comes first, so if it throws, the message stays in its container and the
            // linked message is left untouched.
            message.Session.MessagingManager.SubmitMessage(message.Id);
            if (message.Parent != null && message.ParentContainerAttribute != null)
                message.Session.ObjectDataManager.RemoveChildren(message.Parent.Id, message.ParentContainerAttribute.Tag, new OID[] { message.Id });

            // Sync needs to set the reply type to confirmation, if the message is a confirmation
            // request. Even if it fails, because it has nothing to do with the fact that the 
            // message is sent out.
            try
            {
                _SetReplyStateToLinkedMessage(message);
            }
            catch
            {
                // Ignore continue
            }
        }

        private static void _SetReplyStateToLinkedMessage(IObjectHolder message)
        {
            // If the message has a linked message and a reply type set the reply type on the linked message
            if (!message[OutboundMessage.LinkedMessageOID].Exists || !message[OutboundMessage.ReplyType].Exists)
                return;
            // The reply type is stored as an integer and cast, so unknown values pass through to
            // SetSourceMessageLastVerbTags.
            var replyType = (ReplyType)message[OutboundMessage.ReplyType].IntValue;
            if (replyType == ReplyType.None)
                return;
            var linkedMessageOID = message[OutboundMessage.LinkedMessageOID].OID;
            // The linked message is opened in its own holder and disposed here; its changes are
            // persisted by the SaveChanges call inside SetSourceMessageLastVerbTags.
            using (var linkedMessage = message.Session.OpenObject(linkedMessageOID))
            {
                SetSourceMessageLastVerbTags(linkedMessage, replyType);
            }
        }

        public static void SetSourceMessageLastVerbTags(IObjectHolder sourceMessage, ReplyType replyType)
        {
            // Any reply type other than the three handled below, None included when called
            // directly, writes zero to both tags but still stamps the time and saves.
            int iconIndex = 0;
            int lastVerbExecuted = 0;
            if (replyType == ReplyType.ReplyToAll)
            {
                iconIndex = 261; // olMailRepAll
                lastVerbExecuted = 103; // adReplyToAll;
            }
            else if (replyType == ReplyType.Reply)
            {
                iconIndex = 261; // olMailRepAll
                lastVerbExecuted = 102; // adReply;
            }
            else if (replyType == ReplyType.Forward)
            {
                iconIndex = 262; // olMailForward
                lastVerbExecuted = 104; // adForward;
            }

            sourceMessage[Message.PR_ICON_INDEX].IntValue = iconIndex;
            sourceMessage[Message.PR_LAST_VERB_EXECUTED].IntValue = lastVerbExecuted;
            // The timestamp comes from the session's UTC clock rather than from the local machine.
            sourceMessage[Message.PR_LAST_VERB_EXECUTION_TIME].DateValue = sourceMessage.Session.Session.UTCTime;
            sourceMessage.SaveChanges();
        }
        #endregion
    }
}
