/*
 * Turns one binary field setting into either a DS.ObjectProperty or a fragment of C# script text.
 * Only string values are handled: the text is unescaped and stored as UTF-8 bytes, while the exact
 * value "FromParentDocument" makes the property carry the parent field tag instead. FieldProperty
 * builds the property on first read and caches it once its tag is set. ValueForScript emits
 * comment header lines followed by code that fills a property and adds it to props. Both give an
 * empty property or an empty string when there is nothing to produce.
 */
using System;
using System.Text;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ApplicationServer.CategoryScript.Parser
{
    class BinaryGenerator : BaseGenerator
    {
        DS.TPropertyTag _FieldTag;
        Object _FieldValue;
        DS.TPropertyTag _ParentFieldTag;
        DS.ObjectProperty _FieldProperty;
        /// <summary>
        /// Raised by the FieldProperty getter when it takes the parent-document branch; until then
        /// it is false unless it was set through the setter.
        /// </summary>
        bool _IsFromParentDocument = false;

        public BinaryGenerator(
            DS.TPropertyTag fieldTag, Object value, DS.TPropertyTag parentFieldTag) :
            base(fieldTag, value, parentFieldTag)
        {
            _FieldTag = fieldTag;
            _FieldValue = value;
            _ParentFieldTag = parentFieldTag;
        }

        public override DS.ObjectProperty FieldProperty
        {
            get
            {
                try
                {
                    if (_FieldValue is string)
                    {
                        // An empty tag means the property has not been built yet; once a tag is
                        // assigned, later reads skip this block and return the cached object.
                        if (PropertyTag.IsEmpty(_FieldProperty.PropertyTag))
                        {
                            _FieldProperty = new DS.ObjectProperty();
                            string valueString = _FieldValue as string;

                            if (valueString.CompareTo("FromParentDocument") == 0)
                            {
                                // Without a parent tag an empty property is returned, the cache
                                // keeps an empty tag, and the flag stays false.
                                if (PropertyTag.IsEmpty(_ParentFieldTag))
                                {
                                    return new DS.ObjectProperty();
                                }

                                _FieldProperty.Value.SetbinVal(new byte[] { 0x01 });
                                _FieldProperty.PropertyTag = _ParentFieldTag;
                                _IsFromParentDocument = true;

                                return _FieldProperty;
                            }


                            // These replacements undo text escapes in this order: the four
                            // characters \r\n become Environment.NewLine, backslash-quote becomes
                            // a quote, and a doubled backslash becomes one. For example the text
                            // a\r\nb is stored as a, a line break and b.
                            valueString = valueString.Replace("\\r\\n", Environment.NewLine);
                            valueString = valueString.Replace("\\\"", "\"");
                            valueString = valueString.Replace("\\\\", "\\");

                            byte[] valueBytes = Encoding.UTF8.GetBytes(valueString);

                            _FieldProperty.Value.SetbinVal(valueBytes);
                            _FieldProperty.PropertyTag = _FieldTag;
                        }
                    }
                    else
                    {
                        // A non-string value, null included, gives an empty property and leaves
                        // the cache as it was.
                        return new DS.ObjectProperty();
                    }
                }
                catch
                { }

                // Exceptions in the block above are swallowed, and whatever _FieldProperty holds
                // at that point is returned.
                return _FieldProperty;
            }
            set
            {
                _FieldProperty = value;
            }
        }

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

        public override string ValueForScript
        {
            get
            {
                string valueString;

                // Only a non-empty string produces text; null, other types and the empty string
                // give an empty string.
                if (_FieldValue != null)
                {
                    if (_FieldValue is string)
                    {
                        valueString = _FieldValue as string;
                        if (!string.IsNullOrEmpty(valueString))
                        {
                            string fieldTag = PropertyTag.ToString(_FieldTag);
                            StringBuilder retValue = new StringBuilder();

                            // The header between the SOH and EOH markers holds the tag and the raw
                            // value as comment lines; the code to run sits between SOD and EOD.
                            retValue.AppendLine("//####SOH####");
                            retValue.AppendLine(string.Format("//FieldTag={0}", fieldTag));


                            if (valueString.CompareTo("FromParentDocument") == 0)
                            {
                                if (PropertyTag.IsEmpty(_ParentFieldTag))
                                {
                                    return "";
                                }
                                string parentFieldTag = PropertyTag.ToString(_ParentFieldTag);

                                retValue.AppendLine("//FieldValue=\"FromParentDocument\"");
                                retValue.AppendLine(string.Format("//ParentFieldTag={0}", parentFieldTag));

                                retValue.AppendLine("//####EOH####");
                                retValue.AppendLine("//####SOD####");

                                // At run time the emitted code looks up the parent property
                                // through _Session and _ParentOID. It copies the bytes into props
                                // only when the lookup returns a result whose first entry carries
                                // the parent tag. Variable names embed the tag text, so two blocks
                                // for one tag in the same script would declare the same names.
                                retValue.AppendLine(string.Format("var _{0}_value = new DS.ObjectProperty();", fieldTag));
                                retValue.AppendLine(string.Format("var _{0}_{1}_parentProps = _Session.ObjectDataManager.GetProperties(_ParentOID, JalmeZo.ApplicationServer.Converters.PropertyTag.FromString(\"{1}\"));",
                                    fieldTag, parentFieldTag));
                                retValue.AppendLine(string.Format("if (_{0}_{1}_parentProps != null && _{0}_{1}_parentProps[0].PropertyTag.IsEquals(JalmeZo.ApplicationServer.Converters.PropertyTag.FromString(\"{1}\")))",
                                    fieldTag, parentFieldTag));
                                retValue.AppendLine("{");
                                retValue.AppendLine(string.Format("\t_{0}_value.Value.SetbinVal(_{0}_{1}_parentProps[0].Value.GetbinVal());", 
                                    fieldTag, parentFieldTag));
                                retValue.AppendLine(string.Format("\t_{0}_value.PropertyTag = ApplicationServer.Converters.PropertyTag.FromString(\"{0}\");", fieldTag));
                                retValue.AppendLine(string.Format("\tprops.Add(_{0}_value);", fieldTag));
                                retValue.AppendLine("}");

                                retValue.AppendLine("//####EOD####");
                                retValue.AppendLine(Environment.NewLine);

                                return retValue.ToString();
                            }

                            // The header shows the value as it was before the replacement below.
                            retValue.AppendLine(string.Format("//FieldValue=\"{0}\"", valueString));

                            // The doubled-backslash text \\r\\n is reduced to \r\n, which the
                            // script's C# compiler reads as a carriage return and line feed inside
                            // the emitted string literal.
                            valueString = valueString.Replace("\\\\r\\\\n", "\\r\\n");

                            retValue.AppendLine("//####EOH####");
                            retValue.AppendLine("//####SOD####");

                            retValue.AppendLine(string.Format("var _{0}_value = new DS.ObjectProperty();", fieldTag));
                            retValue.AppendLine(string.Format("_{0}_value.Value.SetbinVal(Encoding.UTF8.GetBytes(\"{1}\"));", fieldTag, valueString));
                            retValue.AppendLine(string.Format("_{0}_value.PropertyTag = ApplicationServer.Converters.PropertyTag.FromString(\"{0}\");", fieldTag));
                            retValue.AppendLine(string.Format("props.Add(_{0}_value);", fieldTag));

                            retValue.AppendLine("//####EOD####");
                            retValue.AppendLine(Environment.NewLine);

                            return retValue.ToString();
                        }
                    }
                }

                return "";
            }
        }
    }
}
