/*
 * Typed accessors over two property stores of a PartialFormModel: the flat Properties dictionary,
 * and PartialProperties, which holds one string-keyed dictionary per partial unique name. Each
 * getter picks the right dictionary and passes it, with the value name, to StringDictionaryHelper
 * for the type conversion, while setters store raw objects. Partial reads call
 * _GetPartialPoperties without creating anything, so for a partial that was never written the
 * helper receives a null dictionary. Partial writes create the dictionary on first use.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ObjectModel.Data;
using JalmeZo.Web.Helpers;
using JalmeZo.Web.Models;
using System;
using System.Collections.Generic;
using DS;

namespace JalmeZo.Web.Extenders
{
    /// <summary>
    /// Colletion of probably useful methods for JalmeZoData
    /// </summary>
    public static class PartialFormModelExtender
    {
        /// <summary>
        /// Reads have no side effects: asking for an unknown partial adds nothing to
        /// PartialProperties.
        /// </summary>
        public static string GetPartialPropertyStringValue(this PartialFormModel partialFormModel, string partialUniqueName, string valueName)
        {
            var properties = _GetPartialPoperties(partialFormModel, partialUniqueName, false);
            return StringDictionaryHelper.GetPropertyStringValue(properties, valueName);
        }
        public static void SetPartialPropertyValue(this PartialFormModel partialFormModel, string partialUniqueName, string valueName, object value)
        {
            var properties = _GetPartialPoperties(partialFormModel, partialUniqueName, true);
            // With createIfNotExist true, a null here can only come from a partial key already
            // mapped to null; the value is then not stored. Otherwise the indexer below adds the
            // name, or overwrites a value already stored under it.
            if (properties == null)
                return;
            properties[valueName] = value;
        }
        /// <summary>
        /// Copies one tag's value from the model's ObjectHolder into the partial's dictionary,
        /// keyed by the tag's string representation, so a getter called with that same string reads
        /// it back. When the holder reports the tag as not existing, nothing is written and any
        /// earlier value stays.
        /// </summary>
        public static void SetPartialPropertyValueByTag(this PartialFormModel partialFormModel, string partialUniqueName, DS.TPropertyTag tag)
        {
            if (partialFormModel.ObjectHolder[tag].Exists)
                partialFormModel.SetPartialPropertyValue(partialUniqueName, tag.ToStringRepresentation(), partialFormModel.ObjectHolder[tag].Value);
        }
        /// <summary>
        /// Writes into the flat Properties dictionary, adding or replacing the entry. Unlike the
        /// partial setters, nothing is created here, so Properties must already be non-null.
        /// </summary>
        public static void SetPropertyValue(this PartialFormModel partialFormModel, string valueName, object value)
        {
            partialFormModel.Properties[valueName] = value;
        }

        public static int? GetPartialPropertyIntValue(this PartialFormModel partialFormModel, string partialUniqueName, string valueName)
        {
            var properties = _GetPartialPoperties(partialFormModel, partialUniqueName, false);
            return StringDictionaryHelper.GetPropertyIntValue(properties, valueName);
        }
        public static bool? GetPartialPropertyBoolValue(this PartialFormModel partialFormModel, string partialUniqueName, string valueName)
        {
            var properties = _GetPartialPoperties(partialFormModel, partialUniqueName, false);
            return StringDictionaryHelper.GetPropertyBoolValue(properties, valueName);
        }
        public static short? GetPartialPropertyShortValue(this PartialFormModel partialFormModel, string partialUniqueName, string valueName)
        {
            var properties = _GetPartialPoperties(partialFormModel, partialUniqueName, false);
            return StringDictionaryHelper.GetPropertyShortValue(properties, valueName);
        }
        public static long? GetPartialPropertyLongValue(this PartialFormModel partialFormModel, string partialUniqueName, string valueName)
        {
            var properties = _GetPartialPoperties(partialFormModel, partialUniqueName, false);
            return StringDictionaryHelper.GetPropertyLongValue(properties, valueName);
        }
        /// <summary>
        /// The name says Double, but the helper called is GetPropertyDecimalValue, so callers
        /// receive a nullable decimal.
        /// </summary>
        public static decimal? GetPartialPropertyDoubleValue(this PartialFormModel partialFormModel, string partialUniqueName, string valueName)
        {
            var properties = _GetPartialPoperties(partialFormModel, partialUniqueName, false);
            return StringDictionaryHelper.GetPropertyDecimalValue(properties, valueName);
        }
        public static DateTime? GetPartialPropertyDateTimeValue(this PartialFormModel partialFormModel, string partialUniqueName, string valueName)
        {
            var properties = _GetPartialPoperties(partialFormModel, partialUniqueName, false);
            return StringDictionaryHelper.GetPropertyDateTimeValue(properties, valueName);
        }
        public static DS.OID? GetPartialPropertyOIDValue(this PartialFormModel partialFormModel, string partialUniqueName, string valueName)
        {
            var properties = _GetPartialPoperties(partialFormModel, partialUniqueName, false);
            return StringDictionaryHelper.GetPropertyOIDValue(properties, valueName);
        }
        public static DS.OID[] GetPartialPropertyOIDsValue(this PartialFormModel partialFormModel, string partialUniqueName, string valueName)
        {
            var properties = _GetPartialPoperties(partialFormModel, partialUniqueName, false);
            return StringDictionaryHelper.GetPropertyOIDsValue(properties, valueName);
        }
        public static object GetPartialPropertyValue(this PartialFormModel partialFormModel, string partialUniqueName, string valueName)
        {
            var properties = _GetPartialPoperties(partialFormModel, partialUniqueName, false);
            return StringDictionaryHelper.GetPropertyValue(properties, valueName);
        }

        /// <summary>
        /// The flat-store getters pass Properties straight to the helper with no partial lookup.
        /// Each one mirrors a partial getter above and uses the same conversion.
        /// </summary>
        public static int? GetPropertyIntValue(this PartialFormModel partialFormModel, string valueName)
        {
            return StringDictionaryHelper.GetPropertyIntValue(partialFormModel.Properties, valueName);
        }
        public static bool? GetPropertyBoolValue(this PartialFormModel partialFormModel, string valueName)
        {
            return StringDictionaryHelper.GetPropertyBoolValue(partialFormModel.Properties, valueName);
        }
        public static short? GetPropertyShortValue(this PartialFormModel partialFormModel, string valueName)
        {
            return StringDictionaryHelper.GetPropertyShortValue(partialFormModel.Properties, valueName);
        }
        public static long? GetPropertyLongValue(this PartialFormModel partialFormModel, string valueName)
        {
            return StringDictionaryHelper.GetPropertyLongValue(partialFormModel.Properties, valueName);
        }
        public static decimal? GetPropertyDoubleValue(this PartialFormModel partialFormModel, string valueName)
        {
            return StringDictionaryHelper.GetPropertyDecimalValue(partialFormModel.Properties, valueName);
        }
        public static DateTime? GetPropertyDateTimeValue(this PartialFormModel partialFormModel, string valueName)
        {
            return StringDictionaryHelper.GetPropertyDateTimeValue(partialFormModel.Properties, valueName);
        }
        public static DS.OID? GetPropertyOIDValue(this PartialFormModel partialFormModel, string valueName)
        {
            return StringDictionaryHelper.GetPropertyOIDValue(partialFormModel.Properties, valueName);
        }
        public static DS.OID[] GetPropertyOIDsValue(this PartialFormModel partialFormModel, string valueName)
        {
            return StringDictionaryHelper.GetPropertyOIDsValue(partialFormModel.Properties, valueName);
        }
        public static string GetPropertyStringValue(this PartialFormModel partialFormModel, string valueName)
        {
            return StringDictionaryHelper.GetPropertyStringValue(partialFormModel.Properties, valueName);
        }
        public static object GetPropertyValue(this PartialFormModel partialFormModel, string valueName)
        {
            return StringDictionaryHelper.GetPropertyValue(partialFormModel.Properties, valueName);
        }


        /// <summary>
        /// Looks up a partial's dictionary by its unique name. When the key is absent and
        /// createIfNotExist is true, a new empty dictionary is stored under the name and returned,
        /// so later calls see the same instance. When the key is absent and createIfNotExist is
        /// false, TryGetValue leaves properties null and null is returned. Example: reading "p1"
        /// before any write gives null; SetPartialPropertyValue(model, "p1", "x", 5) then creates
        /// {"x": 5}, and a later read finds it.
        /// </summary>
        private static Dictionary<string, object> _GetPartialPoperties(PartialFormModel partialFormModel, string partialUniqueName, bool createIfNotExist)
        {
            Dictionary<string, object> properties;
            // The && short-circuits, so creation runs only when the lookup failed and an existing
            // dictionary is never replaced.
            if (!partialFormModel.PartialProperties.TryGetValue(partialUniqueName, out properties)
                && createIfNotExist)
            {
                properties = new Dictionary<string, object>();
                partialFormModel.PartialProperties[partialUniqueName] = properties;
            }
            return properties;
        }
    }
}
