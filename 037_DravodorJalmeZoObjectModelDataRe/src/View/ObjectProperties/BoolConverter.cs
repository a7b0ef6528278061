using System;
using System.ComponentModel;
using System.Globalization;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectProperties
{
	/// <summary>
	/// Shows and reads boolean property values with the localized words for true and false.
	/// </summary>
	public class BoolConverter : BooleanConverter
	{
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof(string) && value is bool)
				return (bool)value ? Resource.True : Resource.False;
			return base.ConvertTo(context, culture, value, destinationType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			string text = value as string;
			if (text != null)
			{
				text = text.Trim();
				if (string.Equals(text, Resource.True, StringComparison.CurrentCultureIgnoreCase))
					return true;
				if (string.Equals(text, Resource.False, StringComparison.CurrentCultureIgnoreCase))
					return false;
			}
			return base.ConvertFrom(context, culture, value);
		}

		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			return new StandardValuesCollection(new object[] { true, false });
		}
	}
}
