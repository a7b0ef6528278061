using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectProperties
{
	/// <summary>
	/// Wraps the descriptor of a binary property. The grid shows it as a byte array with its size;
	/// the editor replaces the value with the contents of a file.
	/// </summary>
	public class BinaryProperty
	{
		public readonly ObjectPropertyDescriptor ObjectPropertyDescriptor;

		public BinaryProperty(ObjectPropertyDescriptor objectPropertyDescriptor)
		{
			ObjectPropertyDescriptor = objectPropertyDescriptor;
		}

		public class Convertor : TypeConverter
		{
			public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
			{
				BinaryProperty property = value as BinaryProperty;
				if (destinationType != typeof(string) || property == null)
					return base.ConvertTo(context, culture, value, destinationType);

				if (!property.ObjectPropertyDescriptor.Exists)
					return string.Empty;
				if (property.ObjectPropertyDescriptor.ObjectPropertyHolder.IsBinaryPropertyTooBig)
					return Resource.ByteArray;
				byte[] bytes = property.ObjectPropertyDescriptor.ObjectPropertyHolder.BinaryValue;
				return bytes == null ? Resource.ByteArray : string.Format(culture, "{0} ({1})", Resource.ByteArray, bytes.Length);
			}
		}

		public class Editor : UITypeEditor
		{
			public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
			{
				return UITypeEditorEditStyle.Modal;
			}

			public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
			{
				BinaryProperty property = value as BinaryProperty;
				if (property == null)
					return base.EditValue(context, provider, value);

				using (OpenFileDialog dialog = new OpenFileDialog())
				{
					if (dialog.ShowDialog() == DialogResult.OK)
						property.ObjectPropertyDescriptor.SetValue(null, File.ReadAllBytes(dialog.FileName));
				}
				return value;
			}
		}
	}
}
