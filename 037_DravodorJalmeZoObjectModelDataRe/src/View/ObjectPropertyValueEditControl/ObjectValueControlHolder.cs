namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl
{
	using System;
	using System.Globalization;
	using System.Windows.Forms;

	using Dravodor.JalmeZo.ObjectModel.Data;
	using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditorControl;
	using PropertyTag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag;
	using ObjectPropertyBuilder = Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder;


	/// <summary>
	/// Holds the editor that suits the attribute's property type: the reference editors for object
	/// references, a three-state check box for booleans, a date picker with a check box for times
	/// and a text box for everything else (also when there is no attribute). Values are typed after
	/// the property: text that does not parse gives a null Value while FormattedValue keeps it.
	/// </summary>
	public class ObjectValueControlHolder : UserControl, IObjectPropertyValueEditControl
	{
		private IAttributeDescriptionHolder _Attribute;
		private Control _EditControl;
		private DS.TPropertyTag _DictionaryContainerContents;

		public event EventHandler OnValueChanged;
		public event ValueChangingCancelEventHandler OnValueChanging;

		public ObjectValueControlHolder()
		{
			_CreateEditControl();
		}

		public Control EditControl
		{
			get { return _EditControl; }
		}

		public IAttributeDescriptionHolder Attribute
		{
			get { return _Attribute; }
			set
			{
				_Attribute = value;
				_CreateEditControl();
			}
		}

		/// <summary>
		/// The container the reference editors offer their objects from.
		/// </summary>
		public DS.TPropertyTag DictionaryContainerContents
		{
			get { return _DictionaryContainerContents; }
			set
			{
				_DictionaryContainerContents = value;
				IObjectReferenceEdittorBaseControl referenceEditor = _EditControl as IObjectReferenceEdittorBaseControl;
				if (referenceEditor != null)
					referenceEditor.DictionaryContainerContents = value;
			}
		}

		public ErrorProvider ErrorProvider
		{
			get
			{
				IObjectPropertyValueEditControl editor = _EditControl as IObjectPropertyValueEditControl;
				return editor == null ? null : editor.ErrorProvider;
			}
		}

		private short _TagType
		{
			get { return _Attribute == null ? DS.ptString8.ConstVal : PropertyTag.TypeRemoveFlags(_Attribute.Tag.Type); }
		}

		private void _CreateEditControl()
		{
			SuspendLayout();
			if (_EditControl != null)
			{
				Controls.Remove(_EditControl);
				_EditControl.Dispose();
			}

			short tagType = _TagType;
			if (tagType == DS.ptOID.ConstVal)
			{
				ObjectReferenceEditorBaseControl referenceEditor = PropertyTag.IsMultivalue(_Attribute.Tag)
					? (ObjectReferenceEditorBaseControl)new ObjectReferenceMultiValueEditorControl()
					: new ObjectReferenceValueEditorControl();
				referenceEditor.Attribute = _Attribute;
				if (!PropertyTag.IsEmpty(_DictionaryContainerContents))
					referenceEditor.DictionaryContainerContents = _DictionaryContainerContents;
				referenceEditor.OnValueChanged += _EditControl_ValueChanged;
				_EditControl = referenceEditor;
			}
			else if (tagType == DS.ptBoolean.ConstVal)
			{
				CheckBox checkBox = new CheckBox();
				checkBox.ThreeState = true;
				checkBox.CheckState = CheckState.Indeterminate;
				checkBox.CheckStateChanged += _EditControl_ValueChanged;
				_EditControl = checkBox;
			}
			else if (tagType == DS.ptTime.ConstVal)
			{
				DateTimePicker picker = new DateTimePicker();
				picker.ShowCheckBox = true;
				picker.Checked = false;
				picker.ValueChanged += _EditControl_ValueChanged;
				_EditControl = picker;
			}
			else
			{
				TextBox textBox = new TextBox();
				textBox.TextChanged += _EditControl_ValueChanged;
				_EditControl = textBox;
			}

			_EditControl.Dock = DockStyle.Fill;
			_EditControl.AccessibleName = AccessibleName;
			Controls.Add(_EditControl);
			ResumeLayout();
		}

		private void _EditControl_ValueChanged(object sender, EventArgs e)
		{
			if (OnValueChanged != null)
				OnValueChanged(this, EventArgs.Empty);
		}

		public object Value
		{
			get
			{
				IObjectPropertyValueEditControl editor = _EditControl as IObjectPropertyValueEditControl;
				if (editor != null)
					return editor.Value;
				CheckBox checkBox = _EditControl as CheckBox;
				if (checkBox != null)
					return checkBox.CheckState == CheckState.Indeterminate ? (object)null : checkBox.Checked;
				DateTimePicker picker = _EditControl as DateTimePicker;
				if (picker != null)
					return picker.Checked ? (object)picker.Value : null;
				return _ParseText(_EditControl.Text);
			}
			set
			{
				ValueChangingCancelEventArgs args = new ValueChangingCancelEventArgs(value);
				if (OnValueChanging != null)
					OnValueChanging(this, args);
				if (args.Cancel)
					return;

				IObjectPropertyValueEditControl editor = _EditControl as IObjectPropertyValueEditControl;
				CheckBox checkBox = _EditControl as CheckBox;
				DateTimePicker picker = _EditControl as DateTimePicker;
				if (editor != null)
				{
					editor.Value = value;
				}
				else if (checkBox != null)
				{
					checkBox.CheckState = value == null ? CheckState.Indeterminate : (bool)value ? CheckState.Checked : CheckState.Unchecked;
				}
				else if (picker != null)
				{
					picker.Checked = value != null;
					if (value != null)
						picker.Value = (DateTime)value;
				}
				else
				{
					_EditControl.Text = value == null ? string.Empty : Convert.ToString(value, CultureInfo.CurrentCulture);
				}
			}
		}

		/// <summary>
		/// Text typed for a number is converted to the property's type; text that does not parse
		/// (or nothing typed) gives null.
		/// </summary>
		private object _ParseText(string text)
		{
			if (string.IsNullOrEmpty(text))
				return null;

			CultureInfo culture = CultureInfo.CurrentCulture;
			short tagType = _TagType;
			if (tagType == DS.ptI2.ConstVal)
			{
				short value;
				return short.TryParse(text, NumberStyles.Integer, culture, out value) ? (object)value : null;
			}
			if (tagType == DS.ptLong.ConstVal)
			{
				int value;
				return int.TryParse(text, NumberStyles.Integer, culture, out value) ? (object)value : null;
			}
			if (tagType == DS.ptI8.ConstVal)
			{
				long value;
				return long.TryParse(text, NumberStyles.Integer, culture, out value) ? (object)value : null;
			}
			if (tagType == DS.ptDouble.ConstVal)
			{
				double value;
				return double.TryParse(text, NumberStyles.Float, culture, out value) ? (object)value : null;
			}
			if (tagType == DS.ptR4.ConstVal)
			{
				float value;
				return float.TryParse(text, NumberStyles.Float, culture, out value) ? (object)value : null;
			}
			if (tagType == DS.ptCurrency.ConstVal)
			{
				decimal value;
				return decimal.TryParse(text, NumberStyles.Number, culture, out value) ? (object)value : null;
			}
			return text;
		}

		public string FormattedValue
		{
			get
			{
				IObjectPropertyValueEditControl editor = _EditControl as IObjectPropertyValueEditControl;
				if (editor != null)
					return editor.FormattedValue;
				object value = Value;
				if (_EditControl is CheckBox || _EditControl is DateTimePicker)
					return value == null ? string.Empty : Convert.ToString(value, CultureInfo.CurrentCulture);
				return _EditControl.Text;
			}
			set
			{
				IObjectPropertyValueEditControl editor = _EditControl as IObjectPropertyValueEditControl;
				if (editor != null)
					editor.FormattedValue = value;
				else if (_EditControl is TextBox)
					_EditControl.Text = value;
			}
		}

		/// <summary>
		/// The value as a property of the attribute's tag; an empty property when there is no value.
		/// </summary>
		public DS.ObjectProperty ObjectPropertyValue
		{
			get
			{
				object value = Value;
				if (value == null || _Attribute == null)
					return new DS.ObjectProperty();
				return ToObjectProperty(value, _Attribute.Tag);
			}
			set
			{
				IObjectPropertyValueEditControl editor = _EditControl as IObjectPropertyValueEditControl;
				if (editor == null)
					throw new NotSupportedException();
				editor.ObjectPropertyValue = value;
			}
		}

		/// <summary>
		/// Builds the property of the given tag that holds a value of one of the types the editors
		/// give.
		/// </summary>
		public static DS.ObjectProperty ToObjectProperty(object value, DS.TPropertyTag tag)
		{
			if (value is string) return ObjectPropertyBuilder.Create((string)value, tag);
			if (value is bool) return ObjectPropertyBuilder.Create((bool)value, tag);
			if (value is short) return ObjectPropertyBuilder.Create((short)value, tag);
			if (value is int) return ObjectPropertyBuilder.Create((int)value, tag);
			if (value is long) return ObjectPropertyBuilder.Create((long)value, tag);
			if (value is double) return ObjectPropertyBuilder.Create((double)value, tag);
			if (value is float) return ObjectPropertyBuilder.Create((float)value, tag);
			if (value is decimal) return ObjectPropertyBuilder.Create((decimal)value, tag);
			if (value is DateTime) return ObjectPropertyBuilder.Create((DateTime)value, tag);
			if (value is DS.OID) return ObjectPropertyBuilder.Create((DS.OID)value, tag);
			if (value is DS.OID[]) return ObjectPropertyBuilder.Create((DS.OID[])value, tag);
			throw new ArgumentException(value.GetType().FullName, "value");
		}

		public void Clear()
		{
			IObjectPropertyValueEditControl editor = _EditControl as IObjectPropertyValueEditControl;
			if (editor != null)
				editor.Clear();
			else
				Value = null;
		}
	}
}
