/*
 * Grid column whose cells are DataGridViewButtonAndTextBoxEditorCell, so editing them brings up
 * the button-and-text-box editor.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Dravodor.JalmeZo.ActiveDirectory.Plugin
{
    [ToolboxBitmap(typeof(DataGridViewButtonAndTextBoxEditorColumn), "AccountSettingsDescriptor.bmp")]
    public class DataGridViewButtonAndTextBoxEditorColumn : DataGridViewColumn
    {
        #region Constructors (1) 

        /// <summary>
        /// Инициализирует объект <see cref="DataGridViewButtonAndTextBoxEditorColumn"/>.
        /// </summary>
        public DataGridViewButtonAndTextBoxEditorColumn()
         : base(new DataGridViewButtonAndTextBoxEditorCell())
        { }

        #endregion Constructors 

        #region Properties (1) 

        public override DataGridViewCell CellTemplate
        {
            get
            {
                return base.CellTemplate;
            }
            // Ensure that the cell used for the template is a DataGridViewButtonAndTextBoxEditorCell.
            set
            {
                // Null passes. Otherwise the template's runtime type must be one that a
                // DataGridViewButtonAndTextBoxEditorCell can be assigned to, meaning that cell
                // type or one of its base types; any other type throws InvalidCastException.
                if ((value != null) && !value.GetType().IsAssignableFrom(typeof(DataGridViewButtonAndTextBoxEditorCell)))
                    throw new System.InvalidCastException("Cell must be a DataGridViewObjectReferenceValueCell");
                base.CellTemplate = value;
            }
        }

        #endregion Properties 
    }
}
