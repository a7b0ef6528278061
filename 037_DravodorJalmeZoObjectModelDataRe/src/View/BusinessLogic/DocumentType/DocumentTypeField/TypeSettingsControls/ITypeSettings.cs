using System;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.DocumentTypeField.TypeSettingsControls
{
    /// <summary>
    /// The type-specific part of the document type field form: loads from and writes to the
    /// field's object holder, and reports the format and tag type the field is stored with.
    /// </summary>
    public interface ITypeSettings
    {
        bool Dirty { get; }

        event EventHandler ValueChanged;

        Size ContolSize { get; }

        void Initialize(IObjectHolder objectHolder);

        void FillObjectHolder(IObjectHolder objectHolder);

        int Format { get; set; }

        /// <summary>
        /// The control shown in the form, or null when the type has nothing to edit.
        /// </summary>
        Control Control { get; }

        short TagType { get; }

        bool CanSave { get; }

        FieldType Type { get; set; }
    }
}
