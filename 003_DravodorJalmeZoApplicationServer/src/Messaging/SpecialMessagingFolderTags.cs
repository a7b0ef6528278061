/*
 * Gathers the seven RootMessagesFolder tags listed into one shared array in a fixed order. The
 * field is neither readonly nor copied on access. Any code can therefore replace the array or
 * change its elements, and every reader sees the change.
 */
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using DS;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging
{
    public static class SpecialMessagingFolderTags
    {
        public static TPropertyTag[] Tags = new TPropertyTag[] { RootMessagesFolder.PR_IPM_INBOX_OID,
                                                                 RootMessagesFolder.PR_IPM_OUTBOX_OID,
                                                                 RootMessagesFolder.PR_IPM_SENTMAIL_OID,
                                                                 RootMessagesFolder.PR_IPM_WASTEBASKET_OID,
                                                                 RootMessagesFolder.PR_IPM_DRAFTS_OID,
                                                                 RootMessagesFolder.PR_IPM_CONTACTS_OID,
                                                                 RootMessagesFolder.PR_IPM_SUGGESTED_CONTACTS_OID
        };
    }
}
