using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.DocumentTypeField.Links
{
    /// <summary>
    /// A field offered in the links editor's combo boxes: the attribute and the text shown for it.
    /// </summary>
    internal class FieldItemDescriptor
    {
        public string Name { get; set; }

        public AttributeDescription Attribute { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
