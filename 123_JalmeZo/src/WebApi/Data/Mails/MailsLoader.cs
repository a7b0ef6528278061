/*
 * Lists message summaries for the Inbox, Sent and Drafts special folders, with paging and an
 * optional text filter. Each public folder method resolves its special folder, requires exactly
 * one usable OID and passes it to GetMails. GetMails builds the restriction and sort order,
 * fetches the folder's Documents children, pages them in memory and hands the page to LoadMails.
 * LoadMails turns each OID into a MailDescriptor with subject, sender name, date, attachment and
 * read flags, recipient display names and flag mark.
 */
namespace JalmeZo.WebApi.Data.Mails
{
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
    using Dravodor.JalmeZo.ApplicationServer;
    using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;

    using Resourses;
    using Interfaces.Mails;
    using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
    using Dravodor.JalmeZo.ApplicationServer.Converters;
    using Dravodor.JalmeZo.ApplicationServer.Messaging;
    using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
    using IPM_Note = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.IPM_Note;
    using ObjectPropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
    using DS;

    public class MailsLoader
    {
        private ISession _Session;
        private IObjectDataManager _ObjectDataManager;
        private DS.OID _UserID;

        /// <summary>
        /// Initializes new instance of mail loader
        /// </summary>
        /// <param name="session">Interserver session</param>
        public MailsLoader(ISession session)
        {
            _Session = session ?? throw new ApplicationException(Resource.SessionIsNull);
            _ObjectDataManager = _Session.ObjectDataManager;
            _UserID = _Session.AccessControlManager.RoleManager.ActAsUserOID;
        }

        /// <summary>
        /// Load incoming letters
        /// </summary>
        /// <param name="offset">Starting position</param>
        /// <param name="count">Count needed messages</param>
        /// <param name="searchText">Value optional filter for subject and sender name.</param>
        public MailDescriptor[] LoadIncomingLetters(int offset, int count, string searchText)
        { 
            var folderOIDS = _Session.MessagingManager.GetSpecialMessagingFolders(SpecialMessagingFolder.Inbox);
            // Resolution fails when the lookup returns null, no folder or several folders, or when
            // the single OID is Unspecified. Each case throws ArgumentNullException with the
            // folder name in the message.
            if (folderOIDS == null || folderOIDS.Length != 1 ||  folderOIDS[0].IsEquals(Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified))
                throw new ArgumentNullException(string.Format(Resource.FolderNotFound, "Inbox"));

            return GetMails(folderOIDS[0], offset, count, searchText);
        }

        /// <summary>
        /// Load sent letters
        /// </summary>
        /// <param name="offset">Starting position</param>
        /// <param name="count">Count needed messages</param>
        /// <param name="searchText">Value optional filter for subject and sender name.</param>
        public MailDescriptor[] LoadSentLetters(int offset, int count, string searchText)
        {
            var folderOIDS = _Session.MessagingManager.GetSpecialMessagingFolders(SpecialMessagingFolder.SentMessages);
            // Follows the same single-folder rule as the Inbox lookup.
            if (folderOIDS == null || folderOIDS.Length != 1 || folderOIDS[0].IsEquals(Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified))
                throw new ArgumentNullException(string.Format(Resource.FolderNotFound, "Sent"));

            return GetMails(folderOIDS[0], offset, count, searchText);
        }

        /// <summary>
        /// Load drafts messages
        /// </summary>
        /// <param name="offset">Starting position</param>
        /// <param name="count">Count needed messages</param>
        /// <param name="searchText">Value optional filter for subject and sender name.</param>
        public MailDescriptor[] LoadDrafts(int offset, int count, string searchText)
        {
            var folderOIDS = _Session.MessagingManager.GetSpecialMessagingFolders(SpecialMessagingFolder.Drafts);
            // Follows the same single-folder rule as the Inbox lookup.
            if (folderOIDS == null || folderOIDS.Length != 1 || folderOIDS[0].IsEquals(Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified))
                throw new ArgumentNullException(string.Format(Resource.FolderNotFound, "Drafts"));

            return GetMails(folderOIDS[0], offset, count, searchText);
        }

        /// <summary>
        /// Get messages from folder
        /// </summary>
        /// <param name="folderOID">ID Source folder</param>
        /// <param name="offset">Starting position</param>
        /// <param name="count">Number of returned objects</param>
        /// <param name="searchText">Text to search for</param>
        private MailDescriptor[] GetMails(DS.OID folderOID, int offset, int count, string searchText)
        {
            // Without search text, the restriction stays an empty TableRestriction and is passed
            // to GetChildren as is.
            DS.TableRestriction restriction = new DS.TableRestriction();
            if (!string.IsNullOrWhiteSpace(searchText))
            {
                // The same search text is matched separately against PR_SUBJECT and
                // PR_SENDER_NAME. Each content restriction is wrapped in its own table
                // restriction, and the two wrappers are joined under one outer helper.
                var subjectRestrictionHelper = new ContentRestrictionHelper(IPM_Note.PR_SUBJECT, searchText, 65537);
                var subjectTableRestrictionHelper = new TableRestrictionHelper(4, new IRestrictionHelper[] { subjectRestrictionHelper });

                var senderRestrictionHelper = new ContentRestrictionHelper(IPM_Note.PR_SENDER_NAME, searchText, 65537);
                var senderTableRestrictionHelper = new TableRestrictionHelper(4, new IRestrictionHelper[] { senderRestrictionHelper });

                restriction = new TableRestrictionHelper(1, new IRestrictionHelper[] { subjectTableRestrictionHelper, senderTableRestrictionHelper });
            }

            // A single sort key on PR_CLIENT_SUBMIT_TIME is requested with Order 0.
            var sortOrder = new DS.SortOrderSet();
            sortOrder.SortOrders = new DS.SortOrder[1];
            sortOrder.SortOrders[0].Order = 0;
            sortOrder.SortOrders[0].SortProperty.SetPropertyTag(Message.PR_CLIENT_SUBMIT_TIME);

            // Children are taken from the folder's Documents list, filtered by the restriction and
            // sorted server-side.
            var childrenOids = _ObjectDataManager.GetChildren(new DS.OID[] { folderOID }, new DS.TPropertyTag[]
            {
                 Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Documents.Tag,
            }, restriction, sortOrder);

            // Paging runs in memory after every matching child has been fetched, on the reversed
            // order. For ten children returned as A to J, offset 2 and count 3 give H, G, F. An
            // offset past the end, or a count of zero or less, gives an empty page.
            childrenOids = childrenOids.Reverse().Skip(offset).Take(count).ToArray();

            // folderOID is passed on so every summary reports the folder it was listed from.
            return LoadMails(childrenOids, folderOID);
        }

        /// <summary>
        /// Load mails by their OIDs
        /// </summary>
        /// <param name="mailsOIDs">IDs of mails</param>
        /// <param name="folderOID">ID of folder holding the mails</param>
        public MailDescriptor[] LoadMails(DS.OID[] mailsOIDs, DS.OID folderOID)
        {
            var mails = new List<MailDescriptor>();
            // The order of this tag array fixes the indexes 0 to 6 read for each mail below.
            var objectProperties = _ObjectDataManager.GetProperties(mailsOIDs, new DS.TPropertyTag[]
            {
                 IPM_Note.PR_SUBJECT,
                 IPM_Note.PR_SENDER_NAME,
                 Message.PR_CLIENT_SUBMIT_TIME,
                 Message.PR_HAS_ATTACH,
                 ObjectPropertyTags.ObjectReaded,
                 Message.PR_MESSAGE_RECIPIENTS,
                 Message.PR_FLAG_ICON,
            });

            if (objectProperties != null && objectProperties.Length > 0)
            {
                for (int i = 0; i < objectProperties.Length; i++)
                {
                    if (objectProperties[i] != null && objectProperties[i].Length > 0)
                    {
                        MailDescriptor data = new MailDescriptor();
                        // mailsOIDs[i] relies on GetProperties returning one array per input OID
                        // in the same order.
                        data.OID = mailsOIDs[i].ToStringRepresentation();

                        if (objectProperties[i][0].PropertyTag.IsEquals(IPM_Note.PR_SUBJECT))
                        {
                            data.Subject = objectProperties[i][0].Value.GetstrVal();
                        }
                        if (objectProperties[i][1].PropertyTag.IsEquals(IPM_Note.PR_SENDER_NAME))
                        {
                            data.From = objectProperties[i][1].Value.GetstrVal();
                        }
                        if (objectProperties[i][2].PropertyTag.IsEquals(Message.PR_CLIENT_SUBMIT_TIME))
                        {
                            // The list date comes from PR_CLIENT_SUBMIT_TIME as a file time, not
                            // from the delivery time that LoadMail uses.
                            data.RecieveDate = DateTime.FromFileTime(objectProperties[i][2].Value.GettVal()).ToLocalTime();
                        }
                        if (objectProperties[i][3].PropertyTag.IsEquals(Message.PR_HAS_ATTACH))
                        {
                            data.HasAttach = objectProperties[i][3].Value.GetbVal();
                        }
                        if (objectProperties[i][4].PropertyTag.IsEquals(ObjectPropertyTags.ObjectReaded))
                        {
                            data.IsRead = objectProperties[i][4].Value.GetbVal();
                        }
                        if (objectProperties[i][5].PropertyTag.IsEquals(Message.PR_MESSAGE_RECIPIENTS))
                        {
                            var recipientsOIDs = objectProperties[i][5].Value.GetMVoidVal();
                            if (recipientsOIDs != null && recipientsOIDs.Length > 0)
                            {
                                // Recipients are shown as display names joined with "; ", for
                                // example "Ann; Bob". To stays null when there are none.
                                var recipientsNames = _Session.ObjectDataManager.GetObjectDisplayNames(recipientsOIDs);
                                data.To = string.Join("; ", recipientsNames);
                            }
                        }
                        // Mark is set to null when no flag icon is stored, so an unflagged mail is
                        // distinct from a stored zero value.
                        if (objectProperties[i][6].PropertyTag.IsEquals(Message.PR_FLAG_ICON))
                        {
                            data.Mark = objectProperties[i][6].Value.GetlVal();
                        }
                        else
                        {
                            data.Mark = null;
                        }

                        // FolderID reports the folder passed in, not a value read from the object.
                        data.FolderID = folderOID.ToStringRepresentation();
                        mails.Add(data);
                    }
                }
            }

            return mails.ToArray();
        }
    }
}
