// Stand-in for DevAge.Windows.Forms.DevAgeMaskedTextBox of the DevAge library, written from its callers (part 037):
// a text box whose text stands for a value through its Validator; Value reads (and throws
// ArgumentOutOfRangeException for text that is no allowed value) or writes the value, and with FormatValue the text
// is written again in the validator's format when it is validated (Validate, or leaving the box).
using System.Windows.Forms;
using DevAge.ComponentModel.Validator;

namespace DevAge.Windows.Forms
{
    public class DevAgeMaskedTextBox : TextBox
    {
        public ValidatorTypeConverter Validator { get; set; }

        public bool FormatValue { get; set; }

        public object Value
        {
            get { return Validator == null ? Text : Validator.StringToValue(Text); }
            set { Text = Validator == null ? (value == null ? string.Empty : value.ToString()) : Validator.ValueToString(value); }
        }

        /// <summary>False when the text is no allowed value; it is then left as it is.</summary>
        public bool Validate()
        {
            object value;
            try
            {
                value = Value;
            }
            catch (System.ArgumentOutOfRangeException)
            {
                return false;
            }
            if (FormatValue && Validator != null)
            {
                string text = Validator.ValueToString(value);
                if (text != Text)
                    Text = text;
            }
            return true;
        }

        protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
        {
            base.OnValidating(e);
            Validate();
        }
    }
}
