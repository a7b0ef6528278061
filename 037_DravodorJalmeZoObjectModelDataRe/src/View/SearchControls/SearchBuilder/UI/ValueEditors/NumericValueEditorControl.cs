/*
 * Wraps a NumericUpDown as a search value editor and forwards each value change to the base change
 * notification. It overrides none of the base expression building, loading or resetting.
 */
using System;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching.Dom;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.SearchControls.SearchBuilder.UI.ValueEditors
{
    internal partial class NumericValueEditorControl : ValueEditorBaseControl
    {
        #region Constructors (1) 

        public NumericValueEditorControl()
        {
            InitializeComponent();
        }

        #endregion Constructors 

        #region Methods (1) 

        // Private Methods (1) 

        private void _NumericUpDown_ValueChanged( object sender, EventArgs e )
        {
            OnValueChanged();
        }


        #endregion Methods 
    }
}
