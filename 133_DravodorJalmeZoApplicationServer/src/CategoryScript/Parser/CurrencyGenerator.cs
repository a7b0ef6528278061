/*
 * Turns one currency field setting into a DS.ObjectProperty or into a fragment of C# script text.
 * A decimal value is stored as an OLE Automation currency integer. The string "FromParentDocument"
 * makes the property carry the parent field tag instead, and any other string or type yields
 * nothing. FieldProperty builds the property and caches it once its tag is set. ValueForScript
 * emits a commented header and code that parses the value back, converts it the same way and adds
 * it to props.
 */
using System;
using System.Linq;
using System.Text;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ApplicationServer.CategoryScript.Parser
{
    class CurrencyGenerator : BaseGenerator
    {
        DS.TPropertyTag _FieldTag;
        Object _FieldValue;
        DS.TPropertyTag _ParentFieldTag;
        DS.ObjectProperty _FieldProperty;
        /// <summary>
        /// Raised by the FieldProperty getter when it takes the parent-document branch; otherwise
        /// it is false unless it was set through the setter.
        /// </summary>
        bool _IsFromParentDocument = false;

        public CurrencyGenerator(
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
                    // An empty tag means nothing has been built yet; once a tag is set, later
                    // reads return the cached property.
                    if (PropertyTag.IsEmpty(_FieldProperty.PropertyTag))
                    {
                        // The cache is replaced before the value is examined, so any branch that
                        // assigns no tag lets the next read start over.
                        _FieldProperty = new DS.ObjectProperty();

                        if (_FieldValue is decimal)
                        {
                            // decimal.ToOACurrency scales by 10,000 into a 64-bit integer, so 12.5
                            // is stored as 125000. A value outside the currency range throws, the
                            // catch below swallows the exception, and the property is returned
                            // with no tag.
                            _FieldProperty.Value.SetcurVal(decimal.ToOACurrency((decimal)_FieldValue));
                            _FieldProperty.PropertyTag = _FieldTag;

                            return _FieldProperty;
                        }

                        if (_FieldValue is string)
                        {
                            // On an exact, case-sensitive match the property gets the parent field
                            // tag with the value 1 and the flag is raised; without a parent tag an
                            // empty property comes back and the flag stays false.
                            if (((string)_FieldValue).CompareTo("FromParentDocument") == 0)
                            {
                                if (PropertyTag.IsEmpty(_ParentFieldTag))
                                {
                                    return new DS.ObjectProperty();
                                }

                                _FieldProperty.Value.SetcurVal(1);
                                _FieldProperty.PropertyTag = _ParentFieldTag;
                                _IsFromParentDocument = true;

                                return _FieldProperty;
                            }
                            else
                            {
                                return new DS.ObjectProperty();
                            }
                        }

                        // Values of any other type, including null, give an empty property.
                        return new DS.ObjectProperty();
                    }
                }
                catch
                { }

                // Exceptions in the block above are swallowed, and the current _FieldProperty is
                // returned.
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
                // A null value gives an empty string.
                if (_FieldValue != null)
                {
                    string fieldTag = PropertyTag.ToString(_FieldTag);
                    StringBuilder retValue = new StringBuilder();

                    retValue.AppendLine("//####SOH####");
                    retValue.AppendLine(string.Format("//FieldTag={0}", fieldTag));

                    if (_FieldValue is decimal)
                    {
                        // The invariant culture keeps the decimal separator a dot whatever the
                        // server culture, so 12.5 is written as 12.5 and read back by the emitted
                        // TryParse with the same culture.
                        string strValue = ((decimal)_FieldValue).ToString(System.Globalization.CultureInfo.InvariantCulture);

                        retValue.AppendLine(string.Format("//FieldValue=\"{0}\"", strValue));
                        retValue.AppendLine("//####EOH####");
                        retValue.AppendLine("//####SOD####");
                        // The temporary name is built from the tag text, like the property
                        // variable, so the names of different fields stay apart within one script.
                        string valuetemp = "_" + fieldTag + "_valuetemp";
                        retValue.AppendLine(string.Format("decimal {0};", valuetemp));
                        // If the emitted parse fails at run time, the braces skip the property and
                        // props gets nothing for this field.
                        retValue.AppendLine(string.Format("if(decimal.TryParse(\"{0}\", System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out {1}))", strValue, valuetemp));
                        retValue.AppendLine("{");
                        retValue.AppendLine(string.Format("\tvar _{0}_value = new DS.ObjectProperty();", fieldTag));
                        // The emitted code applies the same ToOACurrency scaling that
                        // FieldProperty uses.
                        retValue.AppendLine(string.Format("\t_{0}_value.Value.SetcurVal(decimal.ToOACurrency({1}));", fieldTag, valuetemp));
                        retValue.AppendLine(string.Format("\t_{0}_value.PropertyTag = ApplicationServer.Converters.PropertyTag.FromString(\"{0}\");", fieldTag));
                        retValue.AppendLine(string.Format("\tprops.Add(_{0}_value);", fieldTag));
                        retValue.AppendLine("}");

                        retValue.AppendLine("//####EOD####");
                        retValue.AppendLine(Environment.NewLine);

                        return retValue.ToString();
                    }

                    if (_FieldValue is string)
                    {
                        if (((string)_FieldValue).CompareTo("FromParentDocument") == 0)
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

                            retValue.AppendLine(string.Format("var _{0}_value = new DS.ObjectProperty();", fieldTag));
                            // At run time the emitted code copies the parent's currency value only
                            // when the lookup returns a result whose first entry carries the
                            // parent tag; otherwise props is left unchanged.
                            retValue.AppendLine(string.Format("var _{0}_{1}_parentProps = _Session.ObjectDataManager.GetProperties(_ParentOID, JalmeZo.ApplicationServer.Converters.PropertyTag.FromString(\"{1}\"));",
                                fieldTag, parentFieldTag));
                            retValue.AppendLine(string.Format("if (_{0}_{1}_parentProps != null && _{0}_{1}_parentProps[0].PropertyTag.IsEquals(JalmeZo.ApplicationServer.Converters.PropertyTag.FromString(\"{1}\")))",
                               fieldTag, parentFieldTag));
                            retValue.AppendLine("{");
                            retValue.AppendLine(string.Format("\t_{0}_value.Value.SetcurVal(_{0}_{1}_parentProps[0].Value.GetcurVal());", fieldTag, parentFieldTag));
                            retValue.AppendLine(string.Format("\t_{0}_value.PropertyTag = ApplicationServer.Converters.PropertyTag.FromString(\"{0}\");", fieldTag));
                            retValue.AppendLine(string.Format("\tprops.Add(_{0}_value);", fieldTag));
                            retValue.AppendLine("}");

                            retValue.AppendLine("//####EOD####");
                            retValue.AppendLine(Environment.NewLine);

                            return retValue.ToString();
                        }
                        else return "";
                    }

                    // A value that is neither decimal nor string produces no script text.
                    return "";
                }

                return "";
            }
        }
    }
}
