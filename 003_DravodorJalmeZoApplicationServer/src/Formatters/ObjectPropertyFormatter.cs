/*
 * Converts DS.ObjectProperty values to and from strings, choosing the conversion by property type.
 * FromString switches on the tag's type, parses with Convert and stores the result through the
 * matching setter; multi-valued and unlisted types are rejected. The ToString overloads all lead
 * to the four-argument form, which returns single values directly, hands integers and times to
 * IntegerFormatter and DateTimeFormatter along with the attribute format, and joins multi-valued
 * lists with semicolons. ToStrings with a format returns one string per element instead of
 * joining, and formats times itself as local time.
 */
using System;
using System.Linq;
using System.Text;
using String = System.String;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using AttributeFormat = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeFormat;



namespace Dravodor.JalmeZo.ApplicationServer.Formatters
{
    /// <summary>
    /// This class convert integrated classes to human-readable string and
    /// can do backward - convert string values to integrated classes.
    /// </summary>
	public static class ObjectPropertyFormatter
	{
		/// <summary>
		/// Converts values to human-readable strings.
		/// </summary>
		/// <param name="values">Values for processing.</param>
		/// <returns>Human-readable values.</returns>
		public static string[] ToStrings(params DS.ObjectProperty[] values)
		{
			// One string per input, in the same order.
			var result = new String[values.Length];
			for (int count = 0; count < values.Length; count++)
				result[count] = ToString(values[count]);

			return result;
		}

		/// <summary>
		/// Converts value to human-readable string.
		/// </summary>
		/// <param name="value">Value for processing.</param>
		/// <returns>Human-readable value.</returns>
		public static string ToString(DS.ObjectProperty value)
		{
			// A null format and provider mean default formatting under the current culture for the
			// numeric types.
			return ToString(value, null, null);
		}

		/// <summary>
		/// Converts value to human-readable string.
		/// </summary>
		/// <param name="value">Value for processing.</param>
		/// <param name="attributeFormat">Attribute format.</param>
		/// <returns>Human-readable value.</returns>
		public static string ToString(DS.ObjectProperty value, AttributeFormat attributeFormat)
		{
			// The attribute format affects only the integer, time, multi-time and binary cases.
			return ToString(value, null, null, attributeFormat);
		}

		/// <summary>
		/// Converts value to human-readable string.
		/// </summary>
		/// <param name="value">Value for processing.</param>
		/// <param name="formatProvider">An object that supplies culture-specific formatting information.</param>
		/// <returns>Human-readable value.</returns>
		public static string ToString(DS.ObjectProperty value, IFormatProvider formatProvider)
		{
			return ToString(value, null, formatProvider);
		}

		/// <summary>
		/// Converts human-readable string value to object-property integrated class.
		/// </summary>
		/// <param name="value">Human-readable value.</param>
		/// <param name="tag">Property tag.</param>
		/// <returns>Object-property integrated class.</returns>
		public static DS.ObjectProperty FromString(string value, DS.TPropertyTag tag)
		{
			// By default a parsed time is taken as local and stored as UTC.
			return FromString(value, tag, true);
		}

		/// <summary>
		/// Converts human-readable string value to object-property integrated class.
		/// Based on type of property, date can represent as UTC or local time.
		/// </summary>
		/// <param name="value">Human-readable value.</param>
		/// <param name="tag">Property tag.</param>
		/// <param name="convertLocalTimeToUTC">Convert value to UTC. False - local time.</param>
		/// <returns>Object-property integrated class.</returns>
		public static DS.ObjectProperty FromString(string value, DS.TPropertyTag tag, bool convertLocalTimeToUTC)
		{
			// The stored type comes from tag.Type, not from the text, so the same string can parse
			// differently under different tags.
			if (value == null)
				throw new ArgumentNullException("value");

			DS.ObjectProperty propertyWithValue = new DS.ObjectProperty();
			propertyWithValue.PropertyTag = tag;
			switch ((TPropertyValueType)tag.Type)
			{
				case TPropertyValueType.PROP_TYPE_OID:
					// An OID string must be exactly 40 characters. Any error from OID.FromString
					// becomes an ArgumentException, and the original exception is not kept.
					if (value.Length != 40)
						throw new ArgumentException(Resource.IncorrectLengthObjectID, "value");

					try
					{
						propertyWithValue.Value.SetoidVal(OID.FromString(value));
					}
					catch (Exception)
					{
						throw new ArgumentException(Resource.IncorrectFormatObjectID, "value");
					}
					break;

				case TPropertyValueType.PROP_TYPE_BOOLEAN:
					// Convert.ToBoolean accepts "True" or "False" in any case; other text throws
					// FormatException.
					propertyWithValue.Value.SetbVal(Convert.ToBoolean(value));
					break;

				case TPropertyValueType.PROP_TYPE_CURRENCY:
					// Stored as an OLE Automation currency integer, which is the decimal scaled by
					// 10,000: "12.5" becomes 125000.
					propertyWithValue.Value.SetcurVal(Decimal.ToOACurrency(Convert.ToDecimal(value)));
					break;

				case TPropertyValueType.PROP_TYPE_DOUBLE:
					// Numeric parsing uses the current culture and lets FormatException or
					// OverflowException escape.
					propertyWithValue.Value.SetdblVal(Convert.ToDouble(value));
					break;

				case TPropertyValueType.PROP_TYPE_INT_16:
					// Out-of-range text throws: for example "40000" overflows a 16-bit integer.
					propertyWithValue.Value.SetiVal(Convert.ToInt16(value));
					break;

				case TPropertyValueType.PROP_TYPE_INT_64:
					propertyWithValue.Value.SetliVal(Convert.ToInt64(value));
					break;

				case TPropertyValueType.PROP_TYPE_INT_32:
					propertyWithValue.Value.SetlVal(Convert.ToInt32(value));
					break;

				case TPropertyValueType.PROP_TYPE_FLOAT:
					propertyWithValue.Value.SetfVal(Convert.ToSingle(value));
					break;

				case TPropertyValueType.PROP_TYPE_STRING8:
					propertyWithValue.Value.SetstrVal(value);
					break;

				case TPropertyValueType.PROP_TYPE_TIME:
					// ToFileTime treats the parsed time as local and shifts it to UTC;
					// ToFileTimeUtc keeps local wall-clock ticks.
					propertyWithValue.Value.SettVal(convertLocalTimeToUTC ? Convert.ToDateTime(value).ToFileTime() : Convert.ToDateTime(value).ToFileTimeUtc());
					break;

				case TPropertyValueType.PROP_TYPE_UNICODE:
					propertyWithValue.Value.SetwstrVal(value);
					break;

				// Multi-valued types have no parser here and, like any unlisted type, throw
				// JalmeZoException.
				case TPropertyValueType.PROP_TYPE_MV_INT_16:
				case TPropertyValueType.PROP_TYPE_MV_INT_64:
				case TPropertyValueType.PROP_TYPE_MV_STRING8:
				case TPropertyValueType.PROP_TYPE_MV_TIME:
				case TPropertyValueType.PROP_TYPE_MV_OID:
				default:
					throw new JalmeZoException(Resource.UnsupportedTagType);
			}

			return propertyWithValue;
		}

		/// <summary>
		/// Converts value to human-readable string.
		/// </summary>
		/// <param name="value">Value for processing.</param>
		/// <param name="format">Value appearance format.</param>
		/// <param name="formatProvider">An object that supplies culture-specific formatting information.</param>
		/// <returns>Human-readable value.</returns>
		public static string ToString(DS.ObjectProperty value, string format, IFormatProvider formatProvider)
		{
			return ToString(value, format, formatProvider, (AttributeFormat) (-1));
		}

		/// <summary>
		/// Converts value to human-readable string.
		/// </summary>
		/// <param name="value">Value for processing.</param>
		/// <param name="format">Value appearance format.</param>
		/// <param name="formatProvider">An object that supplies culture-specific formatting information.</param>
		/// <param name="attributeFormat">Attribute format.</param>
		/// <returns>Human-readable value.</returns>
		public static string ToString(DS.ObjectProperty value, string format, IFormatProvider formatProvider, AttributeFormat attributeFormat)
		{
			// Used only by the joining cases; single-value cases return directly, and an unmatched
			// type yields an empty string.
			var sb = new StringBuilder();

			// The type is read from the value's discriminator after PropertyTag.TypeRemoveMUFlag,
			// not from value.PropertyTag.
			TPropertyValueType propertyTagType = (TPropertyValueType) PropertyTag.TypeRemoveMUFlag(value.Value.Discriminator);
			switch (propertyTagType)
			{
				case TPropertyValueType.PROP_TYPE_OID:
					return OID.ToString(value.Value.GetoidVal()).ToString(formatProvider);
				case TPropertyValueType.PROP_TYPE_BOOLEAN:
					return value.Value.GetbVal().ToString(formatProvider);
				case TPropertyValueType.PROP_TYPE_CURRENCY:
					return Decimal.FromOACurrency(value.Value.GetcurVal()).ToString(format, formatProvider);
				case TPropertyValueType.PROP_TYPE_DOUBLE:
					return value.Value.GetdblVal().ToString(format, formatProvider);
				case TPropertyValueType.PROP_TYPE_ERROR:
                    // One specific error code renders as an empty string; any other is formatted
                    // as an integer.
                    if (value.Value.GetlErr() == unchecked((int)0x8004010F))
                    {
                        return string.Empty;
                    }
                    return value.Value.GetlErr().ToString(format, formatProvider);
				case TPropertyValueType.PROP_TYPE_INT_16:
					// The 16-bit case passes only the attribute format; format and provider are
					// not forwarded.
					return IntegerFormatter.ToString(value.Value.GetiVal(), attributeFormat);
				case TPropertyValueType.PROP_TYPE_INT_64:
					// 64-bit and 32-bit integers also get format and provider.
					return IntegerFormatter.ToString(value.Value.GetliVal(), attributeFormat, format, formatProvider);
				case TPropertyValueType.PROP_TYPE_INT_32:
					return IntegerFormatter.ToString(value.Value.GetlVal(), attributeFormat, format, formatProvider);
				case TPropertyValueType.PROP_TYPE_FLOAT:
					return value.Value.GetfVal().ToString(format, formatProvider);
				case TPropertyValueType.PROP_TYPE_STRING8:
					return value.Value.GetstrVal().ToString(formatProvider);
				case TPropertyValueType.PROP_TYPE_TIME:

                    long fileTime = value.Value.GettVal();
					// Times are treated as local unless the attribute format is DateUTC,
					// DateTimeUTC or TimeUTC.
					bool localTime = !((attributeFormat == AttributeFormat.DateUTC) || (attributeFormat == AttributeFormat.DateTimeUTC) || (attributeFormat == AttributeFormat.TimeUTC));
					return DateTimeFormatter.ToString(fileTime, localTime, attributeFormat, format, formatProvider);
				case TPropertyValueType.PROP_TYPE_UNICODE:
					return value.Value.GetwstrVal().ToString(formatProvider);
				case TPropertyValueType.PROP_TYPE_MV_OID:
					{
						// Elements are joined with ';' and no trailing separator: {a, b, c} gives
						// "a;b;c", and an empty list gives "".
						int length = value.Value.GetMVoidVal().Length;
						DS.OID[] oids = value.Value.GetMVoidVal();
						for (int count = 0; count < length; count++)
						{
							sb.Append(OID.ToString(oids[count]).ToString(formatProvider));
							if (count < (length - 1))
								sb.Append(";");
						}
						break;
					}
				case TPropertyValueType.PROP_TYPE_MV_CURRENCY:
					{
						int length = value.Value.GetMVcurVal().Length;
						for (int count = 0; count < length; count++)
						{
							// Each element is an OLE Automation currency integer, turned back into
							// a decimal before formatting.
							sb.Append(Decimal.FromOACurrency(value.Value.GetMVcurVal()[count]).ToString(format, formatProvider));
							if (count < (length - 1))
								sb.Append(";");
						}
						break;
					}
				case TPropertyValueType.PROP_TYPE_MV_DOUBLE:
					{
						int length = value.Value.GetMVdblVal().Length;
						for (int count = 0; count < length; count++)
						{
							sb.Append(value.Value.GetMVdblVal()[count].ToString(format, formatProvider));
							if (count < (length - 1))
								sb.Append(";");
						}
						break;
					}
				case TPropertyValueType.PROP_TYPE_MV_INT_16:
					return IntegerFormatter.ToString(value.Value.GetMViVal(), attributeFormat, format, formatProvider);
				case TPropertyValueType.PROP_TYPE_MV_INT_64:
					return IntegerFormatter.ToString(value.Value.GetMVliVal(), attributeFormat, format, formatProvider);
				case TPropertyValueType.PROP_TYPE_MV_INT_32:
					return IntegerFormatter.ToString(value.Value.GetMVlVal(), attributeFormat, format, formatProvider);
				case TPropertyValueType.PROP_TYPE_MV_FLOAT:
					{
						int length = value.Value.GetMVfVal().Length;
						for (int count = 0; count < length; count++)
						{
							sb.Append(value.Value.GetMVfVal()[count].ToString(format, formatProvider));
							if (count < (length - 1))
								sb.Append(";");
						}
						break;
					}
				case TPropertyValueType.PROP_TYPE_MV_STRING8:
					{
						int length = value.Value.GetMVstrVal().Length;
						String[] result = value.Value.GetMVstrVal();
						for (int count = 0; count < length; count++)
						{
							var strSrc = result[count];
							// A null element becomes an empty string, so positions survive in the
							// joined text: {"x", null, "y"} gives "x;;y".
							if (strSrc == null)
							{
								strSrc = string.Empty;
							}
							sb.Append(strSrc.ToString(formatProvider));
							if (count < (length - 1))
								sb.Append(";");
						}
						break;
					}
				case TPropertyValueType.PROP_TYPE_MV_TIME:
                    long[] fileTimes = value.Value.GetMVtVal();
					// The flag passed to DateTimeFormatter is true only for MultiDate,
					// MultiDateTime or MultiTime.
					bool utcTime_ = ((attributeFormat == AttributeFormat.MultiDate) || (attributeFormat == AttributeFormat.MultiDateTime) || (attributeFormat == AttributeFormat.MultiTime));
					return DateTimeFormatter.ToString(fileTimes, utcTime_, attributeFormat, format, formatProvider);
				case TPropertyValueType.PROP_TYPE_MV_UNICODE:
					{
						int length = value.Value.GetMVwstrVal().Length;
						String[] result = value.Value.GetMVwstrVal();
						for (int count = 0; count < length; count++)
						{
							var strSrc = result[count];
							if (strSrc == null)
							{
								strSrc = string.Empty;
							}
							sb.Append(strSrc.ToString(formatProvider));
							if (count < (length - 1))
								sb.Append(";");
						}
						break;
					}
				case TPropertyValueType.PROP_TYPE_BINARY:
					{
						// Binary data is shown only with AttributeFormat.Text; any other format
						// gives an empty string.
						if (attributeFormat != AttributeFormat.Text)
							return sb.ToString();

						var byteArray = value.Value.GetbinVal();
						// Bytes are decoded as UTF-8 whatever their origin.
						return UTF8Encoding.UTF8.GetString(byteArray);
					}
				default:
					break;
			}

			return sb.ToString();
		}

		/// <summary>
		/// Converts value to human-readable strings.
		/// </summary>
		/// <param name="value">Value for processing.</param>
		/// <param name="format">Value appearance format.</param>
		/// <param name="formatProvider">An object that supplies culture-specific formatting information.</param>
		/// <returns>Human-readable value.</returns>
		public static string[] ToStrings(DS.ObjectProperty value, string format, IFormatProvider formatProvider)
		{
			// Unlike the four-argument ToString, this switch uses the raw discriminator without
			// removing any flag. It gives one string per element without joining, formats times
			// itself, and returns null for unlisted types such as binary.
			switch ((TPropertyValueType)value.Value.Discriminator)
			{
				case TPropertyValueType.PROP_TYPE_OID:
					return new String[] { OID.ToString(value.Value.GetoidVal()).ToString(formatProvider) };
				case TPropertyValueType.PROP_TYPE_BOOLEAN:
					return new String[] { value.Value.GetbVal().ToString(formatProvider) };
				case TPropertyValueType.PROP_TYPE_CURRENCY:
					return new String[] { Decimal.FromOACurrency(value.Value.GetcurVal()).ToString(format, formatProvider) };
				case TPropertyValueType.PROP_TYPE_DOUBLE:
					return new String[] { value.Value.GetdblVal().ToString(format, formatProvider) };
				case TPropertyValueType.PROP_TYPE_ERROR:
					// Every error code is formatted as an integer here, including the one the
					// joining ToString renders as empty.
					return new String[] { value.Value.GetlErr().ToString(format, formatProvider) };
				case TPropertyValueType.PROP_TYPE_INT_16:
					return new String[] { value.Value.GetiVal().ToString(format, formatProvider) };
				case TPropertyValueType.PROP_TYPE_INT_64:
					return new String[] { value.Value.GetliVal().ToString(format, formatProvider) };
				case TPropertyValueType.PROP_TYPE_INT_32:
					return new String[] { value.Value.GetlVal().ToString(format, formatProvider) };
				case TPropertyValueType.PROP_TYPE_FLOAT:
					return new String[] { value.Value.GetfVal().ToString(format, formatProvider) };
				case TPropertyValueType.PROP_TYPE_STRING8:
					return new String[] { value.Value.GetstrVal().ToString(formatProvider) };
				case TPropertyValueType.PROP_TYPE_TIME:
					// The file time is read as UTC and shown in the machine's zone: in a UTC+2
					// zone, 10:00 UTC prints as 12:00.
					return new String[] { System.DateTime.FromFileTimeUtc(value.Value.GettVal()).ToLocalTime().ToString(format, formatProvider) };
				case TPropertyValueType.PROP_TYPE_UNICODE:
					return new String[] { value.Value.GetwstrVal().ToString(formatProvider) };
				case TPropertyValueType.PROP_TYPE_MV_OID:
					{
						int length = value.Value.GetMVoidVal().Length;
						String[] result = new String[length];
						for (int count = 0; count < length; count++)
						{
							// The getter is called again for each element; the result array
							// matches the source length.
							result[count] = OID.ToString(value.Value.GetMVoidVal()[count]).ToString(formatProvider);
						}
						return result;
					}
				case TPropertyValueType.PROP_TYPE_MV_CURRENCY:
					{
						int length = value.Value.GetMVcurVal().Length;
						String[] result = new String[length];
						for (int count = 0; count < length; count++)
						{
							result[count] = Decimal.FromOACurrency(value.Value.GetMVcurVal()[count]).ToString(format, formatProvider);
						}
						return result;
					}
				case TPropertyValueType.PROP_TYPE_MV_DOUBLE:
					{
						int length = value.Value.GetMVdblVal().Length;
						String[] result = new String[length];
						for (int count = 0; count < length; count++)
						{
							result[count] = value.Value.GetMVdblVal()[count].ToString(format, formatProvider);
						}
						return result;
					}
				case TPropertyValueType.PROP_TYPE_MV_INT_16:
					{
						int length = value.Value.GetMViVal().Length;
						String[] result = new String[length];
						for (int count = 0; count < length; count++)
						{
							result[count] = value.Value.GetMViVal()[count].ToString(format, formatProvider);
						}
						return result;
					}
				case TPropertyValueType.PROP_TYPE_MV_INT_64:
					{
						int length = value.Value.GetMVliVal().Length;
						String[] result = new String[length];
						for (int count = 0; count < length; count++)
						{
							result[count] = value.Value.GetMVliVal()[count].ToString(format, formatProvider);
						}
						return result;
					}
				case TPropertyValueType.PROP_TYPE_MV_INT_32:
					{
						int length = value.Value.GetMVlVal().Length;
						String[] result = new String[length];
						for (int count = 0; count < length; count++)
						{
							result[count] = value.Value.GetMVlVal()[count].ToString(format, formatProvider);
						}
						return result;
					}
				case TPropertyValueType.PROP_TYPE_MV_FLOAT:
					{
						int length = value.Value.GetMVfVal().Length;
						String[] result = new String[length];
						for (int count = 0; count < length; count++)
						{
							result[count] = value.Value.GetMVfVal()[count].ToString(format, formatProvider);
						}
						return result;
					}
				case TPropertyValueType.PROP_TYPE_MV_STRING8:
					{
						int length = value.Value.GetMVstrVal().Length;
						String[] result = new String[length];
						for (int count = 0; count < length; count++)
						{
							result[count] = value.Value.GetMVstrVal()[count].ToString(formatProvider);
						}
						return result;
					}
				case TPropertyValueType.PROP_TYPE_MV_TIME:
					{
						int length = value.Value.GetMVtVal().Length;
						String[] result = new String[length];
						for (int count = 0; count < length; count++)
						{
							result[count] = System.DateTime.FromFileTimeUtc(value.Value.GetMVtVal()[count]).ToLocalTime().ToString(format, formatProvider);
						}
						return result;
					}
				case TPropertyValueType.PROP_TYPE_MV_UNICODE:
					{
						int length = value.Value.GetMVwstrVal().Length;
						String[] result = new String[length];
						for (int count = 0; count < length; count++)
						{
							result[count] = value.Value.GetMVwstrVal()[count].ToString(formatProvider);
						}
						return result;
					}
				default:
					break;
			}

			// Reached only for types the switch does not list, so callers must handle null.
			return null;
		}
	}
}
