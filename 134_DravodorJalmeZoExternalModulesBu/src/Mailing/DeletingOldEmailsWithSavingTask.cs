using System;
using System.IO;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using OID = DS.OID;
using OIDConverter = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Mailing
{
    /// <summary>
    /// The server task "deleting old e-mails with saving" (MailLibrary.Objects.DeletingOldEmailsWithSavingTaskOID),
    /// which TaskManager runs. No part held it; it is written from that call, from the mail library
    /// setting "Number of emails that can be stored in users folders" and from the texts the task
    /// reports (Mailing resources: TaskDeletingWithSaving*, RemovedFrom*Text, ErrorExportToEMLText,
    /// NoDeletingMailsText). Every user's Inbox and Sent messages folder keeps its newest messages
    /// up to that number; an older message leaves the folder only after it is saved as an EML file
    /// (the server's IImportExport.ExportToEML) in <see cref="SaveFolder"/>; a message whose export
    /// fails stays where it is, as the task reports.
    /// </summary>
    internal class DeletingOldEmailsWithSavingTask
    {
        /// <summary>
        /// No setting or text names the folder the messages are saved to: it is "DeletedEmails" in
        /// the module's base folder, one file per message, named by its OID.
        /// </summary>
        internal static readonly string SaveFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DeletedEmails");

        private readonly ISession _Session;

        public DeletingOldEmailsWithSavingTask(ISession session)
        {
            _Session = session ?? throw new ArgumentNullException(nameof(session));
        }

        public void Execute()
        {
            DateTime started = DateTime.Now;
            TraceSources.Main.Instance.TraceInformation(Resources.TaskDeletingWithSavingStarted, started);

            int inboxCount = 0, sentCount = 0, inboxRemoved = 0, sentRemoved = 0;
            int limit = _GetLimit();
            if (limit > 0)
            {
                OID[] users = _Session.AccessControlManager.UserManagment.Users;
                OID[][] inboxes = _Session.MessagingManager.GetSpecialMessagingFolders(users, SpecialMessagingFolder.Inbox);
                OID[][] sentFolders = _Session.MessagingManager.GetSpecialMessagingFolders(users, SpecialMessagingFolder.SentMessages);
                for (int i = 0; i < users.Length; i++)
                {
                    foreach (OID folder in inboxes[i] ?? new OID[0])
                        inboxRemoved += _KeepNewest(folder, limit, true, ref inboxCount);
                    foreach (OID folder in sentFolders[i] ?? new OID[0])
                        sentRemoved += _KeepNewest(folder, limit, false, ref sentCount);
                }
            }

            TraceSources.Main.Instance.TraceInformation(Resources.TaskDeletingWithSavingFinished,
                inboxCount, sentCount, inboxRemoved, sentRemoved, DateTime.Now - started);
        }

        /// <summary>
        /// The messages a folder holds beyond its newest <paramref name="limit"/> ones; the list is
        /// ordered newest first.
        /// </summary>
        internal static OID[] SelectOlderThanNewest(OID[] messagesNewestFirst, int limit)
        {
            if (messagesNewestFirst == null || limit < 0 || messagesNewestFirst.Length <= limit)
                return new OID[0];
            OID[] older = new OID[messagesNewestFirst.Length - limit];
            Array.Copy(messagesNewestFirst, limit, older, 0, older.Length);
            return older;
        }

        private int _GetLimit()
        {
            DS.ObjectProperty[] properties = _Session.ObjectDataManager.GetProperties(MailLibrary.MailLibrary.Objects.LibraryOID,
                new DS.TPropertyTag[] { MailLibrary.MailLibrary.Attributes.NumberOfEmailsThatCanBeStoredInUsersFolders.Tag });
            if (properties != null && properties.Length != 0
                && DS.TPropertyTagExtensions.IsEquals(properties[0].PropertyTag, MailLibrary.MailLibrary.Attributes.NumberOfEmailsThatCanBeStoredInUsersFolders.Tag))
                return properties[0].Value.GetlVal();
            return 0;
        }

        private int _KeepNewest(OID folderOID, int limit, bool incoming, ref int count)
        {
            var sortProperty = new DS.PropertySort();
            sortProperty.SetPropertyTag(PropertyTags.ObjectCreationTime);
            var newestFirst = new DS.SortOrderSet(0, 0, new[] { new DS.SortOrder(sortProperty, DS.TABLE_SORT_DESCEND.ConstVal) });

            OID[] messages = _Session.ObjectDataManager.GetChildren(folderOID, Schema.Folder.Attributes.Documents.Tag,
                default(DS.TableRestriction), newestFirst) ?? new OID[0];
            count += messages.Length;

            int removed = 0;
            foreach (OID message in SelectOlderThanNewest(messages, limit))
            {
                try
                {
                    _SaveAsEml(message);
                    _Session.ObjectDataManager.RemoveChildren2(new OID[] { folderOID }, Schema.Folder.Attributes.Documents.Tag,
                        new OID[][] { new OID[] { message } });
                    removed++;
                    TraceSources.Main.Instance.TraceInformation(incoming ? Resources.RemovedFromInboxText : Resources.RemovedFromSentText,
                        OIDConverter.ToString(message), SaveFolder);
                }
                catch (Exception ex)
                {
                    TraceSources.Main.Instance.TraceError(string.Format(incoming ? Resources.ErrorExportToEMLText : Resources.NoDeletingMailsText,
                        OIDConverter.ToString(message)) + " " + ex.Message);
                }
            }
            return removed;
        }

        private void _SaveAsEml(OID messageOID)
        {
            Directory.CreateDirectory(SaveFolder);
            using (Stream content = _Session.MessagingManager.ImportExport.ExportToEML(messageOID).WrapStream())
            using (FileStream file = File.Create(Path.Combine(SaveFolder, OIDConverter.ToString(messageOID) + ".eml")))
                content.CopyTo(file);
        }
    }
}
