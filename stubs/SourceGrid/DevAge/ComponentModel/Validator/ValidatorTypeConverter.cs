// Stand-in for DevAge.ComponentModel.Validator.ValidatorTypeConverter of the DevAge library, written from its
// callers (part 037): turns text into a value of one type and back, in its culture, and checks the value against a
// minimum and a maximum. A TypeConverter given to it does the conversion (CurrencyTypeConverter); otherwise numbers
// are written with the culture's NumberDecimalDigits ("F" format; integers without decimals).
using System;
using System.ComponentModel;
using System.Globalization;

namespace DevAge.ComponentModel.Validator
{
    public class ValidatorTypeConverter
    {
        private readonly Type _ValueType;
        private readonly TypeConverter _TypeConverter;

        public ValidatorTypeConverter(Type valueType) : this(valueType, null)
        {
        }

        public ValidatorTypeConverter(Type valueType, TypeConverter typeConverter)
        {
            _ValueType = valueType;
            _TypeConverter = typeConverter;
            CultureInfo = CultureInfo.CurrentCulture;
            NullString = string.Empty;
        }

        public object MaximumValue { get; set; }

        public object MinimumValue { get; set; }

        public CultureInfo CultureInfo { get; set; }

        /// <summary>Whether NullString (and only it) stands for no value.</summary>
        public bool AllowNull { get; set; }

        public string NullString { get; set; }

        internal string ValueToString(object value)
        {
            if (value == null)
                return NullString;
            if (_TypeConverter != null)
                return _TypeConverter.ConvertToString(null, CultureInfo, value);
            if (_IsIntegral(_ValueType))
                return Convert.ToInt64(value).ToString(CultureInfo);
            return Convert.ToDecimal(value).ToString("F", CultureInfo);
        }

        /// <summary>
        /// The value the text stands for. Text that is no value of the type, or a value outside the minimum and
        /// maximum, throws ArgumentOutOfRangeException.
        /// </summary>
        internal object StringToValue(string text)
        {
            if (AllowNull && text == NullString)
                return null;
            object value;
            try
            {
                if (_TypeConverter != null)
                {
                    value = _TypeConverter.ConvertFromString(null, CultureInfo, text);
                }
                else
                {
                    decimal number = decimal.Parse(text, NumberStyles.Number, CultureInfo);
                    if (_IsIntegral(_ValueType) && number != decimal.Truncate(number))
                        throw new FormatException();
                    value = Convert.ChangeType(number, _ValueType, CultureInfo);
                }
            }
            catch (Exception ex) when (ex is FormatException || ex is OverflowException || ex is ArgumentException
                || ex.InnerException is FormatException)
            {
                throw new ArgumentOutOfRangeException("text", text, "The text is not a valid " + _ValueType.Name + " value.");
            }
            if ((MinimumValue != null && Convert.ToDouble(value) < Convert.ToDouble(MinimumValue))
                || (MaximumValue != null && Convert.ToDouble(value) > Convert.ToDouble(MaximumValue)))
                throw new ArgumentOutOfRangeException("text", text, "The value is outside the allowed range.");
            return value;
        }

        private static bool _IsIntegral(Type type)
        {
            return type == typeof(short) || type == typeof(int) || type == typeof(long) || type == typeof(byte);
        }
    }
}
