// Stand-in for DevAge.ComponentModel.Converter.CurrencyTypeConverter of the DevAge library, written from its callers
// (part 037): converts amounts to and from currency text ("C" format and currency parsing of the given culture).
using System;
using System.ComponentModel;
using System.Globalization;

namespace DevAge.ComponentModel.Converter
{
    public class CurrencyTypeConverter : TypeConverter
    {
        private readonly Type _ValueType;

        public CurrencyTypeConverter(Type valueType)
        {
            _ValueType = valueType;
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string text = value as string;
            if (text == null)
                return base.ConvertFrom(context, culture, value);
            decimal amount = decimal.Parse(text, NumberStyles.Currency, culture ?? CultureInfo.CurrentCulture);
            return Convert.ChangeType(amount, _ValueType, culture);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType != typeof(string) || value == null)
                return base.ConvertTo(context, culture, value, destinationType);
            return Convert.ToDecimal(value).ToString("C", culture ?? CultureInfo.CurrentCulture);
        }
    }
}
