/*
 * Edits a signed offset in whole days as an NDaysExpression. A button toggles between + and -, and
 * a text box holds the day count. _Validate parses the text, stores the sign and span in two
 * fields, and sets or clears the error icon. IsEmpty and BuildExpression both call _Validate, so
 * every read refreshes those fields and the icon. Text edits raise the value-changed notification,
 * but toggling the sign does not.
 */
using System;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching.Dom;
using System.Text.RegularExpressions;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.SearchControls.SearchBuilder.UI.ValueEditors
{
    internal partial class NumericValueBoxEditorControl : ValueEditorBaseControl
    {
        #region Fields (2) 

        private OperationSign _OperationSing;

        private TimeSpan _TimeSpan;



        #endregion Fields 

        #region Constructors (1) 

        public NumericValueBoxEditorControl()
        {
            InitializeComponent();
            // The negative padding makes the error icon overlap the text box by 18 pixels instead
            // of sitting beside it.
            errorProvider1.SetIconPadding(_TextBox, -18);
        }

        #endregion Constructors 

        #region Properties (1) 

        public override bool IsEmpty
        {
            // Invalid text counts as empty too, and the check shows the error icon as a side
            // effect.
            get { return ( !_Validate() ); }
        }

        #endregion Properties 

        #region Methods (6) 

        // Public Methods (3) 

        public override Expression BuildExpression()
        {
            if(_Validate())
                return new NDaysExpression( _OperationSing, _TimeSpan );

            // Empty or invalid text throws here, so checking IsEmpty first avoids the exception.
            throw new ApplicationException("OperationSing or TimeSpan is undefined");
        }

        public override void LoadExpressionValue( Expression expression )
        {
            NDaysExpression ndays = (NDaysExpression)expression;
            
            if(ndays.Operation == OperationSign.Positive)
                _OperationButton.Text = "+";
            else
                _OperationButton.Text = "-";

            // Only whole days are shown and hours are dropped. A stored count of 0, of 1000 or
            // more, or a negative interval will then fail validation.
            _TextBox.Text = ndays.Interval.Days.ToString();
        }

        public override void ResetValue()
        {
            _TextBox.Text = string.Empty;
        }

        // Private Methods (3) 

        private bool _Validate()
        {
            errorProvider1.SetError(_TextBox, null);

            if(_TextBox.Text == string.Empty)
                return false;

            // Accepts 1 to 999 with no leading zero or sign. For example, 7 and 365 pass, while 0,
            // 07, 1000 and -5 fail. The sign comes only from the button.
            Regex regex = new Regex("^[1-9][0-9]{0,2}$");
            int value;
            if (regex.IsMatch(_TextBox.Text) && int.TryParse(_TextBox.Text, out value))
            {
                if (_OperationButton.Text == "+")
                    _OperationSing = OperationSign.Positive;
                else
                    _OperationSing = OperationSign.Negative;

                // Example: the text 30 gives a span of 30 days and 0 hours.
                _TimeSpan = new TimeSpan(value, 0, 0, 0);
                return true;
            }
            errorProvider1.SetError(_TextBox, Resources.NumericBoxError);
            return false;
        }

        private void _TextBox_TextChanged( object sender, EventArgs e )
        {
            OnValueChanged();
        }

        /// <summary>
        /// The new sign raises no change notification; it is picked up at the next validation.
        /// </summary>
        private void button1_Click( object sender, EventArgs e )
        {
            if(_OperationButton.Text == "+")
                _OperationButton.Text="-";
            else
                _OperationButton.Text="+";
        }


        #endregion Methods 
    }
}
