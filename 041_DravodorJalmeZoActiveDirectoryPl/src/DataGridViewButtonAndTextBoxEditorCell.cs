#region

using System;
using System.ComponentModel;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;

#endregion

namespace Dravodor.JalmeZo.ActiveDirectory.Plugin
{
	public class DataGridViewButtonAndTextBoxEditorCell : DataGridViewTextBoxCell
	{
		#region Properties (3) 

		// Public Properties (3) 

		public override Type EditType
		{
			get
			{
				// The editing control for this cell type is the ButtonAndTextBoxEditorControl.
				return typeof (ButtonAndTextBoxEditorControl);
			}
		}

		/// <summary>
		/// Cell values must be AccountOptionsDescriptor or null. InitializeEditingControl casts
		/// Value to that type and throws on anything else.
		/// </summary>
		public override Type ValueType
		{
			get
			{
			    // The value type for this kind of cell will always be AccountOptionsDescriptor
				return typeof(AccountOptionsDescriptor);
			}
		}

	    public override Type FormattedValueType
	    {
	        get
	        {
	            return typeof(AccountOptionsDescriptor);
	        }
	    }

	    #endregion Properties 

		#region Methods (3) 

		// Public Methods (1) 

        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
		{
			// Set the value of the editing control to the current cell value. 
			base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
			// Returns without initializing if the grid hosts some other editing control.
			var editingControl = DataGridView.EditingControl as ButtonAndTextBoxEditorControl;
			if (editingControl == null)
				return;
            // An empty cell opens the editor with no options set. The editor receives the raw
            // AccountOptions, not the descriptor.
            var currentValue = (AccountOptions)0;
		    if (Value != null)
                currentValue = ((AccountOptionsDescriptor)Value).Options;
		  
		    editingControl.Value =  currentValue;
		}

		// Protected Methods (1) 

		protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
		{
			// Null is displayed as empty text. Otherwise the descriptor's "; "-separated label
			// list is shown.
			if (value == null)
				return string.Empty;
			return value.ToString();
		}

		#endregion Methods 
	}
}
