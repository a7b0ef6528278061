/*
 * Edits a single value as free text in one text box, loading from and building to a
 * PrimitiveValueExpression and raising ValueChanged whenever the text changes.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.SearchControls.SearchBuilder.UI.ValueEditors
{
	using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching.Dom;
    internal partial class TextValueEditorControl : ValueEditorBaseControl
    {
        public TextValueEditorControl()
        {
            InitializeComponent();
        }

        public override void LoadExpressionValue(Expression expression)
        {
            // The expression must be a PrimitiveValueExpression whose Value is a string, or one of
            // these casts throws.
            PrimitiveValueExpression primitiveExpression = (PrimitiveValueExpression)expression;
            _TextBox.Text = (string)primitiveExpression.Value;
        }

        public override Expression BuildExpression()
        {
            var result = new PrimitiveValueExpression(_TextBox.Text);
            return result;
        }

        public override void ResetValue()
        {
            _TextBox.Text = string.Empty;
        }

        public override bool IsEmpty
        {
            get
            {
                // Only zero-length text counts as empty; whitespace alone does not.
                return _TextBox.Text.Length == 0;
            }
        }

        private void _TextBox_TextChanged(object sender, System.EventArgs e)
        {
            // This also fires for programmatic changes, so LoadExpressionValue and ResetValue
            // raise ValueChanged when they alter the text.
            OnValueChanged();
        }
    }
}
