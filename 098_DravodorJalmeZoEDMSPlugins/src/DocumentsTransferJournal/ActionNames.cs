// No part held this class; written from its callers (112 DocumentsTransferJournal: TransferJournalInplaceContainerForm and
// its FormInfo, which registers the action and dispatches on its name), like the other ActionNames classes of this assembly.
namespace Dravodor.JalmeZo.EDMS.Plugins.DocumentsTransferJournal
{
    /// <summary>
    /// Constants with action names
    /// </summary>
    public static class ActionNames
    {
        /// <summary>
        /// Const with Name of action TransferJournalInplaceContainerForm.WritingInAffair
        /// Action of filing the journal's documents in a case (affair)
        /// </summary>
        public const string WritingInAffair = "TransferJournalInplaceContainerForm.WritingInAffair";
    }
}
