/*
 * Edits a true or false search value through a two-item drop-down list. OnLoad fills the list with
 * the displayed forms of false and then true, and selects false. The item index carries the value:
 * BuildExpression maps index 1 to true, and LoadExpressionValue maps the bool back to an index.
 * Each change of selection raises the base value-changed notification.
 */
using System;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching.Dom;
using Dravodor.JalmeZo.ObjectModel.Data.Searching.SearchBuilder;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.SearchControls.SearchBuilder.UI.ValueEditors
{
    internal partial class BooleanValueEditorControl : ValueEditorBaseControl
    {
        #region Constructors (1) 

        public BooleanValueEditorControl()
        {
            InitializeComponent();
        }

        #endregion Constructors 

        #region Methods (5) 

        // Public Methods (3) 

        public override Expression BuildExpression()
        {
            // Any index other than 1 gives false, including -1 when nothing is selected.
            return new PrimitiveValueExpression( _ComboBox.SelectedIndex == 1 );
        }

        public override void LoadExpressionValue(Expression expression)
        {
            var pre = (PrimitiveValueExpression)expression;
            // Throws unless the expression is a PrimitiveValueExpression holding a bool. Setting
            // the index also throws if OnLoad has not yet added the two items.
            _ComboBox.SelectedIndex = ( (bool)pre.Value ) ? 1 : 0;
        }

        public override void ResetValue()
        {
            _ComboBox.SelectedIndex = 0;
        }

        // Protected Methods (1) 

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // In the designer the list stays empty and nothing is selected.
            if( DesignMode )
                return;

            _ComboBox.BeginUpdate();
            try
            {
                _ComboBox.Items.Add(SearchBuilderService.VisualizeExpression(new PrimitiveValueExpression(false)));
                _ComboBox.Items.Add(SearchBuilderService.VisualizeExpression(new PrimitiveValueExpression(true)));
            }
            finally
            {
                _ComboBox.EndUpdate();
            }
            // Must follow the item adds, because index 0 has to exist. Moving from -1 to 0 fires
            // SelectedIndexChanged and therefore OnValueChanged.
            ResetValue();
        }

        // Private Methods (1) 

        private void _ComboBox_SelectedIndexChanged( object sender, EventArgs e )
        {
            OnValueChanged();
        }


        #endregion Methods 
    }
}
