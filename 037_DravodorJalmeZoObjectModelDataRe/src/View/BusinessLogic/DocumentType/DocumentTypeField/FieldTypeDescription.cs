/*
 * Wraps a FieldType value so that ToString returns the text TypeSettingsHelper.FieldTypeToString
 * gives for it, instead of the default type name.
 */
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.DocumentTypeField.TypeSettingsControls;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.DocumentTypeField
{
    internal class FieldTypeDescription
    {
        public FieldType FieldType { get; set; }

        public override string ToString()
        {
            return TypeSettingsHelper.FieldTypeToString(FieldType);
        }
    }
}
