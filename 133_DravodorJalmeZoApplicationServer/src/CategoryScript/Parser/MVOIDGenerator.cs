/*
 * Builds a multi-valued object-identifier property for one field tag in two forms. FieldProperty
 * returns an in-memory ObjectProperty, and ValueForScript emits C# source text that recreates the
 * property at run time and adds it to a `props` collection. Both read the same three constructor
 * values. The value is either an OID array, used as is, or the string "FromParentDocument", which
 * defers to the parent document's property named by the parent tag. Any other value gives a new
 * ObjectProperty with no tag assigned and an empty script. FieldProperty keeps its result in
 * _FieldProperty and reports the parent case through IsFromParentDocument.
 */
using System;
using System.Text;

using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using OID = DS.OID;


namespace Dravodor.JalmeZo.ApplicationServer.CategoryScript.Parser
{
    /// <summary>
    /// Генерация множественных идентификаторов объектов
    /// </summary>
    internal class MVOIDGenerator : BaseGenerator
    {
        /// <summary>
        /// Тэг свойства, для которого генерируется множественный идентификаторов объектов
        /// </summary>
        private TPropertyTag _FieldTag;

        /// <summary>
        /// Значение свойства
        /// </summary>
        private object _FieldValue;

        /// <summary>
        /// Тэг свойства взятого у родительского документа
        /// </summary>
        private TPropertyTag _ParentFieldTag;

        /// <summary>
        /// Свойство с его тэгом и значением
        /// </summary>
        private ObjectProperty _FieldProperty;

        /// <summary>
        /// В значении используется свойство родительского документа
        /// </summary>
        private bool _IsFromParentDocument;

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="fieldTag">Тэг свойства, для которого генерируются идентификаторы объектов</param>
        /// <param name="value">Значение свойства</param>
        /// <param name="parentFieldTag">Тэг свойства, которое берется у родительского документа</param>
        public MVOIDGenerator(TPropertyTag fieldTag, object value, TPropertyTag parentFieldTag)
            : base(fieldTag, value, parentFieldTag)
        {
            // The base constructor receives the same three values; these private copies are what
            // every member of this class reads.
            _FieldTag = fieldTag;
            _FieldValue = value;
            _ParentFieldTag = parentFieldTag;
        }

        /// <summary>
        /// Свойство объектов с его тэгом и значением
        /// </summary>
        public override ObjectProperty FieldProperty
        {
            // The property is rebuilt only while the stored property's tag is empty. A property
            // set through the setter, or one already built with a tag, is returned unchanged on
            // later calls.
            get
            {
                // Если FieldProperty.PropertyTag not (0x00000000), значит уже была присвоена генерация
                // и больше не нужно ничего в него записывать
                if (PropertyTag.IsEmpty(_FieldProperty.PropertyTag))
                {
                    _FieldProperty = new ObjectProperty();
                    // An OID array is stored as the multi-valued value under the field's own tag.
                    // An empty array gives an empty list that is still tagged.
                    if (_FieldValue is OID[])
                    {
                        _FieldProperty.Value.SetMVoidVal((OID[])_FieldValue);
                        _FieldProperty.PropertyTag = _FieldTag;
                    }
                    else if (_FieldValue is string && ((string)_FieldValue).CompareTo("FromParentDocument") == 0)    //Если из родителя, а родителя нет, то ничего не возвращаем
                    {
                        if (PropertyTag.IsEmpty(_ParentFieldTag))
                        {
                            return new ObjectProperty();
                        }
                        // No parent value is available here, so a single empty OID is stored under
                        // the parent tag as a placeholder. The real parent values are read only by
                        // the script that ValueForScript emits.
                        _FieldProperty.Value.SetMVoidVal(new OID[] { JalmeZo.ApplicationServer.Converters.OID.Empty });
                        _FieldProperty.PropertyTag = _ParentFieldTag;
                        // This flag is set only in this branch, and nothing in this class resets
                        // it to false apart from the setter.
                        _IsFromParentDocument = true;
                    }
                    else
                    {
                        // Values of any other type, and strings other than the keyword, return a
                        // fresh ObjectProperty without assigning a tag. _FieldProperty has no tag
                        // assigned here either, so the next call tries again.
                        return new ObjectProperty();
                    }
                }
                return _FieldProperty;
            }
            set
            {
                _FieldProperty = value;
            }
        }

        /// <summary>
        /// В значении использовано свойство из родительского документа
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
        /// Возвращает сгенерированный скрипт для множественных идентификаторов объектов
        /// </summary>
        public override string ValueForScript
        {
            get
            {
                // A null value produces no script at all, not even the header markers.
                if (_FieldValue == null)
                {
                    return "";
                }
                string tagString = PropertyTag.ToString(_FieldTag);
                StringBuilder valueString = new StringBuilder();
                // The output is framed by marker comments. Lines between SOH and EOH form a header
                // of name=value comments, and lines between SOD and EOD are the statements to run.
                valueString.AppendLine("//####SOH####");
                valueString.AppendLine(string.Format("//FieldTag={0}", tagString));
                if (_FieldValue is OID[])
                {
                    OID[] tempList = (OID[])_FieldValue;

                    // Two renderings are built side by side: a semicolon-separated list for the
                    // header comment and an array initializer for the emitted code.
                    StringBuilder fieldValueForChain = new StringBuilder();
                    StringBuilder fieldValueForComment = new StringBuilder();

                    fieldValueForChain.Append("new OID[] { ");
                    for (int i = 0; i < tempList.Length; i++)
                    {
                        if (fieldValueForComment.Length > 0)
                        {
                            fieldValueForComment.Append(";");
                        }
                        fieldValueForComment.Append(tempList[i].ToStringRepresentation());
                        // The last element closes the initializer with "}" instead of a trailing
                        // comma. For two OIDs rendered as a and b, the chain becomes new OID[] {
                        // ApplicationServer.Converters.OID.FromString("a"),
                        // ApplicationServer.Converters.OID.FromString("b") } and the header value
                        // is a;b.
                        if (i == tempList.Length - 1)
                        {
                            string scr = string.Format("ApplicationServer.Converters.OID.FromString(\"{0}\") {1}", tempList[i].ToStringRepresentation(), "}");
                            fieldValueForChain.Append(scr);
                        }
                        else
                        {
                            string scr = string.Format("ApplicationServer.Converters.OID.FromString(\"{0}\"), ", tempList[i].ToStringRepresentation());
                            fieldValueForChain.Append(scr);
                        }
                    }
                    // With no elements the loop appends nothing, so the brace is closed here,
                    // giving new OID[] { }.
                    if (tempList.Length == 0)
                    {
                        fieldValueForChain.Append("}");
                    }
                    valueString.AppendLine(string.Format("//FieldValue=\"{0}\"", fieldValueForComment.ToString()));
                    valueString.AppendLine("//####EOH####");
                    valueString.AppendLine("//####SOD####");
                    // Variable names embed the tag text, as in _<tag>_value, so each field gets
                    // its own locals. The emitted text expects a `props` collection to be in scope
                    // wherever it is placed.
                    valueString.AppendLine(string.Format("var _{0}_value = new DS.ObjectProperty();", tagString));
                    valueString.AppendLine(string.Format("_{0}_value.Value.SetMVoidVal({1});", tagString, fieldValueForChain.ToString()));
                    valueString.AppendLine(string.Format("_{0}_value.PropertyTag = ApplicationServer.Converters.PropertyTag.FromString(\"{0}\");", tagString));
                    valueString.AppendLine(string.Format("props.Add(_{0}_value);", tagString));
                    valueString.AppendLine("//####EOD####");
                    // Appending a newline through AppendLine leaves a blank separator after each
                    // block.
                    valueString.AppendLine(Environment.NewLine);
                    return valueString.ToString();
                }
                else if (_FieldValue is string)
                {
                    // At this point the header holds only SOH and FieldTag. This branch adds the
                    // value and parent tag lines before closing it.
                    if (((string)_FieldValue).CompareTo("FromParentDocument") == 0)    //Если из родителя, а родителя нет, то ничего не возвращаем
                    {
                        if (PropertyTag.IsEmpty(_ParentFieldTag))
                        {
                            return "";
                        }
                        string tagStringP = PropertyTag.ToString(_ParentFieldTag);
                        valueString.AppendLine("//FieldValue=\"FromParentDocument\"");
                        valueString.AppendLine(string.Format("//ParentFieldTag={0}", tagStringP));
                        valueString.AppendLine("//####EOH####");
                        valueString.AppendLine("//####SOD####");
                        valueString.AppendLine(string.Format("var _{0}_value = new DS.ObjectProperty();", tagString));
                        // At run time the emitted code reads the parent tag from the document
                        // identified by _ParentOID through _Session. It adds the property only
                        // when the result is non-null and its first entry carries the requested
                        // parent tag. The copied values are stored under this field's tag, not the
                        // parent's.
                        valueString.AppendLine(string.Format("var _{0}_{1}_parentProps = _Session.ObjectDataManager.GetProperties(_ParentOID, JalmeZo.ApplicationServer.Converters.PropertyTag.FromString(\"{1}\"));", tagString, tagStringP));
                        valueString.AppendLine(string.Format("if (_{0}_{1}_parentProps != null && _{0}_{1}_parentProps[0].PropertyTag.IsEquals(JalmeZo.ApplicationServer.Converters.PropertyTag.FromString(\"{1}\")))", tagString, tagStringP));
                        valueString.AppendLine("{");
                        valueString.AppendLine(string.Format("\t_{0}_value.Value.SetMVoidVal(_{0}_{1}_parentProps[0].Value.GetMVoidVal());", tagString, tagStringP));
                        valueString.AppendLine(string.Format("\t_{0}_value.PropertyTag = ApplicationServer.Converters.PropertyTag.FromString(\"{0}\");", tagString));
                        valueString.AppendLine(string.Format("\tprops.Add(_{0}_value);", tagString));
                        valueString.AppendLine("}");
                        valueString.AppendLine("//####EOD####");
                        valueString.AppendLine(Environment.NewLine);
                        return valueString.ToString();
                    }
                    // Strings other than the keyword, and values that are neither strings nor OID
                    // arrays, produce no script.
                    return "";
                }
                return "";
            }
        }
    }
}
