using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.DocumentTypeField.TypeSettingsControls
{
    /// <summary>
    /// The stored formats of the reference kinds of document type field, as the linked-documents
    /// settings control writes them: a single linked document is a dictionary reference to a
    /// document type; linked documents shown in their own tab, shown on one line, or kept as a
    /// folder; subdocuments are the field's own container of child documents.
    /// </summary>
    internal static class DocumentTypeFieldAttributesFormatList
    {
        public const int Dictionary = (int)AttributeFormat.ObjectReference;
        public const int LinkedDocument = (int)AttributeFormat.ObjectReferences;
        public const int LinkedDocumentNotInTab = (int)AttributeFormat.LinkedDocumentsSingleLine;
        public const int LinkedDocumentFolder = (int)AttributeFormat.ObjectParent;
        public const int Subdocuments = (int)AttributeFormat.ObjectContainer;
    }
}
