/*
 * Conversions between strings and the OID, property tag and table restriction types. Lists are
 * joined and split on ';' or a given separator, and arrays are rendered as JavaScript array
 * literals. A TableRestriction travels as Base64 text: ToJSString wraps it in a RestrictionContent
 * and binary-serializes it, and ToRestriction reverses that. Both use the per-thread
 * BinaryFormatter, whose RestrictionSerializationBinder decides which types a payload may name.
 */
using System;
using System.Text;
using System.Runtime.Serialization;
using System.IO;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.VirtualContainers;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using System.Globalization;
using System.Linq;

namespace JalmeZo.Web.Extenders
{
    public static class StringExtender
    {
        public static DS.OID ToOID(this string objectOID)
        {
            // Blank input maps to OID.Unspecified instead of being parsed.
            if (string.IsNullOrWhiteSpace(objectOID))
                return OID.Unspecified;

            return OID.FromFormattedString(objectOID);
        }

        public static DS.OID[] FromSplitStringToOIDs(this string objectOIDs)
        {
            if (string.IsNullOrWhiteSpace(objectOIDs))
                return new DS.OID[0];

            // Trimming ';' from both ends keeps an outer separator from producing an empty item:
            // ";a;b;" becomes "a;b" and then two strings. A lone ";" trims to empty and gives an
            // empty array.
            string trimmed = objectOIDs.Trim(new char[] { ';' });
            if (string.IsNullOrWhiteSpace(trimmed))
                return new DS.OID[0];

            return OID.FromStrings(trimmed.Split(new char[] { ';' }));
        }
        public static string ToSplitString(this DS.TPropertyTag[] tags)
        {
            if (tags == null || tags.Length == 0)
                return string.Empty;

            StringBuilder sb = new StringBuilder();
            foreach (var tag in tags)
            {
                // A separator goes before every tag except the first, so three tags give
                // "t1;t2;t3" with no trailing ';'.
                if (sb.Length != 0)
                    sb.Append(";");
                sb.Append(DS.TPropertyTagExtensions.ToStringRepresentation(tag));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Uses the same trimming and splitting as FromSplitStringToOIDs, with each piece parsed by
        /// PropertyTag.FromString.
        /// </summary>
        public static DS.TPropertyTag[] FromSplitStringToPropertyTags(this string objectOIDs)
        {
            if (string.IsNullOrWhiteSpace(objectOIDs))
                return new DS.TPropertyTag[0];

            string trimmed = objectOIDs.Trim(new char[] { ';' });
            if (string.IsNullOrWhiteSpace(trimmed))
                return new DS.TPropertyTag[0];

            return trimmed.Split(new char[] { ';' }).Select(PropertyTag.FromString).ToArray();
        }


        public static string ToSplitString(this DS.OID[] objectOIDs, string seporator)
        {
            if (objectOIDs == null || objectOIDs.Length == 0)
                return string.Empty;

            string[] items = OID.ToStrings(objectOIDs); 
            return string.Join(seporator, items);
        }

        public static string ToSplitString(this DS.OID[] objectOIDs)
        {
            return ToSplitString(objectOIDs, ";");
        }

        /// <summary>
        /// A null or empty array gives "new Array()". Otherwise each OID string is wrapped in
        /// single quotes, e.g. two OIDs give ['a','b'].
        /// </summary>
        public static string ToJSArrayString(this DS.OID[] objectOIDs)
        {
            if (objectOIDs == null || objectOIDs.Length == 0)
                return "new Array()";

            string[] items = OID.ToStrings(objectOIDs);
            var updatedItems = from item in items select "'" + item + "'";

            return "[" + string.Join(",", updatedItems) + "]";
        }

        public static DS.TPropertyTag ToPropertyTag(this string tag)
        {
            if (string.IsNullOrWhiteSpace(tag))
                return PropertyTag.Empty;

            return PropertyTag.FromString(tag);
        }

        public static DS.TableRestriction ToRestriction(this string restriction)
        {
            if (string.IsNullOrWhiteSpace(restriction))
                return new DS.TableRestriction();

            // The Base64 text is decoded, written into a fresh stream and rewound to position 0 so
            // the formatter reads from the start. The payload must be a RestrictionContent whose
            // Body is a TableRestriction, or the casts throw.
            using (var stream = new MemoryStream())
            {
                var bytes = System.Convert.FromBase64String(restriction);
                stream.Write(bytes, 0, bytes.Length);
                stream.Position = 0;

                var deserializer = DeserializationFormatter.CreateInstance();
                RestrictionContent content = (RestrictionContent)deserializer.Deserialize(stream);
                return (DS.TableRestriction)content.Body;
            }
        }

        public static string ToJSString(this DS.TableRestriction restriction)
        {
            var formatter = DeserializationFormatter.CreateInstance();

            using (var stream = new MemoryStream())
            {
                formatter.Serialize(stream, new RestrictionContent(RestrictionContent.RestrictionFormat.Data, restriction));
                stream.Position = 0;

                byte[] bytes = stream.ToArray();
                return System.Convert.ToBase64String(bytes);
            }
        }

        public static string ToJSBoolean(this bool value)
        {
            // bool.ToString gives "True" or "False"; lowering that yields the JavaScript literals
            // true and false.
            return value.ToString(CultureInfo.InvariantCulture).ToLower();
        }

        public static string ToJSArrayString(this string[] values)
        {
            // Only the first element is checked for blankness: {"", "x"} returns "new Array()",
            // while {"a","b"} gives ["a","b"].
            if (values == null || values.Length == 0 || string.IsNullOrWhiteSpace(values[0]))
                return "new Array()";

            return "[\"" + string.Join("\",\"", values) + "\"]";
        }

        public static DS.OID[] ToOIDs(this string[] value)
        {
            if (value == null || value.Length == 0 || string.IsNullOrWhiteSpace(value[0]))
                return new DS.OID[0];

            return OID.FromStrings(value);
        }
    }

    /// <summary>
    /// The field is ThreadStatic, so each thread gets its own BinaryFormatter. The first call on a
    /// thread builds and configures it, and later calls on that thread return the same object.
    /// </summary>
    internal static class DeserializationFormatter
    {
        [ThreadStatic]
        static System.Runtime.Serialization.Formatters.Binary.BinaryFormatter _Instance;

        public static IFormatter CreateInstance()
        {
            if (_Instance == null)
            {
                _Instance = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                _Instance.Context = new StreamingContext(StreamingContextStates.Persistence);
                _Instance.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
                _Instance.Binder = new RestrictionSerializationBinder();
            }
            return _Instance;
        }
    }

    /// <summary>
    /// Allows only the application's own types and simple system types to be deserialized
    /// </summary>
    internal sealed class RestrictionSerializationBinder : SerializationBinder
    {
        /// <summary>
        /// Checks each type named in the payload. Returning null hands resolution back to the
        /// formatter's default binding for the application's assemblies. From mscorlib, a type
        /// passes when it, or for arrays its innermost element type, is primitive, an enum, string,
        /// decimal, DateTime, Guid or object; e.g. Int32[][] reaches Int32 after two GetElementType
        /// steps. Any other type throws SerializationException.
        /// </summary>
        public override Type BindToType(string assemblyName, string typeName)
        {
            string name = new System.Reflection.AssemblyName(assemblyName).Name;
            // The restriction types of 063 stand in the assembly DS in this build.
            if (name != null && (name.StartsWith("Dravodor", StringComparison.OrdinalIgnoreCase) || name == "DS"))
                return null;

            if (name == "mscorlib")
            {
                Type type = Type.GetType(typeName, false);
                Type elementType = type;
                while (elementType != null && elementType.IsArray)
                    elementType = elementType.GetElementType();

                if (elementType != null
                    && (elementType.IsPrimitive || elementType.IsEnum
                        || elementType == typeof(string) || elementType == typeof(decimal)
                        || elementType == typeof(DateTime) || elementType == typeof(Guid)
                        || elementType == typeof(object)))
                    return type;
            }

            throw new SerializationException("Type is not allowed: " + typeName);
        }
    }
}
