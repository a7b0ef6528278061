/*
 * Typed read access and raw write access to a SettingsFormModel's Properties dictionary.
 * SetPropertyValue stores any object under a name. Every getter passes that same dictionary and
 * name to StringDictionaryHelper, which converts the stored value to the requested type. The
 * accessors match the flat-store ones for partial form models, so settings values are read with
 * the same conversions.
 */
using JalmeZo.Web.Helpers;
using JalmeZo.Web.Models;
using DS;

namespace JalmeZo.Web.Extenders
{
    /// <summary>
    /// Colletion of probably useful methods for settings
    /// </summary>
    public static class SettingsFormModelExtender
    {
        /// <summary>
        /// Properties must be non-null. The indexer adds the key when it is missing and overwrites
        /// it when present, so setting the same name twice keeps only the second value.
        /// </summary>
        public static void SetPropertyValue(this SettingsFormModel settingsFormModel, string valueName, object value)
        {
            settingsFormModel.Properties[valueName] = value;
        }

        public static string GetPropertyStringValue(this SettingsFormModel settingsFormModel, string valueName)
        {
            return StringDictionaryHelper.GetPropertyStringValue(settingsFormModel.Properties, valueName);
        }
        /// <summary>
        /// The helper is static and takes the dictionary explicitly, so these wrappers add only the
        /// model's Properties as the first argument.
        /// </summary>
        public static int? GetPropertyIntValue(this SettingsFormModel settingsFormModel, string valueName)
        {
            return StringDictionaryHelper.GetPropertyIntValue(settingsFormModel.Properties, valueName);
        }
        public static bool? GetPropertyBoolValue(this SettingsFormModel settingsFormModel, string valueName)
        {
            return StringDictionaryHelper.GetPropertyBoolValue(settingsFormModel.Properties, valueName);
        }
        public static short? GetPropertyShortValue(this SettingsFormModel settingsFormModel, string valueName)
        {
            return StringDictionaryHelper.GetPropertyShortValue(settingsFormModel.Properties, valueName);
        }
        public static long? GetPropertyLongValue(this SettingsFormModel settingsFormModel, string valueName)
        {
            return StringDictionaryHelper.GetPropertyLongValue(settingsFormModel.Properties, valueName);
        }
        /// <summary>
        /// Named for double but backed by GetPropertyDecimalValue, so the result is a nullable
        /// decimal.
        /// </summary>
        public static decimal? GetPropertyDoubleValue(this SettingsFormModel settingsFormModel, string valueName)
        {
            return StringDictionaryHelper.GetPropertyDecimalValue(settingsFormModel.Properties, valueName);
        }
        public static System.DateTime? GetPropertyDateTimeValue(this SettingsFormModel settingsFormModel, string valueName)
        {
            return StringDictionaryHelper.GetPropertyDateTimeValue(settingsFormModel.Properties, valueName);
        }
        public static DS.OID? GetPropertyOIDValue(this SettingsFormModel settingsFormModel, string valueName)
        {
            return StringDictionaryHelper.GetPropertyOIDValue(settingsFormModel.Properties, valueName);
        }
        public static DS.OID[] GetPropertyOIDsValue(this SettingsFormModel settingsFormModel, string valueName)
        {
            return StringDictionaryHelper.GetPropertyOIDsValue(settingsFormModel.Properties, valueName);
        }
        public static object GetPropertyValue(this SettingsFormModel settingsFormModel, string valueName)
        {
            return StringDictionaryHelper.GetPropertyValue(settingsFormModel.Properties, valueName);
        }
    }
}
