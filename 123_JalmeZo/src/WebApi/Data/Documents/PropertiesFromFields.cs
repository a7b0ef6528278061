/*
 * Converts posted field values into server object properties. Each FieldAndValue tag is parsed
 * into a property tag whose type chooses how the value is coerced, and results come back in input
 * order. Values may arrive as text or as boxed numbers, so most numeric types try parsing a string
 * first and then accept a fixed set of boxed types. Any invalid entry throws, and no partial array
 * is returned.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using DSConverters = Dravodor.JalmeZo.ApplicationServer.Converters;
using ODM = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Resx = JalmeZo.WebApi.Data.Resourses.Resource;
using DS;

using JalmeZo.WebApi.Data.Helpers;
using JalmeZo.WebApi.Interfaces.Documents;

namespace JalmeZo.WebApi.Data.Documents
{
    public class PropertiesFromFields
    {
        /// <summary>
        /// An empty array throws ArgumentNullException just like null; a null element or an empty
        /// tag throws ArgumentException naming its index.
        /// </summary>
        public ObjectProperty[] GetProperties(FieldAndValue[] fields)
        {
            if (fields == null || fields.Length == 0)
                throw new ArgumentNullException("fields");

            ObjectProperty[] properties = new ObjectProperty[fields.Length];
            for (int i = 0; i < fields.Length; ++i)
            {
                FieldAndValue field = fields[i];
                if (field == null)
                    throw new ArgumentException(string.Format("fields[{0}] is null", i));
                if (string.IsNullOrEmpty(field.Tag))
                    throw new ArgumentException(string.Format("fields[{0}].Tag is null", i));

                DS.TPropertyTag propertyTag = DSConverters.PropertyTag.FromString(field.Tag);
                DS.ObjectProperty processedField;
                // Cases are chosen by the type part of the property tag; a type with no case
                // throws ArgumentException quoting the tag text.
                switch (propertyTag.Type)
                {
                    case DS.ptOID.ConstVal: //для проверки полей
                        {
                            // The value must be a string, since the cast throws
                            // InvalidCastException otherwise. Text that gives an empty or
                            // unspecified OID becomes an ApplicationException quoting the tag and
                            // the text.
                            string strVal = (string)field.Value;
                            OID refVal = OIDHelper.ToOIDWithoutException(strVal);
                            if (refVal.IsEmptyOrUnspecified())
                                throw new ApplicationException(string.Format(Resx.IncorrectOIDWithTagInfo, propertyTag.ToStringRepresentation(), strVal));
                            processedField = DSConverters.Properties.ObjectPropertyBuilder.Create(refVal, propertyTag);
                            break;
                        }
                    case DS.ptBoolean.ConstVal:
                        {
                            // Only a boxed bool is accepted; text such as "true" makes the
                            // unboxing cast throw InvalidCastException.
                            processedField = DSConverters.Properties.ObjectPropertyBuilder.Create((bool)field.Value, propertyTag);
                            break;
                        }
                    case DS.ptCurrency.ConstVal:
                        {//у DSConverter нет конвертера для double
                            object propVal = field.Value;
                            string propValAsStr;
                            // String values are tried as decimal first, then double, long and int. Text
                            // that parses as none of these falls through to the typed checks
                            // below, which throw for a string.
                            if ((propValAsStr = propVal as string) != null)
                            {
                                //могли грохнуться на типизированный JsonRepresentation, v0.1.6135
                                decimal propValAsDecimal;
                                // decimal.TryParse uses the current culture and rejects exponents,
                                // so "1e3" fails here but parses as a double below, giving 1000.
                                if (decimal.TryParse(propValAsStr, out propValAsDecimal))
                                {
                                    processedField = DSConverters.Properties.ObjectPropertyBuilder.Create(propValAsDecimal, propertyTag);
                                    break;
                                }
                                double propValAsDouble;
                                if (double.TryParse(propValAsStr, out propValAsDouble))
                                {
                                    // Convert.ToDecimal throws OverflowException for a double
                                    // outside the decimal range.
                                    processedField = DSConverters.Properties.ObjectPropertyBuilder.Create(Convert.ToDecimal(propValAsDouble), propertyTag);
                                    break;
                                }
                                long propValAsLong;
                                if (long.TryParse(propValAsStr, out propValAsLong))
                                {
                                    processedField = DSConverters.Properties.ObjectPropertyBuilder.Create((decimal)propValAsLong, propertyTag);
                                    break;
                                }
                                int propValAsInt;
                                if (int.TryParse(propValAsStr, out propValAsInt))
                                {
                                    processedField = DSConverters.Properties.ObjectPropertyBuilder.Create((decimal)propValAsInt, propertyTag);
                                    break;
                                }
                            }
                            decimal dVal;
                            double doubleVal;
                            // Boxed double, long and int are widened to decimal. Any other type,
                            // including a string that no parse accepted, throws ArgumentException
                            // carrying the tag text.
                            if (propVal is double)
                            {
                                doubleVal = (double)propVal;
                                dVal = Convert.ToDecimal(doubleVal);
                            }
                            else if (propVal is long)
                            {
                                long longVal = (long)propVal;
                                dVal = longVal;
                            }
                            else if (propVal is int)
                            {
                                int intVal = (int)propVal;
                                dVal = intVal;
                            }
                            else
                            {
                                throw new ArgumentException(propertyTag.ToStringRepresentation() ?? "");
                            }
                            processedField = DSConverters.Properties.ObjectPropertyBuilder.Create(dVal, propertyTag);
                            break;
                        }
                    case DS.ptDouble.ConstVal:
                        {
                            object propVal = field.Value;
                            string propValAsStr;
                            double dVal;
                            double doubleVal;
                            // Text that fails to parse falls through to the typed checks and,
                            // being none of double, long or int, throws ArgumentException; "abc"
                            // ends there.
                            if ((propValAsStr = propVal as string) != null && double.TryParse(propValAsStr, out dVal))
                            {
                                processedField = DSConverters.Properties.ObjectPropertyBuilder.Create(dVal, propertyTag);
                            }
                            else
                            {
                                if (propVal is double)
                                {
                                    doubleVal = (double)propVal;
                                    dVal = doubleVal;
                                }
                                else if (propVal is long)
                                {
                                    long longVal = (long)propVal;
                                    dVal = longVal;
                                }
                                else if (propVal is int)
                                {
                                    int intVal = (int)propVal;
                                    dVal = intVal;
                                }
                                else
                                {
                                    throw new ArgumentException(propertyTag.ToStringRepresentation() ?? "");
                                }
                                processedField = DSConverters.Properties.ObjectPropertyBuilder.Create(dVal, propertyTag);
                            }

                            break;
                        }
                    case DS.ptI2.ConstVal:
                        {
                            object propVal = field.Value;
                            string propValAsStr;
                            short tVal;
                            short tShortVal;
                            // Text outside the short range, such as "40000", fails TryParse and
                            // ends in the ArgumentException below, because a string is none of the
                            // accepted boxed types.
                            if ((propValAsStr = propVal as string) != null && short.TryParse(propValAsStr, out tVal))
                            {
                                processedField = DSConverters.Properties.ObjectPropertyBuilder.Create(tVal, propertyTag);
                            }
                            else
                            {
                                // Only boxed short, long and int are accepted here.
                                if (propVal is short)
                                {
                                    tShortVal = (short)propVal;
                                    tVal = tShortVal;
                                }
                                else if (propVal is long)
                                {
                                    long longVal = (long)propVal;
                                    // The cast is checked, so out-of-range values throw
                                    // OverflowException instead of wrapping.
                                    tVal = checked((short)longVal);
                                }
                                else if (propVal is int)
                                {
                                    int intVal = (int)propVal;
                                    tVal = checked((short)intVal);
                                }
                                else
                                {
                                    throw new ArgumentException(propertyTag.ToStringRepresentation() ?? "");
                                }
                                processedField = DSConverters.Properties.ObjectPropertyBuilder.Create(tVal, propertyTag);
                            }
                            break;
                        }
                    case DS.ptI8.ConstVal:
                        {
                            // Text is parsed as a long with the current culture; any other value
                            // is unboxed as long.
                            string strVal = field.Value as string;
                            long longResult;
                            //на случай int вместо string, когда он парситься в long
                            if (strVal != null && long.TryParse(strVal, out longResult))
                            {
                                processedField = DSConverters.Properties.ObjectPropertyBuilder.Create(longResult, propertyTag);
                                break;
                            }
                            else
                            {
                                processedField = DSConverters.Properties.ObjectPropertyBuilder.Create((long)field.Value, propertyTag);
                                break;
                            }
                        }
                    case DS.ptLong.ConstVal:
                        {
                            string strVal = field.Value as string;
                            int intResult;
                            // Text is parsed as a 32-bit int with the current culture.
                            if (strVal != null && int.TryParse(strVal, out intResult))
                            {
                                processedField = DSConverters.Properties.ObjectPropertyBuilder.Create(intResult, propertyTag);
                                break;
                            }
                            else
                            {
                                // A boxed long is narrowed with a checked cast; unparsable text
                                // throws InvalidCastException.
                                processedField = DSConverters.Properties.ObjectPropertyBuilder.Create(field.Value is long ? checked((int)(long)field.Value) : (int)field.Value, propertyTag);
                                break;
                            }
                        }
                    case DS.ptR4.ConstVal:
                        {
                            string strVal = field.Value as string;
                            float floatResult;
                            if (strVal != null && float.TryParse(strVal, out floatResult))
                            {
                                processedField = DSConverters.Properties.ObjectPropertyBuilder.Create(floatResult, propertyTag);
                                break;
                            }
                            else
                            {
                                // Without parsable text, a boxed double or long is cast to float,
                                // and any other value must be a boxed float. A double beyond the
                                // float range becomes infinity instead of throwing.
                                processedField = DSConverters.Properties.ObjectPropertyBuilder.Create(field.Value is double ? (float)(double)field.Value : field.Value is long ? (float)(long)field.Value : (float)field.Value, propertyTag);
                                break;
                            }
                        }
                    case DS.ptString8.ConstVal:
                        {
                            // Both string types take the value as it is: null passes through as a
                            // null string, and a non-string throws InvalidCastException.
                            processedField = DSConverters.Properties.ObjectPropertyBuilder.Create((string)field.Value, propertyTag);
                            break;
                        }
                    case DS.ptUnicodeString.ConstVal:
                        {
                            processedField = DSConverters.Properties.ObjectPropertyBuilder.Create((string)field.Value, propertyTag);
                            break;
                        }
                    case DS.ptTime.ConstVal:
                        {
                            // Only a boxed DateTime is accepted; date text throws
                            // InvalidCastException.
                            processedField = DSConverters.Properties.ObjectPropertyBuilder.Create((DateTime)field.Value, propertyTag);
                            break;
                        }
                    case DS.ptmvOID.ConstVal:
                        {
                            // The value's text must be a JSON array of strings. ["x","y"] gives
                            // two elements, converted to OIDs in the same order and stored as one
                            // multi-valued property.
                            var collection = JsonConvert.DeserializeObject<string[]>(field.Value.ToString());
                            List<OID> array = new List<OID>();
                            for (int j = 0; j < collection.Length; j = j + 1)
                            {
                                array.Add(OIDHelper.ToOID(collection[j]));
                            }
                            processedField = DSConverters.Properties.ObjectPropertyBuilder.Create(array.ToArray(), propertyTag);
                            break;
                        }
                    default:
                        throw new ArgumentException("Unsupported tag type: " + field.Tag);
                }
                // Each result goes to the same index as its input field.
                properties[i] = processedField;
            }

            return properties;
        }
    }
}
