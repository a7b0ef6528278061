using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags;
using Attributes = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentTypeField.Attributes;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.DocumentTypeField.TypeSettingsControls
{
    /// <summary>
    /// UserControl for viewing and editing string field types.
    /// </summary>
    public partial class SimpleSettingsControl : UserControl, ITypeSettings
    {
        #region Members

        private const int FORMAT_STRING_XML = 1010;
        private const int FORMAT_STRING_EAN128 = 1001;
        private const int FORMAT_STRING_XHTML = 1004;
        private const int FORMAT_STRING_TIFF_BASE_64 = 1003;
        private const int FORMAT_STRING_IMAGEKEY = 1005;

        private const short TAG_TYPE_ASCII_MEMO = 11;
        private const short TAG_TYPE_ASCII = 64;
        private const short TAG_TYPE_MEMO = 10;

        private Size _ContolSize;

        /// <summary>
        /// Holds errors for all input fields of the user control.
        /// </summary>
        protected ErrorProvider _ErrorProvider;

        private bool _ShowMinMax;

        private Boolean _InitializeValueRequired;
        private Double? _InitializeMinValue;
        private Double? _InitializeMaxValue;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor. Initializes the user control.
        /// </summary>
        public SimpleSettingsControl()
        {
            InitializeComponent();

            _ErrorProvider = new ErrorProvider(components);
            _RequiredFieldCheckBox.CheckedChanged += (sender, e) => { _FireValueChanged(); };
            // Records the size applied from the designer resources. ContolSize always returns this
            // value.
            _ContolSize = Size;
            // Min/max starts hidden. Derived controls turn it on through the protected property.
            ShowMinMax = false;
            // Handlers are attached after InitializeComponent, so text applied by the designer
            // raises no events.
            _MinTextBox.TextChanged += _MinTextBox_TextChanged;
            _MaxTextBox.TextChanged += _MaxTextBox_TextChanged;
        }

        #endregion

        #region Event-Handling

        private void _MaxTextBox_TextChanged(object sender, EventArgs e)
        {
            Double value;
            _ValidateTextBox(_MaxTextBox, out value); // validate the input
            _FireValueChanged();
        }

        private void _MinTextBox_TextChanged(object sender, EventArgs e)
        {
            Double value;
            _ValidateTextBox(_MinTextBox, out value); // validate the input
            _FireValueChanged();
        }
        #endregion

        #region Virtual Functions Hiding the Base Class

        /// <summary>
        /// Initializes the controls.
        /// </summary>
        /// <param name="objectHolder">The holder holding the data for initializing the controls.</param>
        public virtual void Initialize(IObjectHolder objectHolder)
        {
            if (objectHolder[PropertyTags.ValueRequired].Exists)
            {
                _InitializeValueRequired = objectHolder[PropertyTags.ValueRequired].BoolValue;
            }
            else
            {
                // A missing ValueRequired property means the field is not required.
                _InitializeValueRequired = false;
            }
            // Assigning Checked raises ValueChanged only when the state actually changes.
            _RequiredFieldCheckBox.Checked = _InitializeValueRequired;

            // ShowMinMax must already be set when this runs. Otherwise the boxes and their loaded
            // values keep their previous contents.
            if (ShowMinMax)
            {
                if (objectHolder[Attributes.Min.Tag].Exists)
                {
                    _InitializeMinValue = objectHolder[Attributes.Min.Tag].DoubleValue;
                    // Formatted with the invariant culture so the text round-trips through
                    // _ValidateTextBox.
                    _MinTextBox.Text = _InitializeMinValue.Value.ToString(CultureInfo.InvariantCulture.NumberFormat);
                }
                else
                {
                    _InitializeMinValue = null;
                    // Setting Text raises TextChanged, so loading validates the box and raises
                    // ValueChanged.
                    _MinTextBox.Text = String.Empty;
                }
                if (objectHolder[Attributes.Max.Tag].Exists)
                {
                    _InitializeMaxValue = objectHolder[Attributes.Max.Tag].DoubleValue;
                    _MaxTextBox.Text = _InitializeMaxValue.Value.ToString(CultureInfo.InvariantCulture.NumberFormat);
                }
                else
                {
                    _InitializeMaxValue = null;
                    _MaxTextBox.Text = String.Empty;
                }
            }
        }

        /// <summary>
        /// Validates the input of the specified <paramref name="textBox"/> and returns the resulting <paramref name="value"/>.
        /// Returns true, if the input can be parsed and false if not.
        /// </summary>
        /// <param name="textBox">Text box to validate.</param>
        /// <param name="value">If <see langword="true"/>, gets the value seen in the text box after validation.</param>
        protected virtual Boolean _ValidateTextBox(TextBox textBox, out Double value)
        {
            // An empty box counts as valid and yields 0.0, so callers must check the text itself
            // to tell "no limit" from zero.
            value = 0.0d;
            // Any earlier error on this box is cleared first, including the min/max range error
            // set by CanSave.
            _ErrorProvider.SetError(textBox, String.Empty);

            string text = textBox.Text;
            if (String.IsNullOrEmpty(text))
            {
                return true;
            }
            // Commas become points so "1,5" parses as 1.5 under the invariant culture.
            // Thousands-style input such as "1,234.5" turns into "1.234.5", which does not parse.
            text = text.Replace(',', '.');

            if (!Double.TryParse(text, NumberStyles.AllowDecimalPoint | NumberStyles.AllowLeadingSign | NumberStyles.AllowThousands | NumberStyles.AllowExponent, CultureInfo.InvariantCulture.NumberFormat, out value))
            {
                _ErrorProvider.SetError(textBox, Resources.InvalidValue);
                // Negative padding draws the icon over the right edge of the text box instead of
                // beside it.
                _ErrorProvider.SetIconPadding(textBox, -17);
                return false;
            }
            return true;
        }
        #endregion

        #region Helper Functions

        /// <summary>
        /// Fires the <see cref="ValueChanged"/> event if something changes.
        /// </summary>
        protected void _FireValueChanged()
        {
            // No subscribers means nothing to raise.
            if (ValueChanged != null)
            {
                ValueChanged(this, EventArgs.Empty);
            }
        }
        #endregion

        #region Event-Implementation

        /// <summary>
        /// Event raised whenever a value in this user control changes.
        /// </summary>
        public event EventHandler ValueChanged;
        #endregion

        #region Properties

        /// <summary>
        /// Gets/Sets whether the min/max input fields are shown and used.
        /// </summary>
        protected bool ShowMinMax
        {
            get { return _ShowMinMax; }
            set
            {
                _ShowMinMax = value;
                _MinLabel.Visible = value;
                _MaxLabel.Visible = value;
                _MinTextBox.Visible = value;
                _MaxTextBox.Visible = value;
            }
        }

        /// <summary>
        /// Checks the progress of the setting.
        /// </summary>
        private Boolean RequiredFieldDirty
        {
            get
            {
                // Dirty only while the checkbox differs from the value loaded by Initialize.
                return !(_RequiredFieldCheckBox.Checked == _InitializeValueRequired);
            }
        }

        /// <summary>
        /// Checks the progress of the min/max setting.
        /// </summary>
        private bool MinMaxDirty
        {
            get
            {
                // While the boxes are hidden, their text never counts as a change.
                if (!ShowMinMax)
                {
                    return false;
                }
                return MinDirty || MaxDirty;
            }
        }

        /// <summary>
        /// Checks the progress of the min setting.
        /// </summary>
        private bool MinDirty
        {
            get
            {
                // An empty box and a missing loaded value both mean "no limit", which counts as
                // unchanged.
                if (String.IsNullOrEmpty(_MinTextBox.Text) && !_InitializeMinValue.HasValue)
                {
                    return false;
                }
                // One side has a limit and the other has none. This counts as changed without
                // parsing.
                if ((String.IsNullOrEmpty(_MinTextBox.Text) && _InitializeMinValue.HasValue) ||
                  (!String.IsNullOrEmpty(_MinTextBox.Text) && !_InitializeMinValue.HasValue))
                {
                    return true;
                }
                Double minValue;
                _ValidateTextBox(_MinTextBox, out minValue);
                // Lifted nullable comparison. Unparsable text yields 0.0 here, so it reads as
                // unchanged when the loaded value was 0.
                return !(_InitializeMinValue == minValue);
            }
        }


        /// <summary>
        /// Checks the progress of the max setting.
        /// </summary>
        private bool MaxDirty
        {
            get
            {
                if (String.IsNullOrEmpty(_MaxTextBox.Text) && !_InitializeMaxValue.HasValue)
                {
                    return false;
                }
                if ((String.IsNullOrEmpty(_MaxTextBox.Text) && _InitializeMaxValue.HasValue) ||
                  (!String.IsNullOrEmpty(_MaxTextBox.Text) && !_InitializeMaxValue.HasValue))
                {
                    return true;
                }
                Double maxValue;
                _ValidateTextBox(_MaxTextBox, out maxValue);
                return !(_InitializeMaxValue == maxValue);
            }
        }

        /// <summary>
        /// Decides, whether the user control is "dirty", that means, whether the user has changed a value.
        /// </summary>
        public virtual bool Dirty
        {
            get
            {
                return RequiredFieldDirty || MinMaxDirty;

            }
        }

        /// <summary>
        /// Gets the size of the control to be hosted by the TypeSettings user control.
        /// </summary>
        public virtual Size ContolSize
        {
            get { return _ContolSize; }
        }

        /// <summary>
        /// Fills the <paramref name="objectHolder"/> with the data visualized by the controls.
        /// </summary>
        /// <param name="objectHolder">The object holder holding the data after calling the method.</param>
        public virtual void FillObjectHolder(IObjectHolder objectHolder)
        {
            objectHolder[PropertyTags.ValueRequired].BoolValue = _RequiredFieldCheckBox.Checked;
            // When min/max is hidden, the Min and Max attributes in the holder are left as they
            // are.
            if (ShowMinMax)
            {
                _FillValue(objectHolder, _MinTextBox, Attributes.Min.Tag);
                _FillValue(objectHolder, _MaxTextBox, Attributes.Max.Tag);
            }
        }

        private void _FillValue(IObjectHolder objectHolder, TextBox textBox, DS.TPropertyTag tag)
        {
            if (String.IsNullOrEmpty(textBox.Text))
            {
                // An empty box removes the attribute instead of storing 0.
                objectHolder[tag].DeleteValue();
            }
            else
            {
                Double value;
                // Text that fails to parse is written as 0.0. CanSave returns false for such text.
                _ValidateTextBox(textBox, out value);
                objectHolder[tag].DoubleValue = value;
            }
        }

        /// <summary>
        /// Gets the control to be hosted by the TypeSettings user control.
        /// </summary>
        public virtual Control Control
        {
            get { return this; }
        }

        /// <summary>
        /// Gets/Sets the format.
        /// </summary>
        public virtual int Format { get; set; }

        /// <summary>
        /// Gets the tag type, the format will be stored in object model.
        /// </summary>
        public virtual short TagType
        {
            get
            {
                // XML maps to ASCII memo. EAN128, XHTML, TIFF base64 and image key map to ASCII.
                // Any other format, including an unset 0, maps to memo.
                if (Format == FORMAT_STRING_XML)
                {
                    return TAG_TYPE_ASCII_MEMO;
                }
                if (Format == FORMAT_STRING_EAN128)
                {
                    return TAG_TYPE_ASCII;
                }
                if (Format == FORMAT_STRING_XHTML)
                {
                    return TAG_TYPE_ASCII;
                }
                if (Format == FORMAT_STRING_TIFF_BASE_64)
                {
                    return TAG_TYPE_ASCII;
                }
                if (Format == FORMAT_STRING_IMAGEKEY)
                {
                    return TAG_TYPE_ASCII;
                }
                return TAG_TYPE_MEMO;
            }
        }

        /// <summary>
        /// Decides whether the user controls data users can be saved.
        /// </summary>
        public virtual bool CanSave
        {
            get 
            {
                bool result = true;
                if (ShowMinMax)
                {
                    Double minValue;
                    Double maxValue;
                    // Non-short-circuiting &= runs both validations, so each box shows its own
                    // error.
                    result &= _ValidateTextBox(_MinTextBox, out minValue); // validate the input
                    result &= _ValidateTextBox(_MaxTextBox, out maxValue); // validate the input
                    // The range is compared only when both boxes hold a value. An empty box means
                    // no limit.
                    if (!String.IsNullOrEmpty(_MinTextBox.Text) && !String.IsNullOrEmpty(_MaxTextBox.Text))
                    {
                        if (minValue > maxValue)
                        {
                            _ErrorProvider.SetError(_MaxTextBox, Resources.MinMaxInvalid);
                            _ErrorProvider.SetIconPadding(_MaxTextBox, -17);
                            result = false;
                        }
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Gets/Sets the  <see cref="FieldType"/> indicating the data type of the field.
        /// </summary>
        public FieldType Type { get; set; }
        #endregion
    }
}
