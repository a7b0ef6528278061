namespace Dravodor.JalmeZo.ApplicationServer.Formatters
{
	using System;
	using System.Globalization;
	using System.Text;
	using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;

	/// <summary>
	/// Shows integer property values as the attribute format asks: the Hex formats as 0x and the
	/// hex digits of the value's own width, InformationSize in bytes/KB/MB..., anything else with
	/// the given format. Multiple values are joined with ";".
	/// </summary>
	public static class IntegerFormatter
	{
		public static string ToString(short value, AttributeFormat attributeFormat)
		{
			return _ToString(value, value, attributeFormat, null, null);
		}

		public static string ToString(int value, AttributeFormat attributeFormat, string format, IFormatProvider formatProvider)
		{
			return _ToString(value, value, attributeFormat, format, formatProvider);
		}

		public static string ToString(long value, AttributeFormat attributeFormat, string format, IFormatProvider formatProvider)
		{
			return _ToString(value, value, attributeFormat, format, formatProvider);
		}

		public static string ToString(short[] values, AttributeFormat attributeFormat, string format, IFormatProvider formatProvider)
		{
			return _Join(values, value => _ToString(value, value, attributeFormat, format, formatProvider));
		}

		public static string ToString(int[] values, AttributeFormat attributeFormat, string format, IFormatProvider formatProvider)
		{
			return _Join(values, value => _ToString(value, value, attributeFormat, format, formatProvider));
		}

		public static string ToString(long[] values, AttributeFormat attributeFormat, string format, IFormatProvider formatProvider)
		{
			return _Join(values, value => _ToString(value, value, attributeFormat, format, formatProvider));
		}

		private static string _ToString(IFormattable value, long number, AttributeFormat attributeFormat, string format, IFormatProvider formatProvider)
		{
			switch (attributeFormat)
			{
				case AttributeFormat.Int16Hex:
				case AttributeFormat.Int32Hex:
				case AttributeFormat.Int64Hex:
				case AttributeFormat.MultiInt16Hex:
				case AttributeFormat.MultiInt32Hex:
				case AttributeFormat.MultiInt64Hex:
					return "0x" + value.ToString("X", CultureInfo.InvariantCulture);
				case AttributeFormat.InformationSize:
					return InformationSizeFormatter.ToString(number);
				default:
					return value.ToString(format, formatProvider);
			}
		}

		private static string _Join<T>(T[] values, Func<T, string> toString)
		{
			var builder = new StringBuilder();
			for (int i = 0; i < values.Length; i++)
			{
				if (i > 0)
					builder.Append(";");
				builder.Append(toString(values[i]));
			}
			return builder.ToString();
		}
	}
}
