/*
 * Builds numeric property values (16-, 32- and 64-bit integers and doubles) for one field tag,
 * choosing the setter from the tag's Type and matching it against the boxed value. FieldProperty
 * produces an ObjectProperty directly and keeps it once it carries a tag. ValueForScript produces
 * C# source between header and data markers, which at run time parses the literal back and adds
 * the property to `props`; _GetValueScriptForNumericValue writes that block. The string
 * "FromParentDocument" refers to a parent document's property instead. In that case FieldProperty
 * stores a placeholder under the parent tag and sets IsFromParentDocument, and the script copies
 * the parent's value when it finds it.
 */
using System;
using System.Text;


using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ApplicationServer.CategoryScript.Parser
{
    /// <summary>
    /// Генератор числовых свойств
    /// </summary>
    internal class NumericGenerator : BaseGenerator 
    {
        /// <summary>
        /// Тэг свойства, для которого генерируется число
        /// </summary>
        private TPropertyTag _FieldTag;

        /// <summary>
        /// Значение свойства
        /// </summary>
        private object _FieldValue;

        /// <summary>
        /// Тэг свойства передаваемого от родителя
        /// </summary>
        private TPropertyTag _ParentFieldTag;

        /// <summary>
        /// Свойство с тэгом и значением
        /// </summary>
        private ObjectProperty _FieldProperty;

        /// <summary>
        /// В значении используется свойство из родительского документа
        /// </summary>
        private bool _IsFromParentDocument;

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="fieldTag">Тэг свойства, для которого генерируется число</param>
        /// <param name="value">Значение свойства</param>
        /// <param name="parentFieldTag">Тэг свойства, которое берется у родительского документа</param>
        public NumericGenerator(TPropertyTag fieldTag, object value, TPropertyTag parentFieldTag)
            : base(fieldTag, value, parentFieldTag)
        {
            // These copies sit alongside the values passed to the base constructor; every member
            // below reads these fields.
            _FieldTag = fieldTag;
            _FieldValue = value;
            _ParentFieldTag = parentFieldTag;
        }

        /// <summary>
        /// Числовое свойство с тэгом и значением
        /// </summary>
        public override ObjectProperty FieldProperty
        {
            get
            {
                // Any exception inside is swallowed, such as an InvalidCastException when the
                // boxed value's type does not match the tag (for example an int value with a ptI2
                // tag). The getter then falls through and returns _FieldProperty as it stands at
                // that point.
                try
                {
                    // Если FieldProperty.PropertyTag not (0x00000000), значит уже была присвоена генерация
                    // и больше не нужно ничего в него записывать
                    if (PropertyTag.IsEmpty(_FieldProperty.PropertyTag))
                    {
                        // The stored property is replaced before any branch runs. After an early
                        // return or a swallowed exception, the stored property is therefore this
                        // fresh one, not the earlier one.
                        _FieldProperty = new ObjectProperty();
                        // родитель
                        if (_FieldValue is string && ((string)_FieldValue).CompareTo("FromParentDocument") == 0)    //Если из родителя, а родителя нет, то ничего не возвращаем
                        {
                            if (PropertyTag.IsEmpty(_ParentFieldTag))
                            {
                                return new ObjectProperty();
                            }
                            _FieldProperty.PropertyTag = _ParentFieldTag;
                            _IsFromParentDocument = true;
                            // The placeholder value is 1 in whichever of the four numeric types
                            // the parent tag declares. The four checks are independent ifs, so a
                            // parent tag of any other type keeps the tag but gets no value.
                            if (_ParentFieldTag.Type == DS.ptI2.ConstVal) 
                            {
                                _FieldProperty.Value.SetiVal(1);
                            }
                            if (_ParentFieldTag.Type == DS.ptLong.ConstVal)
                            {
                                _FieldProperty.Value.SetlVal(1);
                            }
                            if (_ParentFieldTag.Type == DS.ptI8.ConstVal)
                            {
                                _FieldProperty.Value.SetliVal(1);
                            }
                            if (_ParentFieldTag.Type == DS.ptDouble.ConstVal)
                            {
                                _FieldProperty.Value.SetdblVal(1);
                            }
                            return _FieldProperty;
                        }
                        // Only short, int, long and double values are accepted. The tag type then
                        // picks the setter, and each cast unboxes, so the cast must match the
                        // boxed type exactly except in the 64-bit case below.
                        if (_FieldValue is short || _FieldValue is int || _FieldValue is long || _FieldValue is double)
                        {
                            if (_FieldTag.Type == DS.ptI2.ConstVal)
                            {
                                _FieldProperty.Value.SetiVal((short)_FieldValue);
                            }
                            if (_FieldTag.Type == DS.ptLong.ConstVal)
                            {
                                _FieldProperty.Value.SetlVal((int)_FieldValue);
                            }
                            // For a 64-bit tag, short and int values are widened with
                            // Convert.ToInt64, so 5 boxed as int becomes 5L. A double value sets
                            // nothing in this branch.
                            if (_FieldTag.Type == DS.ptI8.ConstVal)
                            {
                                if (_FieldValue is short)
                                {
                                    _FieldProperty.Value.SetliVal(Convert.ToInt64((short)_FieldValue));
                                }
                                if (_FieldValue is int)
                                {
                                    _FieldProperty.Value.SetliVal(Convert.ToInt64((int)_FieldValue));
                                }
                                if (_FieldValue is long)
                                {
                                    _FieldProperty.Value.SetliVal((long)_FieldValue);
                                }
                            }
                            if (_FieldTag.Type == DS.ptDouble.ConstVal)
                            {
                                _FieldProperty.Value.SetdblVal((double)_FieldValue);
                            }
                            // The tag is set after the value. If a cast above throws, the property
                            // stays untagged and a later call rebuilds it.
                            _FieldProperty.PropertyTag = _FieldTag;
                            return _FieldProperty;
                        }
                        // Strings other than the keyword, and non-numeric types, return a new
                        // ObjectProperty without assigning a tag.
                        return new ObjectProperty();
                    }
                }
                catch
                {
                }
                // This line is reached when the stored property already had a tag, or after a
                // caught exception.
                return _FieldProperty;
            }
            set
            {
                _FieldProperty = value;
            }
        }

        /// <summary>
        /// В значении используется свойство из родительского документа
        /// </summary>
        public override bool IsFromParentDocument
        {
            get
            {
                return _IsFromParentDocument;
            }
            set
            {
                _IsFromParentDocument = value;
            }
        }

        /// <summary>
        /// Возвращает сгенерированный скрипт для числового свойства
        /// </summary>
        public override string ValueForScript
        {
            get
            {
                // A null value produces no script, not even the header markers.
                if (_FieldValue == null)
                {
                    return "";
                }
                string tagString = PropertyTag.ToString(_FieldTag);
                StringBuilder valueString = new StringBuilder();
                // This holds the value rendered with the invariant culture, so a double such as
                // 1.5 is written as 1.5 whatever the server's culture is. That matches the
                // invariant-culture parse in the emitted code.
                string fieldValueForChain = string.Empty;

                // The parent branch writes its own full header here, because the other branches
                // delegate header writing to _GetValueScriptForNumericValue.
                if (_FieldValue is string && ((string)_FieldValue).CompareTo("FromParentDocument") == 0)    //Если из родителя, а родителя нет, то ничего не возвращаем
                {
                    if (PropertyTag.IsEmpty(_ParentFieldTag))
                    {
                        return "";
                    }
                    string tagStringP = PropertyTag.ToString(_ParentFieldTag);

                    valueString.AppendLine("//####SOH####");
                    valueString.AppendLine(string.Format("//FieldTag={0}", tagString));
                    valueString.AppendLine("//FieldValue=\"FromParentDocument\"");
                    valueString.AppendLine(string.Format("//ParentFieldTag={0}", tagStringP));
                    valueString.AppendLine("//####EOH####");
                    valueString.AppendLine("//####SOD####");
                    valueString.AppendLine(string.Format("var _{0}_value = new DS.ObjectProperty();", tagString));
                    // At run time the emitted code fetches the parent tag from the document
                    // identified by _ParentOID through _Session. It proceeds only when the result
                    // is non-null and its first entry carries that tag.
                    valueString.AppendLine(string.Format("var _{0}_{1}_parentProps = _Session.ObjectDataManager.GetProperties(_ParentOID, JalmeZo.ApplicationServer.Converters.PropertyTag.FromString(\"{1}\"));", tagString, tagStringP));
                    valueString.AppendLine(string.Format("if (_{0}_{1}_parentProps != null && _{0}_{1}_parentProps[0].PropertyTag.IsEquals(JalmeZo.ApplicationServer.Converters.PropertyTag.FromString(\"{1}\")))", tagString, tagStringP));
                    valueString.AppendLine("{");
                    // The get/set pair is chosen by the parent tag's type, and the copied value is
                    // stored under this field's tag. If the parent type is none of the four, the
                    // emitted if-block is empty and nothing is added to props.
                    if (_ParentFieldTag.Type == DS.ptDouble.ConstVal)
                    {
                        valueString.AppendLine(string.Format("\t_{0}_value.Value.SetdblVal(_{0}_{1}_parentProps[0].Value.GetdblVal());", tagString, tagStringP));
                        valueString.AppendLine(string.Format("\t_{0}_value.PropertyTag = ApplicationServer.Converters.PropertyTag.FromString(\"{0}\");", tagString));
                        valueString.AppendLine(string.Format("\tprops.Add(_{0}_value);", tagString));    
                    }
                    if (_ParentFieldTag.Type == DS.ptI2.ConstVal)
                    {
                        valueString.AppendLine(string.Format("\t_{0}_value.Value.SetiVal(_{0}_{1}_parentProps[0].Value.GetiVal());", tagString, tagStringP));
                        valueString.AppendLine(string.Format("\t_{0}_value.PropertyTag = ApplicationServer.Converters.PropertyTag.FromString(\"{0}\");", tagString));
                        valueString.AppendLine(string.Format("\tprops.Add(_{0}_value);", tagString));
                    }
                    if (_ParentFieldTag.Type == DS.ptLong.ConstVal)
                    {
                        valueString.AppendLine(string.Format("\t_{0}_value.Value.SetlVal(_{0}_{1}_parentProps[0].Value.GetlVal());", tagString, tagStringP));
                        valueString.AppendLine(string.Format("\t_{0}_value.PropertyTag = ApplicationServer.Converters.PropertyTag.FromString(\"{0}\");", tagString));
                        valueString.AppendLine(string.Format("\tprops.Add(_{0}_value);", tagString));
                    }
                    if (_ParentFieldTag.Type == DS.ptI8.ConstVal)
                    {
                        valueString.AppendLine(string.Format("\t_{0}_value.Value.SetliVal(_{0}_{1}_parentProps[0].Value.GetliVal());", tagString, tagStringP));
                        valueString.AppendLine(string.Format("\t_{0}_value.PropertyTag = ApplicationServer.Converters.PropertyTag.FromString(\"{0}\");", tagString));
                        valueString.AppendLine(string.Format("\tprops.Add(_{0}_value);", tagString));
                    }
                    valueString.AppendLine("}");
                    valueString.AppendLine("//####EOD####");
                    valueString.AppendLine(Environment.NewLine);
                    return valueString.ToString();
                }

                // Otherwise the field tag's type decides. For double and 16-bit tags, a value of
                // any other boxed type yields an empty script.
                if (_FieldTag.Type == DS.ptDouble.ConstVal)
                {
                    if (!(_FieldValue is double))
                    {
                        return ""; 
                    }
                    fieldValueForChain = ((double)_FieldValue).ToString(System.Globalization.CultureInfo.InvariantCulture);
                    return _GetValueScriptForNumericValue(tagString, fieldValueForChain, "double", "SetdblVal");
                }
                if (_FieldTag.Type == DS.ptI2.ConstVal)
                {
                    if (!(_FieldValue is short))
                    {
                        return ""; 
                    }
                    fieldValueForChain = ((short)_FieldValue).ToString(System.Globalization.CultureInfo.InvariantCulture);
                    return _GetValueScriptForNumericValue(tagString, fieldValueForChain, "Int16", "SetiVal");
                }
                if (_FieldTag.Type == DS.ptLong.ConstVal)
                {
                    fieldValueForChain = ((int)_FieldValue).ToString(System.Globalization.CultureInfo.InvariantCulture);
                    return _GetValueScriptForNumericValue(tagString, fieldValueForChain, "Int32", "SetlVal");
                }
                // For a 64-bit tag, short, int and long values are all accepted and written as
                // Int64 text, so a short 7 becomes "7" set through SetliVal. A double value falls
                // through to the empty result.
                if (_FieldTag.Type == DS.ptI8.ConstVal)
                {
                    if (_FieldValue is short)
                    {
                        Int64 v = Convert.ToInt64((short)_FieldValue);
                        fieldValueForChain = v.ToString(System.Globalization.CultureInfo.InvariantCulture);
                        return _GetValueScriptForNumericValue(tagString, fieldValueForChain, "Int64", "SetliVal");
                    }
                    if (_FieldValue is int)
                    {
                        Int64 v = Convert.ToInt64((int)_FieldValue);
                        fieldValueForChain = v.ToString(System.Globalization.CultureInfo.InvariantCulture);
                        return _GetValueScriptForNumericValue(tagString, fieldValueForChain, "Int64", "SetliVal");
                    }
                    if (_FieldValue is long)
                    {
                        fieldValueForChain = ((long)_FieldValue).ToString(System.Globalization.CultureInfo.InvariantCulture);
                        return _GetValueScriptForNumericValue(tagString, fieldValueForChain, "Int64", "SetliVal");
                    }
                }

                // Field tags of any type other than these four produce no script.
                return "";
            }
        }
        
        /// <summary>
        /// Возвращает сгенерированный скрипт для числового свойства
        /// </summary>
        /// <param name="tagString">Тэг свойства</param>
        /// <param name="fieldValue">Значение поля</param>
        /// <param name="type">Тип свойства</param>
        /// <param name="setText">Функция，которая будет вызвана для записи значения в свойство</param>
        /// <returns>Возвращает скрипт для числового свойства</returns>
        private string _GetValueScriptForNumericValue(string tagString, string fieldValue, string type, string setText)
        {
            // The header records the value text. The data section declares a typed temporary and
            // builds and adds the property only when TryParse succeeds on the embedded literal.
            StringBuilder valueString = new StringBuilder();
            valueString.AppendLine("//####SOH####");
            valueString.AppendLine(string.Format("//FieldTag={0}", tagString));
            valueString.AppendLine(string.Format("//FieldValue=\"{0}\"", fieldValue));
            valueString.AppendLine("//####EOH####");
            valueString.AppendLine("//####SOD####");
            // The temporary is named from the tag, as in _<tag>_valuetemp, so blocks for different
            // fields do not collide.
            string valueTemp = "_" + tagString + "_valuetemp";
            // The type argument serves both as the declared type and as the class whose TryParse
            // is called. It must therefore be a name the script's compile context resolves; Int16,
            // Int32 and Int64 need System to be imported there.
            valueString.AppendLine(string.Format("{0} {1};", type, valueTemp));
            // The literal is quoted and parsed at run time with NumberStyles.Any and the invariant
            // culture. For example, type "double" and value "1.5" emit double.TryParse("1.5", …,
            // out _<tag>_valuetemp).
            valueString.AppendLine(string.Format("if ({0}.TryParse(\"{1}\", System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out {2}))", type, fieldValue, valueTemp));
            valueString.AppendLine("{");
            valueString.AppendLine(string.Format("\tvar _{0}_value = new DS.ObjectProperty();", tagString));
            // setText names the setter to call on the value, such as SetdblVal for doubles or
            // SetliVal for 64-bit integers.
            valueString.AppendLine(string.Format("\t_{0}_value.Value.{1}({2});", tagString, setText, valueTemp));
            valueString.AppendLine(string.Format("\t_{0}_value.PropertyTag = ApplicationServer.Converters.PropertyTag.FromString(\"{0}\");", tagString));
            valueString.AppendLine(string.Format("\tprops.Add(_{0}_value);", tagString));
            valueString.AppendLine("}");
            valueString.AppendLine("//####EOD####");
            valueString.AppendLine(Environment.NewLine);
            return valueString.ToString();

        }
    }
}
