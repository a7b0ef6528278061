namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.DocumentTypeField.TypeSettingsControls
{
    /// <summary>
    /// The kinds of document type field that the field form offers and edits. System marks a field
    /// whose type the form cannot change; the Hex, UTC and sized integer kinds are stored formats
    /// that the form shows under their plain kind.
    /// </summary>
    public enum FieldType
    {
        System,
        String,
        StringMultiLine,
        Text,
        Boolean,
        Int,
        Int16,
        Int16Hex,
        Int32Hex,
        Int64,
        Int64Hex,
        Double,
        Currency,
        Date,
        DateUTC,
        DateTime,
        DateTimeUTC,
        Time,
        TimeUTC,
        Dictionary,
        MultiDictionary,
        MultiDictionarySingleLine,
        LinkedDocument,
        LinkedDocuments,
        LinkedDocumentsSingleLine,
        Subdocument,
        Subdocuments
    }
}
