namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.DocumentTypeField.TypeSettingsControls
{
    /// <summary>
    /// Which part of a documents library <see cref="LibraryContainsSelectionFormHelper"/> offers:
    /// its document types or its folders (the link categories of linked documents).
    /// </summary>
    public enum LibraryContainsType
    {
        DocumentCategoriesOnly,
        LinkCategoriesOnly
    }
}
