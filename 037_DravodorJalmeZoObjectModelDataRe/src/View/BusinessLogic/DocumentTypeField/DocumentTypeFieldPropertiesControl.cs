using System.ComponentModel;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentTypeField
{
    /// <summary>
    /// Inplace form of a document type field. A field is a category attribute, so the form shows
    /// the attribute's properties: unique name, display name, description and the value-required,
    /// read-only and hidden flags.
    /// </summary>
    [ToolboxItem(false)]
    public class DocumentTypeFieldPropertiesControl : AttributePropertiesControl
    {
    }
}
