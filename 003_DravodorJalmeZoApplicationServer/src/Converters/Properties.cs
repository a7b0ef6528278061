/*
 * Compares, formats and converts tagged property values, where a short Discriminator is matched
 * against TPropertyValueType to pick the member that holds the value. Equals, the string readers
 * and PropertyValueHelper all switch on that discriminator, call the getter that fits it and throw
 * for kinds they don't handle. The builders work the other way. PropertyValueBuilder picks a
 * setter from the static type of its argument. UserPropertyBuilder and ObjectPropertyBuilder first
 * call ValidateTagType, which checks that the value kind matches the tag's type and its multi-user
 * flag, and only then wrap the value. The array helpers map UserProperty and ObjectProperty arrays
 * into each other index by index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

namespace Dravodor.JalmeZo.ApplicationServer.Converters
{
    using Dravodor.TemplateLibrary;

    /// <summary>
    /// This Module contains procedures for dealing with dot net proxy property value datastructures (search for PROPERTYVALUE)
    /// </summary>
    public static class Properties
    {

        /// <summary>
        /// Compare the values of two property value objects.
        /// </summary>
        /// <returns>True if the properties contain the same value or are both empty (null), false otherwise.</returns> 
        /// <exception cref="T:System.ArgumentException">If the value type is not supported.</exception>
        public static bool Equals(DS.PropertyValue value1, DS.PropertyValue value2)
        {
            // Two values with different discriminators are unequal even when they hold the same
            // number, so an Int16 5 and an Int32 5 compare false. This check also ensures that the
            // getters below are only called for the kind both values actually hold.
            if (value1.Discriminator != value2.Discriminator)
            {
                return false;
            }

            // Scalar kinds compare with ==. Strings therefore compare ordinally and
            // case-sensitively, two null strings count as equal, and a double or float NaN is
            // never equal to itself.
            switch (value1.Discriminator)
            {
                case (short)TPropertyValueType.PROP_TYPE_BOOLEAN: return value1.GetbVal() == value2.GetbVal();
                case (short)TPropertyValueType.PROP_TYPE_CURRENCY: return value1.GetcurVal() == value2.GetcurVal();
                case (short)TPropertyValueType.PROP_TYPE_DOUBLE: return value1.GetdblVal() == value2.GetdblVal();
                case (short)TPropertyValueType.PROP_TYPE_INT_16: return value1.GetiVal() == value2.GetiVal();
                case (short)TPropertyValueType.PROP_TYPE_INT_64: return value1.GetliVal() == value2.GetliVal();
                case (short)TPropertyValueType.PROP_TYPE_INT_32: return value1.GetlVal() == value2.GetlVal();
                case (short)TPropertyValueType.PROP_TYPE_FLOAT: return value1.GetfVal() == value2.GetfVal();
                case (short)TPropertyValueType.PROP_TYPE_STRING8: return value1.GetstrVal() == value2.GetstrVal();
                case (short)TPropertyValueType.PROP_TYPE_TIME: return value1.GettVal() == value2.GettVal();
                case (short)TPropertyValueType.PROP_TYPE_UNICODE: return value1.GetwstrVal() == value2.GetwstrVal();
                // OID values compare through OID.Equals rather than ==, so whatever identity rules
                // OID defines decide the result, not reference equality of the two values.
                case (short)TPropertyValueType.PROP_TYPE_OID: return OID.Equals(value1.GetoidVal(), value2.GetoidVal());
                case (short)TPropertyValueType.PROP_TYPE_BINARY: return Arrays.Equals<byte>(value1.GetbinVal(), value2.GetbinVal());

                // Multi-value kinds compare the arrays returned by the getters through the Sets
                // helpers. How element order, duplicates and null arrays count is decided by those
                // helpers, not by this method.
                case (short)TPropertyValueType.PROP_TYPE_MV_CURRENCY: return Sets.IsEquals(value1.GetMVcurVal(), value2.GetMVcurVal());
                case (short)TPropertyValueType.PROP_TYPE_MV_DOUBLE: return Sets.IsEquals(value1.GetMVdblVal(), value2.GetMVdblVal());
                case (short)TPropertyValueType.PROP_TYPE_MV_INT_16: return Sets.IsEquals(value1.GetMViVal(), value2.GetMViVal());
                case (short)TPropertyValueType.PROP_TYPE_MV_INT_64: return Sets.IsEquals(value1.GetMVliVal(), value2.GetMVliVal());
                case (short)TPropertyValueType.PROP_TYPE_MV_INT_32: return Sets.IsEquals(value1.GetMVlVal(), value2.GetMVlVal());
                case (short)TPropertyValueType.PROP_TYPE_MV_FLOAT: return Sets.IsEquals(value1.GetMVfVal(), value2.GetMVfVal());
                case (short)TPropertyValueType.PROP_TYPE_MV_STRING8: return Sets.IsEquals(value1.GetMVstrVal(), value2.GetMVstrVal());
                case (short)TPropertyValueType.PROP_TYPE_MV_TIME: return Sets.IsEquals(value1.GetMVtVal(), value2.GetMVtVal());
                case (short)TPropertyValueType.PROP_TYPE_MV_UNICODE: return Sets.IsEquals(value1.GetMVwstrVal(), value2.GetMVwstrVal());
                // The multi-value OID case passes OID.EqualityComparer.Instance to Sets.Equals, so
                // its elements compare by the same rules as the single OID case above. The other
                // multi-value kinds use Sets.IsEquals with its default comparison for their
                // element type.
                case (short)TPropertyValueType.PROP_TYPE_MV_OID: return Sets.Equals(value1.GetMVoidVal(), value2.GetMVoidVal(), OID.EqualityComparer.Instance);
                case (short)TPropertyValueType.PROP_TYPE_MV_BINARY: return Sets.IsEquals(value1.GetMVbinVal(), value2.GetMVbinVal());

                // Error values compare by their stored error code alone.
                case (short)TPropertyValueType.PROP_TYPE_ERROR: return value1.GetlErr() == value2.GetlErr();
            }
            // Reached only when both discriminators agree but name none of the kinds above.
            // PropertyValueEqualityComparer also sees this ArgumentException, so comparing two
            // values of an unhandled kind throws instead of returning false.
            throw new ArgumentException(Resource.UnknownPropertyType);
        }

        /// <summary>
        /// Returns a string representation of a property value object.
        /// </summary>
        /// <param name="property">The  property to get value from.</param>
        /// <returns>String representation of the property value.</returns>
        /// <exception cref="ArgumentException">Type of the property value is not supported.</exception>
        public static string GetPropertyStringValue(DS.PropertyValue property)
        {
            // Passes throwOnError true, so an unsupported kind raises ArgumentException from the
            // shared helper. The error kind is the one handled kind that yields an empty string
            // without throwing.
            return _GetPropertyStringValue(property, true);
        }

        /// <summary>
        /// Returns a string representation of a property value object.
        /// </summary>
        /// <param name="property">The  property to get value from.</param>
        /// <returns>String representation of the property value. If the type is not supported, an empty string returnes.</returns>
        public static string TryGetPropertyStringValue(DS.PropertyValue property)
        {
            // Runs the same conversion with throwOnError false. An unsupported kind, an error
            // value and a stored empty string therefore all come back as an empty string and can't
            // be told apart from the result alone.
            return _GetPropertyStringValue(property, false);
        }

        private static string _GetPropertyStringValue(DS.PropertyValue property, bool throwOnError)
        {
            // Casting the short discriminator to the enum never fails, even for numbers the enum
            // doesn't name. Such numbers simply fall to the default branch below.
            TPropertyValueType type = (TPropertyValueType)property.Discriminator;
            switch (type)
            {
                // The string kinds return the stored string itself, which can be null. Every other
                // kind goes through ToString with the current culture, so a double 1.5 can print
                // as "1,5" on a server whose culture uses a comma as the decimal separator.
                case TPropertyValueType.PROP_TYPE_STRING8:
                    return property.GetstrVal();
                case TPropertyValueType.PROP_TYPE_UNICODE:
                    return property.GetwstrVal();
                case TPropertyValueType.PROP_TYPE_BOOLEAN:
                    return property.GetbVal().ToString();
                // Currency prints the raw stored integer, not the decimal amount that
                // PropertyValueHelper.ToObject produces through decimal.FromOACurrency. A stored
                // 15000 therefore prints as "15000" rather than "1.5".
                case TPropertyValueType.PROP_TYPE_CURRENCY:
                    return property.GetcurVal().ToString();
                case TPropertyValueType.PROP_TYPE_DOUBLE:
                    return property.GetdblVal().ToString();
                // Error values yield an empty string in both the throwing and the non-throwing
                // mode.
                case TPropertyValueType.PROP_TYPE_ERROR:
                    return string.Empty;
                case TPropertyValueType.PROP_TYPE_INT_16:
                    return property.GetiVal().ToString();
                case TPropertyValueType.PROP_TYPE_INT_64:
                    return property.GetliVal().ToString();
                case TPropertyValueType.PROP_TYPE_INT_32:
                    return property.GetlVal().ToString();
                case TPropertyValueType.PROP_TYPE_FLOAT:
                    return property.GetfVal().ToString();
                case TPropertyValueType.PROP_TYPE_TIME:
                    // The stored long is read as a Windows file time in UTC and then shifted to
                    // the server's local zone before formatting. On a server at UTC+2, a stored
                    // 10:00 UTC prints as 12:00 in the current culture's date format.
                    // FromFileTimeUtc throws ArgumentOutOfRangeException for a negative or too
                    // large file time.
                    DateTime time = DateTime.FromFileTimeUtc(property.GettVal());
                    time = time.ToLocalTime();
                    return time.ToString();
                // Multi-value, OID, binary and unnamed kinds land here. The throwOnError flag
                // chosen by the public wrapper decides between an exception and an empty string.
                default:
                    if (throwOnError)
                    {
                        // The exception message is the literal text "property", not a resource
                        // string like the one Equals uses.
                        throw new ArgumentException("property");
                    }
                    else
                    {
                        return string.Empty;
                    }
            }
        }

        /// <summary>
        /// Returns a string representation of the multiple value property value object.
        /// </summary>
        /// <param name="property">The  multiple value property to get values from.</param>
        /// <returns>An array of strings containing the values or null of the property contains no value</returns>
        /// <exception cref="ArgumentException">The type of the property value is not supported as multiple value.</exception>
        public static string[] GetPropertyStringValues(DS.PropertyValue property)
        {
            // Only the two multi-value string kinds are accepted. A single-valued string or any
            // other kind throws ArgumentException, so text from those kinds has to be read with
            // GetPropertyStringValue instead.
            TPropertyValueType type = (TPropertyValueType)property.Discriminator;
            switch (type)
            {
                case TPropertyValueType.PROP_TYPE_MV_STRING8:
                    // The array is returned exactly as the getter hands it over. This method
                    // neither copies nor filters it, so null elements pass through unchanged.
                    return property.GetMVstrVal();
                case TPropertyValueType.PROP_TYPE_MV_UNICODE:
                    return property.GetMVwstrVal();
                default:
                    throw new ArgumentException("property");
            }
        }

        /// <summary>
        /// Builds one UserProperty per ObjectProperty at the same index. When userOID is null, each
        /// element uses the constructor without a user; otherwise every element gets the same user
        /// OID. Unlike the one-argument overload, properties must not be null here, because its
        /// Length is read without a check.
        /// </summary>
        public static UserProperty[] ObjectProperiesToUserProperties(DS.ObjectProperty[] properties, DS.OID? userOID)
        {
            UserProperty[] outProps = new UserProperty[properties.Length];
            for (int i = 0; i < outProps.Length; i++)
            {
                if (userOID == null)
                {
                    outProps[i] = new UserProperty(properties[i]);
                }
                else
                {
                    outProps[i] = new UserProperty(properties[i], userOID.Value);
                }
            }
            return outProps;
        }

        /// <summary>
        /// Returns null for a null input and an empty array for an empty input. Each element goes
        /// through the UserProperty constructor that takes no user OID.
        /// </summary>
        public static UserProperty[] ObjectProperiesToUserProperties(DS.ObjectProperty[] properties)
        {
            if (properties == null)
                return null;

            UserProperty[] outProps = new UserProperty[properties.Length];
            for (int i = 0; i < outProps.Length; i++)
            {
                outProps[i] = new UserProperty(properties[i]);
            }
            return outProps;
        }

        /// <summary>
        /// Converts each row with the userOID overload above, so rows keep their positions and all
        /// rows share the same user OID. Every inner row must be non-null, because that overload
        /// reads its Length without a null check.
        /// </summary>
        public static UserProperty[][] ObjectProperiesToUserProperties(DS.ObjectProperty[][] properties, DS.OID? userOID)
        {
            UserProperty[][] outProps = new UserProperty[properties.Length][];
            for (int i = 0; i < outProps.Length; i++)
            {
                outProps[i] = ObjectProperiesToUserProperties(properties[i], userOID);
            }
            return outProps;
        }

        /// <summary>
        /// Each ObjectProperty gets the tag from the element's UserTag.Tag and the element's Value.
        /// Nothing else held in UserTag is carried into the result. An empty input gives an empty
        /// array, while a null array or a null element fails on the member access.
        /// </summary>
        public static DS.ObjectProperty[] UserPropertiesToObjectProperties(UserProperty[] userProperties)
        {
            DS.ObjectProperty[] outProps = new DS.ObjectProperty[userProperties.Length];
            for (int i = 0; i < outProps.Length; i++)
            {
                // A new ObjectProperty is created per element, so no ObjectProperty instance is
                // shared with any other index of the result.
                outProps[i] = new DS.ObjectProperty();
                outProps[i].PropertyTag = userProperties[i].UserTag.Tag;
                outProps[i].Value = userProperties[i].Value;
            }
            return outProps;
        }

        /// <summary>
        /// Row-by-row form of the conversion above. Rows keep their order, and each row must be
        /// non-null because the inner conversion reads its Length.
        /// </summary>
        public static DS.ObjectProperty[][] UserPropertiesToObjectProperties(UserProperty[][] userProperties)
        {
            DS.ObjectProperty[][] outProps = new DS.ObjectProperty[userProperties.Length][];
            for (int i = 0; i < outProps.Length; i++)
            {
                outProps[i] = Properties.UserPropertiesToObjectProperties(userProperties[i]);
            }
            return outProps;
        }

        /// <summary>
        /// The result runs parallel to the input, with tags[i] taken from properties[i], so both
        /// arrays can be walked with the same index.
        /// </summary>
        public static DS.TPropertyTag[] ObjectProperiesToPropertyTags(DS.ObjectProperty[] properties)
        {
            DS.TPropertyTag[] tags = new DS.TPropertyTag[properties.Length];
            for (int i = 0; i < properties.Length; i++)
            {
                tags[i] = properties[i].PropertyTag;
            }
            return tags;
        }

        /// <summary>
        /// Unlike the other jagged helpers, a null row is allowed here and leaves a null entry at
        /// the same index of the result, so callers can get null rows back. Elements inside a
        /// non-null row must still be non-null, because UserTag is read from each one.
        /// </summary>
        public static UserPropertyTag[][] UserPropertiesToUserPropertyTags(UserProperty[][] properties)
        {
            UserPropertyTag[][] outTags = new UserPropertyTag[properties.Length][];
            for (int i = 0; i < properties.Length; i++)
            {
                if(properties[i] != null)
                {
                    outTags[i] = new UserPropertyTag[properties[i].Length];
                    for (int j = 0; j < properties[i].Length; j++)
                    {
                        outTags[i][j] = properties[i][j].UserTag;
                    }
                }
            }
            return outTags;
        }


        /// <summary>
        /// Maps between PropertyValue and boxed .NET values in both directions. For currency and
        /// time, ToObject returns a decimal and a raw long, and FromObject accepts both of those
        /// forms for the same discriminator, so these values can be read out and written back
        /// unchanged.
        /// </summary>
        public static class PropertyValueHelper
        {
            /// <summary>
            /// Converts a property value to object where the type of the output object is the same as the type of the value parameter
            /// </summary>
            /// <param name="value">The property value data contract type.</param>
            /// <returns>The c# object containing the equivalent value.</returns>
            public static object ToObject(DS.PropertyValue value)
            {
                // Values come back boxed in an object, so the caller must know the discriminator
                // or test the runtime type before unboxing. Unboxing needs the exact type: an
                // Int16 value must be unboxed as short, not as int.
                TPropertyValueType type = (TPropertyValueType)value.Discriminator;
                switch (type)
                {
                    case TPropertyValueType.PROP_TYPE_OID://(short)0x0F00
                        return value.GetoidVal();
                    case TPropertyValueType.PROP_TYPE_BOOLEAN://(short)0x000B
                        return value.GetbVal();
                    case TPropertyValueType.PROP_TYPE_CURRENCY://(short)0x0006
                        // Currency is stored as an OLE Automation currency integer scaled by
                        // 10,000, so decimal.FromOACurrency turns a stored 15000 into 1.5m.
                        return decimal.FromOACurrency(value.GetcurVal());
                    case TPropertyValueType.PROP_TYPE_DOUBLE://(short)0x0005
                        return value.GetdblVal();
                    case TPropertyValueType.PROP_TYPE_INT_16://(short)0x0002
                        return value.GetiVal();
                    case TPropertyValueType.PROP_TYPE_INT_64://(short)0x0014
                        return value.GetliVal();
                    case TPropertyValueType.PROP_TYPE_INT_32://(short)0x0003
                        return value.GetlVal();
                    case TPropertyValueType.PROP_TYPE_FLOAT://(short)0x0004
                        return value.GetfVal();
                    case TPropertyValueType.PROP_TYPE_STRING8://(short)0x001E
                        return value.GetstrVal();
                    case TPropertyValueType.PROP_TYPE_TIME://(short)0x0040
                        // Time is returned as the raw stored long, not as a DateTime, whereas
                        // GetPropertyStringValue formats it as a local date. A caller who wants a
                        // DateTime has to convert the file time itself.
                        return value.GettVal();
                    case TPropertyValueType.PROP_TYPE_UNICODE://(short)0x001F
                        return value.GetwstrVal();
                    case TPropertyValueType.PROP_TYPE_ERROR://(short)0x000A
                        // Error values come back as their error code from GetlErr, as data and not
                        // as a thrown exception.
                        return value.GetlErr();
                    case TPropertyValueType.PROP_TYPE_MV_OID://(short)0x1F00
                        return value.GetMVoidVal();
                    case TPropertyValueType.PROP_TYPE_MV_CURRENCY://(short)0x1006
                        // Multi-value currency is converted element by element into a new decimal
                        // array, so stored values 15000 and -25 become 1.5m and -0.0025m. An empty
                        // stored array gives an empty decimal array, and the stored array is left
                        // unchanged.
                        long[] longs = value.GetMVcurVal();
                        decimal[] decimals = new decimal[longs.Length];
                        for (int i = 0; i < longs.Length; i++)
                        {
                            decimals[i] = decimal.FromOACurrency(longs[i]);
                        }
                        return decimals;
                    case TPropertyValueType.PROP_TYPE_MV_DOUBLE://(short)0x1005
                        return value.GetMVdblVal();
                    case TPropertyValueType.PROP_TYPE_MV_INT_16://(short)0x1002
                        return value.GetMViVal();
                    case TPropertyValueType.PROP_TYPE_MV_INT_64://(short)0x1014
                        return value.GetMVliVal();
                    case TPropertyValueType.PROP_TYPE_MV_INT_32://(short)0x1003
                        return value.GetMVlVal();
                    case TPropertyValueType.PROP_TYPE_MV_FLOAT://(short)0x1004
                        return value.GetMVfVal();
                    case TPropertyValueType.PROP_TYPE_MV_STRING8://(short)0x101E
                        return value.GetMVstrVal();
                    case TPropertyValueType.PROP_TYPE_MV_TIME://(short)0x1040
                        return value.GetMVtVal();
                    case TPropertyValueType.PROP_TYPE_MV_UNICODE://(short)0x101F
                        return value.GetMVwstrVal();

                }
                // Binary, multi-value binary and unnamed discriminators reach this
                // JalmeZoException. It differs from the ArgumentException that Equals and the
                // string readers throw for kinds they don't support.
                throw new JalmeZoException(Resource.UnsupportedTagType);
            }

            /// <summary>
            /// Converts an object to a property value of the type given by <paramref name="discriminator"/>
            /// </summary>
            /// <param name="discriminator">The type of the property value.</param>
            /// <param name="obj">The c# object containing the value.</param>
            /// <returns>The property value data contract containing the equivalent value.</returns>
            public static DS.PropertyValue FromObject(short discriminator, object obj)
            {
                // The new PropertyValue is filled by exactly one setter, chosen from the
                // discriminator. The cases below follow C# unboxing rules, so the boxed object
                // must have the exact expected type: a boxed int passed for PROP_TYPE_DOUBLE
                // throws InvalidCastException rather than being widened. A null obj in any
                // value-type case throws NullReferenceException during unboxing.
                DS.PropertyValue value = new DS.PropertyValue();
                TPropertyValueType type = (TPropertyValueType)discriminator;
                switch (type)
                {
                    case TPropertyValueType.PROP_TYPE_OID://(short)0x0F00
                        value.SetoidVal((DS.OID)obj);
                        break;
                    case TPropertyValueType.PROP_TYPE_BOOLEAN://(short)0x000B
                        value.SetbVal((bool)obj);
                        break;
                    case TPropertyValueType.PROP_TYPE_CURRENCY://(short)0x0006
                        // Currency accepts either a decimal amount or a long. A decimal is
                        // converted with decimal.ToOACurrency, so 1.5m is stored as 15000. A long
                        // is taken as already scaled and stored as is. Any other type raises a
                        // bare ArgumentException, and ToOACurrency throws OverflowException for
                        // amounts outside the currency range.
                        if (obj is decimal)
                        {
                            long val = decimal.ToOACurrency((decimal)obj);
                            value.SetcurVal(val);
                        }
                        else if (obj is long)
                        {
                            value.SetcurVal((long)obj);
                        }
                        else
                        {
                            throw new ArgumentException();
                        }
                        break;
                    case TPropertyValueType.PROP_TYPE_DOUBLE://(short)0x0005
                        value.SetdblVal((double)obj);
                        break;
                    case TPropertyValueType.PROP_TYPE_INT_16://(short)0x0002
                        // Int16 requires a boxed short. A literal such as 5 boxes as int and fails
                        // this unboxing, so callers must pass (short)5.
                        value.SetiVal((short)obj);
                        break;
                    case TPropertyValueType.PROP_TYPE_INT_64://(short)0x0014
                        value.SetliVal((long)obj);
                        break;
                    case TPropertyValueType.PROP_TYPE_INT_32://(short)0x0003
                        value.SetlVal((int)obj);
                        break;
                    case TPropertyValueType.PROP_TYPE_FLOAT://(short)0x0004
                        value.SetfVal((float)obj);
                        break;
                    case TPropertyValueType.PROP_TYPE_STRING8://(short)0x001E
                        value.SetstrVal((string)obj);
                        break;
                    case TPropertyValueType.PROP_TYPE_TIME://(short)0x0040
                        // A DateTime is stored through ToFileTime, which treats an
                        // unspecified-kind value as local time and converts it to a UTC file time.
                        // Anything else must be a boxed long that already holds a file time, which
                        // matches what ToObject returns for this kind.
                        if (obj is DateTime)
                        {
                            value.SettVal(((DateTime)obj).ToFileTime());
                        }
                        else
                        {
                            value.SettVal((long)obj);
                        }
                        break;
                    case TPropertyValueType.PROP_TYPE_UNICODE://(short)0x001F
                        value.SetwstrVal((string)obj);
                        break;
                    case TPropertyValueType.PROP_TYPE_ERROR://(short)0x000A
                        // Error codes must arrive as a boxed int for this unboxing to succeed.
                        value.SetlErr((int)obj);
                        break;
                    case TPropertyValueType.PROP_TYPE_MV_OID://(short)0x1F00
                        value.SetMVoidVal((DS.OID[])obj);
                        break;
                    case TPropertyValueType.PROP_TYPE_MV_CURRENCY://(short)0x1006
                        // Multi-value currency takes either a long array already in scaled form,
                        // stored directly, or a decimal array. A decimal array is converted
                        // element by element into a new long array, so {1.5m, 2m} becomes {15000,
                        // 20000}. Any other type throws ArgumentException.
                        if (obj is long[])
                        {
                            value.SetMVcurVal((long[])obj);
                        }
                        else if (obj is decimal[])
                        {
                            decimal[] values = (decimal[])obj;
                            long[] longs = new long[values.Length];
                            for (int i = 0; i < values.Length; i++)
                            {
                                longs[i] = decimal.ToOACurrency(values[i]);
                            }
                            value.SetMVcurVal(longs);
                        }
                        else
                        {
                            throw new ArgumentException();
                        }
                        break;
                    case TPropertyValueType.PROP_TYPE_MV_DOUBLE://(short)0x1005
                        value.SetMVdblVal((double[])obj);
                        break;
                    case TPropertyValueType.PROP_TYPE_MV_INT_16://(short)0x1002
                        // Each multi-value cast is an array reference conversion, so the element
                        // type must match exactly: an int[] passed for PROP_TYPE_MV_INT_16 throws
                        // InvalidCastException. A null obj passes these casts as a null array.
                        value.SetMViVal((Int16[])obj);
                        break;
                    case TPropertyValueType.PROP_TYPE_MV_INT_64://(short)0x1014
                        value.SetMVliVal((long[])obj);
                        break;
                    case TPropertyValueType.PROP_TYPE_MV_INT_32://(short)0x1003
                        value.SetMVlVal((int[])obj);
                        break;
                    case TPropertyValueType.PROP_TYPE_MV_FLOAT://(short)0x1004
                        value.SetMVfVal((float[])obj);
                        break;
                    case TPropertyValueType.PROP_TYPE_MV_STRING8://(short)0x101E
                        value.SetMVstrVal((string[])obj);
                        break;
                    case TPropertyValueType.PROP_TYPE_MV_TIME://(short)0x1040
                        // A DateTime array is converted element by element with ToFileTime into a
                        // new long array. Anything else is cast to long[] and stored as is, so
                        // both forms line up with the single-valued time case.
                        if (obj is DateTime[])
                        {
                            DateTime[] times = obj as DateTime[];
                            int length = times.Length;
                            long[] longs = new long[length];
                            for (int i = 0; i != length; ++i)
                            {
                                longs[i] = times[i].ToFileTime();
                            }
                            value.SetMVtVal(longs);
                        }
                        else
                            value.SetMVtVal((long[])obj);
                        break;
                    case TPropertyValueType.PROP_TYPE_MV_UNICODE://(short)0x101F
                        value.SetMVwstrVal((string[])obj);
                        break;
                    case TPropertyValueType.PROP_TYPE_BINARY:
                        // Binary accepts raw bytes or a string, and a string is encoded as UTF-8,
                        // so "abc" becomes three bytes. Any other type, including null, fails both
                        // tests and throws ArgumentOutOfRangeException naming obj.
                        if (obj is byte[])
                            value.SetbinVal((byte[])obj);
                        else if (obj is string)
                            value.SetbinVal(System.Text.Encoding.UTF8.GetBytes(obj as string));
                        else
                            throw new ArgumentOutOfRangeException("obj");
                        break;
                    case TPropertyValueType.PROP_TYPE_MV_BINARY:
                        // Multi-value binary accepts four shapes. A single byte array or string
                        // becomes a one-element array, a byte[][] is stored directly, and a string
                        // array is encoded string by string as UTF-8. A byte[][] or string[] never
                        // matches the single-item tests, so the order of the checks doesn't change
                        // the result. A null string element makes Encoding.GetBytes throw
                        // ArgumentNullException.
                        if (obj is byte[])
                            value.SetMVbinVal(new byte[][] { (byte[])obj });
                        else if (obj is string)
                            value.SetMVbinVal(new byte[][] { System.Text.Encoding.UTF8.GetBytes(obj as string) });
                        else if (obj is byte[][])
                            value.SetMVbinVal((byte[][])obj);
                        else if (obj is string[])
                        {
                            string[] strs = obj as string[];
                            byte[][] binVals = new byte[strs.Length][];
                            for (int i = 0; i < strs.Length; i++)
                                binVals[i] = System.Text.Encoding.UTF8.GetBytes(strs[i]);
                            value.SetMVbinVal(binVals);
                        }
                        else
                            throw new ArgumentOutOfRangeException("obj");
                        break;
                    default:
                        // Discriminators not named in any case, including numbers the enum doesn't
                        // define, throw the same JalmeZoException as ToObject.
                        throw new JalmeZoException(Resource.UnsupportedTagType);
                }
                // This return is reached only after one setter has run, because every rejected
                // input leaves the method by an exception.
                return value;
            }

        }

        /// <summary>
        /// Lets PropertyValue be used with collections and LINQ operators that take an
        /// IEqualityComparer. Equals follows Properties.Equals, so values of different kinds are
        /// unequal and an unhandled kind throws ArgumentException during comparison. Hashing is
        /// left to the PropertyValue object itself.
        /// </summary>
        public class PropertyValueEqualityComparer : IEqualityComparer<DS.PropertyValue>
        {
            public bool Equals(DS.PropertyValue value1, DS.PropertyValue value2)
            {
                return Properties.Equals(value1, value2);
            }

            public int GetHashCode(DS.PropertyValue obj)
            {
                return obj.GetHashCode();
            }
        }

        /// <summary>
        /// Each Create builds a new PropertyValue and calls the one setter that fits the argument's
        /// static type, so the overload C# picks at compile time fixes the kind. Create(5) gives a
        /// 32-bit value, Create(5L) a 64-bit one and Create((short)5) a 16-bit one. A scaled
        /// currency long needs the separately named CreateCurrency, because a long argument
        /// otherwise selects the 64-bit overload.
        /// </summary>
        public static class PropertyValueBuilder
        {
            /// <summary>
            /// Create PropertyValue data contract of type float
            /// </summary>
            public static DS.PropertyValue Create(float value)
            {
                DS.PropertyValue val = new DS.PropertyValue();
                val.SetfVal(value);
                return val;
            }

            /// <summary>
            /// Create PropertyValue data contract of type double
            /// </summary>
            public static DS.PropertyValue Create(double value)
            {
                DS.PropertyValue val = new DS.PropertyValue();
                val.SetdblVal(value);
                return val;
            }

            /// <summary>
            /// Create PropertyValue data contract of type Int32
            /// </summary>
            public static DS.PropertyValue Create(Int32 value)
            {
                DS.PropertyValue val = new DS.PropertyValue();
                val.SetlVal(value);
                return val;
            }

            /// <summary>
            /// Create PropertyValue data contract of type Int32 array
            /// </summary>
            public static DS.PropertyValue Create(Int32[] value)
            {
                DS.PropertyValue val = new DS.PropertyValue();
                val.SetMVlVal(value);
                return val;
            }

            /// <summary>
            /// Create PropertyValue data contract of type Int16
            /// </summary>
            public static DS.PropertyValue Create(Int16 value)
            {
                DS.PropertyValue val = new DS.PropertyValue();
                val.SetiVal(value);
                return val;
            }

            /// <summary>
            /// Create PropertyValue data contract of type OID
            /// </summary>
            public static DS.PropertyValue Create(DS.OID value)
            {
                DS.PropertyValue val = new DS.PropertyValue();
                val.SetoidVal(value);
                return val;
            }

            /// <summary>
            /// Create PropertyValue data contract of type string
            /// </summary>
            public static DS.PropertyValue Create(string value, bool unicode)
            {
                DS.PropertyValue val = new DS.PropertyValue();
                // The unicode flag decides which discriminator the value carries. That in turn
                // decides which getter reads it back and which tag types the string overloads of
                // UserPropertyBuilder and ObjectPropertyBuilder pair it with.
                if (unicode)
                {
                    val.SetwstrVal(value);
                }
                else
                {
                    val.SetstrVal(value);
                }
                return val;
            }

            /// <summary>
            /// Create PropertyValue data contract MV-type string
            /// </summary>
            public static DS.PropertyValue Create(string[] value, bool unicode)
            {
                DS.PropertyValue val = new DS.PropertyValue();
                // The same choice for string arrays: true gives the multi-value Unicode kind,
                // false the multi-value 8-bit kind.
                if (unicode)
                {
                    val.SetMVwstrVal(value);
                }
                else
                {
                    val.SetMVstrVal(value);
                }
                return val;
            }

            /// <summary>
            /// Create PropertyValue data contract of type Int64
            /// </summary>
            public static DS.PropertyValue Create(Int64 value)
            {
                DS.PropertyValue val = new DS.PropertyValue();
                val.SetliVal(value);
                return val;
            }

            /// <summary>
            /// Create PropertyValue data contract of type currency
            /// </summary>
            public static DS.PropertyValue CreateCurrency(Int64 value)
            {
                DS.PropertyValue val = new DS.PropertyValue();
                // The long is stored as is in the currency member, so it must already be in scaled
                // currency form: 15000 here means 1.5. Create(decimal), by contrast, takes 1.5m
                // and scales it.
                val.SetcurVal(value);
                return val;
            }

            /// <summary>
            /// Create PropertyValue data contract of type bool
            /// </summary>
            public static DS.PropertyValue Create(bool value)
            {
                DS.PropertyValue val = new DS.PropertyValue();
                val.SetbVal(value);
                return val;
            }

            /// <summary>
            /// Create PropertyValue data contract of type byte[]
            /// </summary>
            public static DS.PropertyValue Create(byte[] value)
            {
                DS.PropertyValue val = new DS.PropertyValue();
                val.SetbinVal(value);
                return val;
            }

            /// <summary>
            /// Create PropertyValue data contract of type DS.PT_TIME
            /// </summary>
            public static DS.PropertyValue Create(DateTime value)
            {
                // Defaults utcTime to false, so the value goes through ToFileTime and an
                // unspecified-kind DateTime is read as local time.
                return Properties.PropertyValueBuilder.Create(value, false);
            }

            /// <summary>
            /// Create PropertyValue data contract of type DS.PT_TIME
            /// </summary>
            public static DS.PropertyValue Create(DateTime value, bool utcTime)
            {
                DS.PropertyValue val = new DS.PropertyValue();
                // The two conversions differ only for a DateTime of unspecified kind:
                // ToFileTimeUtc takes it as UTC, while ToFileTime takes it as local and converts
                // it. For an unspecified 12:00 on a server at UTC+2, utcTime true stores 12:00 UTC
                // and false stores 10:00 UTC. Local and Utc kinds give the same file time either
                // way.
                val.SettVal(utcTime ? value.ToFileTimeUtc() : value.ToFileTime());
                return val;
            }

            /// <summary>
            /// Create PropertyValue data contract of type DS.DS.PT_MV_OID
            /// </summary>
            public static DS.PropertyValue Create(DS.OID[] value)
            {
                DS.PropertyValue val = new DS.PropertyValue();
                val.SetMVoidVal(value);
                return val;
            }

            /// <summary>
            /// Create PropertyValue data contract of type DS.DS.PT_DECIMAL
            /// </summary>
            public static DS.PropertyValue Create(decimal value)
            {
                // Scales the decimal into currency form with decimal.ToOACurrency, so 1.5m is
                // stored as 15000. This overload and CreateCurrency both produce the currency
                // kind, one from an amount and one from an already scaled long.
                DS.PropertyValue val = new DS.PropertyValue();
                val.SetcurVal(decimal.ToOACurrency(value));
                return val;
            }
        }

        /// <summary>
        /// Pairs each value overload with a tag check before building a UserProperty. The
        /// two-argument overloads always validate as not multi-user and wrap the tag directly. The
        /// three-argument overloads treat any user OID other than UserPropertyTag.DefaultUserOID as
        /// multi-user and wrap the tag together with that OID in a UserPropertyTag.
        /// </summary>
        public static class UserPropertyBuilder
        {
            /// <summary>
            /// Checks that the type of <paramref name="tag"/> corresponds to <paramref name="type"/> and that its multi-user flag matches <paramref name="isMultiUser"/>
            /// </summary>
            /// <exception cref="ArgumentException">The tag does not correspond to the value type or user.</exception>
            public static void ValidateTagType(DS.TPropertyTag tag, short type, bool isMultiUser)
            {
                // The kind check runs first, on the tag type with its multi-user flag removed by
                // PropertyTag.TypeRemoveMUFlag. The two flag checks are reached only when the
                // kinds match, so a tag of the wrong kind always reports the type-mismatch
                // message, whatever its flag.
                if (PropertyTag.TypeRemoveMUFlag(tag.Type) != type)
                {
                    throw new ArgumentException(Resource.TagTypeNotCorrespondToValueType);
                }
                else if (PropertyTag.IsMUFlagSet(tag.Type) && !isMultiUser)
                {
                    throw new ArgumentException(Resource.UserNotDefineButTypeIsUsers);
                }
                else if (!PropertyTag.IsMUFlagSet(tag.Type) & isMultiUser)
                {
                    throw new ArgumentException(Resource.UserDefineButTypeIsNotUsers);
                }
            }

            /// <summary>
            /// Create UserProperty with <paramref name="tag"/> and <paramref name="value"/>
            /// <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyTag.Tag"/> 
            /// <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserProperty.Value"/>
            /// </summary>
            public static UserProperty Create(DS.OID[] value, DS.TPropertyTag tag)
            {
                // Validation runs before any value is built, so a mismatching tag throws
                // ArgumentException and no PropertyValue or UserProperty is created.
                ValidateTagType(tag, (short)TPropertyValueType.PROP_TYPE_MV_OID, false);
                return new UserProperty(Properties.PropertyValueBuilder.Create(value), tag);
            }
            /// <summary>
            /// Create UserProperty with <paramref name="tag"/> and <paramref name="value"/>
            /// <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyTag.Tag"/> <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserProperty.Value"/> <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyTag.UserOID"/>
            /// </summary>
            public static UserProperty Create(DS.OID[] value, DS.TPropertyTag tag, DS.OID userOID)
            {
                // Passing UserPropertyTag.DefaultUserOID counts as no user. The tag must then lack
                // the multi-user flag, even though that OID is still stored in the resulting
                // UserPropertyTag.
                ValidateTagType(tag, (short)TPropertyValueType.PROP_TYPE_MV_OID, !OID.Equals(userOID, UserPropertyTag.DefaultUserOID));
                return new UserProperty(Properties.PropertyValueBuilder.Create(value), new UserPropertyTag(tag, userOID));
            }
            /// <summary>
            /// Create UserProperty with <paramref name="tag"/> and <paramref name="value"/>
            /// <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyTag.Tag"/> 
            /// <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserProperty.Value"/>
            /// </summary>
            public static UserProperty Create(byte[] value, DS.TPropertyTag tag)
            {
                ValidateTagType(tag, (short)TPropertyValueType.PROP_TYPE_BINARY, false);
                return new UserProperty(Properties.PropertyValueBuilder.Create(value), tag);
            }
            /// <summary>
            /// Create UserProperty with <paramref name="tag"/> and <paramref name="value"/>
            /// <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyTag.Tag"/> <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserProperty.Value"/> <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyTag.UserOID"/>
            /// </summary>
            public static UserProperty Create(byte[] value, DS.TPropertyTag tag, DS.OID userOID)
            {
                ValidateTagType(tag, (short)TPropertyValueType.PROP_TYPE_BINARY, !OID.Equals(userOID, UserPropertyTag.DefaultUserOID));
                return new UserProperty(Properties.PropertyValueBuilder.Create(value), new UserPropertyTag(tag, userOID));
            }
            /// <summary>
            /// Create UserProperty with <paramref name="tag"/> and <paramref name="value"/>
            /// <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyTag.Tag"/> 
            /// <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserProperty.Value"/>
            /// </summary>
            public static UserProperty Create(bool value, DS.TPropertyTag tag)
            {
                ValidateTagType(tag, (short)TPropertyValueType.PROP_TYPE_BOOLEAN, false);
                return new UserProperty(Properties.PropertyValueBuilder.Create(value), tag);
            }
            /// <summary>
            /// Create UserProperty with <paramref name="tag"/> and <paramref name="value"/>
            /// <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyTag.Tag"/> <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserProperty.Value"/> <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyTag.UserOID"/>
            /// </summary>
            public static UserProperty Create(bool value, DS.TPropertyTag tag, DS.OID userOID)
            {
                ValidateTagType(tag, (short)TPropertyValueType.PROP_TYPE_BOOLEAN, !OID.Equals(userOID, UserPropertyTag.DefaultUserOID));
                return new UserProperty(Properties.PropertyValueBuilder.Create(value), new UserPropertyTag(tag, userOID));
            }
            /// <summary>
            /// Create UserProperty with <paramref name="tag"/> and <paramref name="value"/>
            /// <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyTag.Tag"/> 
            /// <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserProperty.Value"/>
            /// </summary>
            public static UserProperty Create(string value, DS.TPropertyTag tag)
            {
                // The string kind follows the tag. A tag whose type reduces to Unicode under
                // PropertyTag.TypeRemoveFlags gets a wide string value. Every other tag is
                // validated against the 8-bit string kind, so a tag of an unrelated kind throws
                // the type mismatch from ValidateTagType.
                bool isWstr = PropertyTag.TypeRemoveFlags(tag.Type) == (short)TPropertyValueType.PROP_TYPE_UNICODE;
                ValidateTagType(tag, isWstr ? (short)TPropertyValueType.PROP_TYPE_UNICODE : (short)TPropertyValueType.PROP_TYPE_STRING8, false);
                return new UserProperty(Properties.PropertyValueBuilder.Create(value, isWstr), tag);
            }
            /// <summary>
            /// Create UserProperty with <paramref name="tag"/> and <paramref name="value"/>
            /// <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyTag.Tag"/> <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserProperty.Value"/> <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyTag.UserOID"/>
            /// </summary>
            public static UserProperty Create(string value, DS.TPropertyTag tag, DS.OID userOID)
            {
                bool isWstr = PropertyTag.TypeRemoveFlags(tag.Type) == (short)TPropertyValueType.PROP_TYPE_UNICODE;
                // Makes the same wide-or-8-bit choice as the two-argument overload. The user OID
                // then decides whether the tag must carry the multi-user flag.
                ValidateTagType(tag, isWstr ? (short)TPropertyValueType.PROP_TYPE_UNICODE : (short)TPropertyValueType.PROP_TYPE_STRING8, !OID.Equals(userOID, UserPropertyTag.DefaultUserOID));
                return new UserProperty(Properties.PropertyValueBuilder.Create(value, isWstr), new UserPropertyTag(tag, userOID));
            }

            /// <summary>
            /// Create UserProperty with <paramref name="tag"/> and <paramref name="value"/>
            /// <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyTag.Tag"/> 
            /// <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserProperty.Value"/>
            /// </summary>
            public static UserProperty Create(string[] value, DS.TPropertyTag tag)
            {
                // For arrays, the tag's reduced type is still compared with the single-valued
                // Unicode kind, while validation expects the multi-value kinds. The resulting flag
                // is passed to PropertyValueBuilder.Create(string[], bool), so the value's kind
                // matches the one that was validated.
                bool isWstr = PropertyTag.TypeRemoveFlags(tag.Type) == (short)TPropertyValueType.PROP_TYPE_UNICODE;
                ValidateTagType(tag, isWstr ? (short)TPropertyValueType.PROP_TYPE_MV_UNICODE : (short)TPropertyValueType.PROP_TYPE_MV_STRING8, false);
                return new UserProperty(Properties.PropertyValueBuilder.Create(value, isWstr), tag);
            }
            /// <summary>
            /// Create UserProperty with <paramref name="tag"/> and <paramref name="value"/>
            /// <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyTag.Tag"/> <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserProperty.Value"/> <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyTag.UserOID"/>
            /// </summary>
            public static UserProperty Create(string[] value, DS.TPropertyTag tag, DS.OID userOID)
            {
                bool isWstr = PropertyTag.TypeRemoveFlags(tag.Type) == (short)TPropertyValueType.PROP_TYPE_UNICODE;
                ValidateTagType(tag, isWstr ? (short)TPropertyValueType.PROP_TYPE_MV_UNICODE : (short)TPropertyValueType.PROP_TYPE_MV_STRING8, !OID.Equals(userOID, UserPropertyTag.DefaultUserOID));
                return new UserProperty(Properties.PropertyValueBuilder.Create(value, isWstr), new UserPropertyTag(tag, userOID));
            }

            /// <summary>
            /// Create UserProperty with <paramref name="tag"/> and <paramref name="value"/>
            /// <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyTag.Tag"/> 
            /// <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserProperty.Value"/>
            /// </summary>
            public static UserProperty Create(DS.OID value, DS.TPropertyTag tag)
            {
                // OID values need no conversion, but the tag must be of the single OID kind. An
                // OID array uses the separate overload, which validates against the multi-value
                // OID kind.
                ValidateTagType(tag, (short)TPropertyValueType.PROP_TYPE_OID, false);
                return new UserProperty(Properties.PropertyValueBuilder.Create(value), tag);
            }
            /// <summary>
            /// Create UserProperty with <paramref name="tag"/> and <paramref name="value"/>
            /// <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyTag.Tag"/> <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserProperty.Value"/> <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyTag.UserOID"/>
            /// </summary>
            public static UserProperty Create(DS.OID value, DS.TPropertyTag tag, DS.OID userOID)
            {
                ValidateTagType(tag, (short)TPropertyValueType.PROP_TYPE_OID, !OID.Equals(userOID, UserPropertyTag.DefaultUserOID));
                return new UserProperty(Properties.PropertyValueBuilder.Create(value), new UserPropertyTag(tag, userOID));
            }

            /// <summary>
            /// Create UserProperty with <paramref name="tag"/> and <paramref name="value"/>
            /// <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyTag.Tag"/> 
            /// <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserProperty.Value"/>
            /// </summary>
            public static UserProperty Create(double value, DS.TPropertyTag tag)
            {
                ValidateTagType(tag, (short)TPropertyValueType.PROP_TYPE_DOUBLE, false);
                return new UserProperty(Properties.PropertyValueBuilder.Create(value), tag);
            }
            /// <summary>
            /// Create UserProperty with <paramref name="tag"/> and <paramref name="value"/>
            /// <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyTag.Tag"/> <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserProperty.Value"/> <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyTag.UserOID"/>
            /// </summary>
            public static UserProperty Create(double value, DS.TPropertyTag tag, DS.OID userOID)
            {
                ValidateTagType(tag, (short)TPropertyValueType.PROP_TYPE_DOUBLE, !OID.Equals(userOID, UserPropertyTag.DefaultUserOID));
                return new UserProperty(Properties.PropertyValueBuilder.Create(value), new UserPropertyTag(tag, userOID));
            }

            /// <summary>
            /// Create UserProperty with <paramref name="tag"/> and <paramref name="value"/>
            /// <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyTag.Tag"/> 
            /// <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserProperty.Value"/>
            /// </summary>
            public static UserProperty Create(Int64 value, DS.TPropertyTag tag)
            {
                // A long argument selects this 64-bit integer overload, so with a currency tag it
                // fails validation. Currency values from a long go through CreateCurrency instead.
                ValidateTagType(tag, (short)TPropertyValueType.PROP_TYPE_INT_64, false);
                return new UserProperty(Properties.PropertyValueBuilder.Create(value), tag);
            }
            /// <summary>
            /// Create UserProperty with <paramref name="tag"/> and <paramref name="value"/>
            /// <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyTag.Tag"/> <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserProperty.Value"/> <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyTag.UserOID"/>
            /// </summary>
            public static UserProperty Create(Int64 value, DS.TPropertyTag tag, DS.OID userOID)
            {
                ValidateTagType(tag, (short)TPropertyValueType.PROP_TYPE_INT_64, !OID.Equals(userOID, UserPropertyTag.DefaultUserOID));
                return new UserProperty(Properties.PropertyValueBuilder.Create(value), new UserPropertyTag(tag, userOID));
            }

            /// <summary>
            /// Create UserProperty with <paramref name="tag"/> and <paramref name="value"/>
            /// <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyTag.Tag"/> 
            /// <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserProperty.Value"/>
            /// </summary>
            public static UserProperty CreateCurrency(Int64 value, DS.TPropertyTag tag)
            {
                // The long must already be in scaled currency form, so 15000 stands for 1.5. The
                // tag must be of currency kind, since that is the kind validated here.
                ValidateTagType(tag, (short)TPropertyValueType.PROP_TYPE_CURRENCY, false);
                return new UserProperty(Properties.PropertyValueBuilder.CreateCurrency(value), tag);
            }
            /// <summary>
            /// Create UserProperty with <paramref name="tag"/> and <paramref name="value"/>
            /// <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyTag.Tag"/> <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserProperty.Value"/> <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyTag.UserOID"/>
            /// </summary>
            public static UserProperty CreateCurrency(Int64 value, DS.TPropertyTag tag, DS.OID userOID)
            {
                ValidateTagType(tag, (short)TPropertyValueType.PROP_TYPE_CURRENCY, !OID.Equals(userOID, UserPropertyTag.DefaultUserOID));
                return new UserProperty(Properties.PropertyValueBuilder.CreateCurrency(value), new UserPropertyTag(tag, userOID));
            }

            /// <summary>
            /// Create UserProperty with <paramref name="tag"/> and <paramref name="value"/>
            /// <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyTag.Tag"/> 
            /// <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserProperty.Value"/>
            /// </summary>
            public static UserProperty Create(DateTime value, DS.TPropertyTag tag)
            {
                ValidateTagType(tag, (short)TPropertyValueType.PROP_TYPE_TIME, false);
                // Goes through PropertyValueBuilder.Create(DateTime), which uses ToFileTime, so an
                // unspecified-kind DateTime is taken as local time. No overload in this builder
                // selects UTC handling.
                return new UserProperty(Properties.PropertyValueBuilder.Create(value), tag);
            }
            /// <summary>
            /// Create UserProperty with <paramref name="tag"/> and <paramref name="value"/>
            /// <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyTag.Tag"/> <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserProperty.Value"/> <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyTag.UserOID"/>
            /// </summary>
            public static UserProperty Create(DateTime value, DS.TPropertyTag tag, DS.OID userOID)
            {
                ValidateTagType(tag, (short)TPropertyValueType.PROP_TYPE_TIME, !OID.Equals(userOID, UserPropertyTag.DefaultUserOID));
                return new UserProperty(Properties.PropertyValueBuilder.Create(value), new UserPropertyTag(tag, userOID));
            }

            /// <summary>
            /// Create UserProperty with <paramref name="tag"/> and <paramref name="value"/>
            /// <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyTag.Tag"/> 
            /// <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserProperty.Value"/>
            /// </summary>
            public static UserProperty Create(Int16 value, DS.TPropertyTag tag)
            {
                ValidateTagType(tag, (short)TPropertyValueType.PROP_TYPE_INT_16, false);
                return new UserProperty(Properties.PropertyValueBuilder.Create(value), tag);
            }
            /// <summary>
            /// Create UserProperty with <paramref name="tag"/> and <paramref name="value"/>
            /// <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyTag.Tag"/> <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserProperty.Value"/> <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyTag.UserOID"/>
            /// </summary>
            public static UserProperty Create(Int16 value, DS.TPropertyTag tag, DS.OID userOID)
            {
                ValidateTagType(tag, (short)TPropertyValueType.PROP_TYPE_INT_16, !OID.Equals(userOID, UserPropertyTag.DefaultUserOID));
                return new UserProperty(Properties.PropertyValueBuilder.Create(value), new UserPropertyTag(tag, userOID));
            }

            /// <summary>
            /// Create UserProperty with <paramref name="tag"/> and <paramref name="value"/>
            /// <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyTag.Tag"/> 
            /// <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserProperty.Value"/>
            /// </summary>
            public static UserProperty Create(Int32 value, DS.TPropertyTag tag)
            {
                ValidateTagType(tag, (short)TPropertyValueType.PROP_TYPE_INT_32, false);
                return new UserProperty(Properties.PropertyValueBuilder.Create(value), tag);
            }
            /// <summary>
            /// Create UserProperty with <paramref name="tag"/> and <paramref name="value"/>
            /// <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyTag.Tag"/> <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserProperty.Value"/> <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyTag.UserOID"/>
            /// </summary>
            public static UserProperty Create(Int32 value, DS.TPropertyTag tag, DS.OID userOID)
            {
                ValidateTagType(tag, (short)TPropertyValueType.PROP_TYPE_INT_32, !OID.Equals(userOID, UserPropertyTag.DefaultUserOID));
                return new UserProperty(Properties.PropertyValueBuilder.Create(value), new UserPropertyTag(tag, userOID));
            }
        }

        /// <summary>
        /// Builds bare ObjectProperty values that carry no user OID. Every overload except the
        /// binary branch of the string overload calls UserPropertyBuilder.ValidateTagType with
        /// isMultiUser false, so a tag carrying the multi-user flag throws there. All members shown
        /// are static, and being abstract the class can't be instantiated directly.
        /// </summary>
        public abstract class ObjectPropertyBuilder
        {
            /// <summary>
            /// Create ObjectProperty with <paramref name="tag"/> and <paramref name="value"/>
            /// <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyTag.Tag"/> 
            /// <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserProperty.Value"/>
            /// </summary>
            public static DS.ObjectProperty Create(string value, DS.TPropertyTag tag)
            {

                // The binary test uses the tag type with all flags removed. A binary tag receives
                // the string as UTF-8 bytes and is not passed through ValidateTagType. Any other
                // tag is checked against the Unicode or 8-bit string kind and receives a string
                // value.
                short tagType = PropertyTag.TypeRemoveFlags(tag.Type);
                if(tagType == (short)TPropertyValueType.PROP_TYPE_BINARY)
                {
                    // The bytes are set on the Value of a freshly constructed ObjectProperty. This
                    // branch therefore depends on the ObjectProperty constructor providing a Value
                    // that SetbinVal can fill, whereas the string branch assigns a new
                    // PropertyValue.
                    DS.ObjectProperty val = new DS.ObjectProperty();
                    val.PropertyTag = tag;
                    // UTF8.GetBytes throws ArgumentNullException for a null string, so a null
                    // value paired with a binary tag fails here.
                    val.Value.SetbinVal(System.Text.Encoding.UTF8.GetBytes(value));
                    return val;
                }
                else
                {
                    bool isWstr = tagType == (short)TPropertyValueType.PROP_TYPE_UNICODE;
                    Properties.UserPropertyBuilder.ValidateTagType(tag, isWstr ? (short)TPropertyValueType.PROP_TYPE_UNICODE : (short)TPropertyValueType.PROP_TYPE_STRING8, false);
                    return new DS.ObjectProperty() { PropertyTag = tag, Value = Properties.PropertyValueBuilder.Create(value, isWstr) };
                }
            }

            /// <summary>
            /// Create ObjectProperty with <paramref name="tag"/> and <paramref name="value"/>
            /// <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyTag.Tag"/> 
            /// <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserProperty.Value"/>
            /// </summary>
            public static DS.ObjectProperty Create(string[] value, DS.TPropertyTag tag)
            {
                // Uses the same reduced-type test as the single string overload to choose between
                // the multi-value Unicode and 8-bit kinds. This overload has no binary branch, so
                // every tag goes through ValidateTagType.
                bool isWstr = PropertyTag.TypeRemoveFlags(tag.Type) == (short)TPropertyValueType.PROP_TYPE_UNICODE;
                Properties.UserPropertyBuilder.ValidateTagType(tag, isWstr ? (short)TPropertyValueType.PROP_TYPE_MV_UNICODE : (short)TPropertyValueType.PROP_TYPE_MV_STRING8, false);
                return new DS.ObjectProperty() { PropertyTag = tag, Value = Properties.PropertyValueBuilder.Create(value, isWstr) };
            }

            /// <summary>
            /// Create ObjectProperty with <paramref name="tag"/> and <paramref name="value"/>
            /// <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyTag.Tag"/> 
            /// <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserProperty.Value"/>
            /// </summary>
            public static DS.ObjectProperty Create(Int32 value, DS.TPropertyTag tag)
            {
                Properties.UserPropertyBuilder.ValidateTagType(tag, (short)TPropertyValueType.PROP_TYPE_INT_32, false);
                return new DS.ObjectProperty() { PropertyTag = tag, Value = Properties.PropertyValueBuilder.Create(value) };
            }

            /// <summary>
            /// Create ObjectProperty with <paramref name="tag"/> and <paramref name="value"/>
            /// <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyTag.Tag"/> 
            /// <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserProperty.Value"/>
            /// </summary>
            public static DS.ObjectProperty Create(Int64 value, DS.TPropertyTag tag)
            {
                Properties.UserPropertyBuilder.ValidateTagType(tag, (short)TPropertyValueType.PROP_TYPE_INT_64, false);
                return new DS.ObjectProperty() { PropertyTag = tag, Value = Properties.PropertyValueBuilder.Create(value) };
            }

            /// <summary>
            /// Create ObjectProperty with <paramref name="tag"/> and <paramref name="value"/>
            /// <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyTag.Tag"/> 
            /// <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserProperty.Value"/>
            /// </summary>
            public static DS.ObjectProperty Create(decimal value, DS.TPropertyTag tag)
            {
                // The decimal is scaled into currency form by
                // PropertyValueBuilder.Create(decimal), so 2.25m is stored as 22500 and the tag
                // must be of currency kind.
                Properties.UserPropertyBuilder.ValidateTagType(tag, (short)TPropertyValueType.PROP_TYPE_CURRENCY, false);
                return new DS.ObjectProperty() { PropertyTag = tag, Value = Properties.PropertyValueBuilder.Create(value) };
            }

            /// <summary>
            /// Create ObjectProperty with <paramref name="tag"/> and <paramref name="value"/>
            /// <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyTag.Tag"/> 
            /// <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserProperty.Value"/>
            /// </summary>
            public static DS.ObjectProperty Create(double value, DS.TPropertyTag tag)
            {
                Properties.UserPropertyBuilder.ValidateTagType(tag, (short)TPropertyValueType.PROP_TYPE_DOUBLE, false);
                return new DS.ObjectProperty() { PropertyTag = tag, Value = Properties.PropertyValueBuilder.Create(value) };
            }

            /// <summary>
            /// Create ObjectProperty with <paramref name="tag"/> and <paramref name="value"/>
            /// <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyTag.Tag"/> 
            /// <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserProperty.Value"/>
            /// </summary>
            public static DS.ObjectProperty Create(float value, DS.TPropertyTag tag)
            {
                Properties.UserPropertyBuilder.ValidateTagType(tag, (short)TPropertyValueType.PROP_TYPE_FLOAT, false);
                return new DS.ObjectProperty() { PropertyTag = tag, Value = Properties.PropertyValueBuilder.Create(value) };
            }

            /// <summary>
            /// Create ObjectProperty with <paramref name="tag"/> and <paramref name="value"/>
            /// <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyTag.Tag"/> 
            /// <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserProperty.Value"/>
            /// </summary>
            public static DS.ObjectProperty Create(Int32[] value, DS.TPropertyTag tag)
            {
                // Int32 arrays are the only numeric arrays this builder takes directly. Other
                // numeric arrays can be built through PropertyValueHelper.FromObject.
                Properties.UserPropertyBuilder.ValidateTagType(tag, (short)TPropertyValueType.PROP_TYPE_MV_INT_32, false);
                return new DS.ObjectProperty() { PropertyTag = tag, Value = Properties.PropertyValueBuilder.Create(value) };
            }

            /// <summary>
            /// Create ObjectProperty with <paramref name="tag"/> and <paramref name="value"/>
            /// <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyTag.Tag"/> 
            /// <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserProperty.Value"/>
            /// </summary>
            public static DS.ObjectProperty Create(Int16 value, DS.TPropertyTag tag)
            {
                Properties.UserPropertyBuilder.ValidateTagType(tag, (short)TPropertyValueType.PROP_TYPE_INT_16, false);
                return new DS.ObjectProperty() { PropertyTag = tag, Value = Properties.PropertyValueBuilder.Create(value) };
            }

            /// <summary>
            /// Create ObjectProperty with <paramref name="tag"/> and <paramref name="value"/>
            /// <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyTag.Tag"/> 
            /// <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserProperty.Value"/>
            /// </summary>
            public static DS.ObjectProperty Create(bool value, DS.TPropertyTag tag)
            {
                Properties.UserPropertyBuilder.ValidateTagType(tag, (short)TPropertyValueType.PROP_TYPE_BOOLEAN, false);
                return new DS.ObjectProperty() { PropertyTag = tag, Value = Properties.PropertyValueBuilder.Create(value) };
            }

            /// <summary>
            /// Create ObjectProperty with <paramref name="tag"/> and <paramref name="value"/>
            /// <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyTag.Tag"/> 
            /// <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserProperty.Value"/>
            /// </summary>
            public static DS.ObjectProperty Create(DS.OID[] value, DS.TPropertyTag tag)
            {
                Properties.UserPropertyBuilder.ValidateTagType(tag, (short)TPropertyValueType.PROP_TYPE_MV_OID, false);
                return new DS.ObjectProperty() { PropertyTag = tag, Value = Properties.PropertyValueBuilder.Create(value) };
            }

            /// <summary>
            /// Create ObjectProperty with <paramref name="tag"/> and <paramref name="value"/>
            /// <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserPropertyTag.Tag"/> 
            /// <seealso cref="Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.UserProperty.Value"/>
            /// </summary>
            public static DS.ObjectProperty Create(DS.OID value, DS.TPropertyTag tag)
            {
                Properties.UserPropertyBuilder.ValidateTagType(tag, (short)TPropertyValueType.PROP_TYPE_OID, false);
                return new DS.ObjectProperty() { PropertyTag = tag, Value = Properties.PropertyValueBuilder.Create(value) };
            }

            /// <summary>
            /// Validates the tag as binary, then sets the bytes on the Value of a new
            /// ObjectProperty in the same way as the binary branch of the string overload, without
            /// any text encoding.
            /// </summary>
            public static DS.ObjectProperty Create(byte[] value, DS.TPropertyTag tag)
            {
                Properties.UserPropertyBuilder.ValidateTagType(tag, (short)TPropertyValueType.PROP_TYPE_BINARY, false);
                DS.ObjectProperty val = new DS.ObjectProperty();
                val.PropertyTag = tag;
                val.Value.SetbinVal(value);
                return val;
            }
            /// <summary>
            /// The byte arrays are set exactly as given. A single array is not wrapped into a
            /// one-element array the way FromObject does for multi-value binary.
            /// </summary>
            public static DS.ObjectProperty Create(byte[][] value, DS.TPropertyTag tag)
            {
                Properties.UserPropertyBuilder.ValidateTagType(tag, (short)TPropertyValueType.PROP_TYPE_MV_BINARY, false);
                DS.ObjectProperty val = new DS.ObjectProperty();
                val.PropertyTag = tag;
                val.Value.SetMVbinVal(value);
                return val;
            }

            /// <summary>
            /// Defaults convertToLocalTime to true, which selects ToFileTime. That is the same
            /// conversion PropertyValueBuilder.Create(DateTime) uses by default, even though its
            /// flag is named the other way round, as utcTime.
            /// </summary>
            public static DS.ObjectProperty Create(DateTime value, DS.TPropertyTag tag)
            {
                return Create(value, tag, true);
            }
            public static DS.ObjectProperty Create(DateTime value, DS.TPropertyTag tag, bool convertToLocalTime)
            {
                Properties.UserPropertyBuilder.ValidateTagType(tag, (short)TPropertyValueType.PROP_TYPE_TIME, false);
                DS.ObjectProperty val = new DS.ObjectProperty();
                val.PropertyTag = tag;
                // With true, ToFileTime treats an unspecified-kind value as local and converts it
                // to UTC. With false, ToFileTimeUtc treats it as already UTC. At UTC+2 an
                // unspecified 12:00 is therefore stored as 10:00 UTC with true and as 12:00 UTC
                // with false. Values of Local or Utc kind store the same file time either way.
                val.Value.SettVal(convertToLocalTime ? value.ToFileTime() : value.ToFileTimeUtc());
                return val;
            }

            /// <summary>
            /// A TimeSpan is stored under a 64-bit integer tag as its tick count in 100-nanosecond
            /// units, so one second becomes 10,000,000 and a negative span gives a negative count.
            /// Reading it back yields a plain long, which has to be turned into a TimeSpan from its
            /// ticks.
            /// </summary>
            public static DS.ObjectProperty Create(TimeSpan value, DS.TPropertyTag tag)
            {
                Properties.UserPropertyBuilder.ValidateTagType(tag, (short)TPropertyValueType.PROP_TYPE_INT_64, false);
                DS.ObjectProperty val = new DS.ObjectProperty();
                val.PropertyTag = tag;
                val.Value.SetliVal(value.Ticks);
                return val;
            }
        }
    }
}
