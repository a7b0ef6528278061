/*
 * Class-level validation attribute that compares two named properties of the validated object with
 * Object.Equals and reports an error naming both when they differ.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Globalization;

namespace JalmeZo.Web.Extenders
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class PropertiesMustMatchAttribute : ValidationAttribute
    {
        private const string _defaultErrorMessage = "'{0}' and '{1}' do not match.";

        /// <summary>
        /// Each instance gets its own TypeId object, so several of these attributes on one class,
        /// as AllowMultiple permits, are not collapsed into one.
        /// </summary>
        private readonly object _typeId = new object();

        public PropertiesMustMatchAttribute(string originalProperty, string confirmProperty)
            : base(_defaultErrorMessage)
        {
            OriginalProperty = originalProperty;
            ConfirmProperty = confirmProperty;
        }

        public string ConfirmProperty
        {
            get;
            private set;
        }

        public string OriginalProperty
        {
            get;
            private set;
        }

        public override object TypeId
        {
            get
            {
                return _typeId;
            }
        }

        /// <summary>
        /// The name argument is ignored, and the message names both properties instead, e.g.
        /// "'Password' and 'ConfirmPassword' do not match." with the default text.
        /// </summary>
        public override string FormatErrorMessage(string name)
        {
            return String.Format(CultureInfo.CurrentUICulture, ErrorMessageString, OriginalProperty, ConfirmProperty);
        }

        public override bool IsValid(object value)
        {
            var properties = TypeDescriptor.GetProperties(value);
            // Find matches names ignoring case. An unknown name returns null, and the GetValue
            // call on it then throws.
            var originalValue = properties.Find(OriginalProperty, true).GetValue(value);
            var confirmValue = properties.Find(ConfirmProperty, true).GetValue(value);
            return Object.Equals(originalValue, confirmValue);
        }
    }
}
