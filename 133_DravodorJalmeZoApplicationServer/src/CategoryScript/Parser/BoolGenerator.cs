/*
 * Turns one boolean field setting into a DS.ObjectProperty or into a fragment of C# script text. A
 * bool value is stored directly. The string "FromParentDocument" makes the property carry the
 * parent field tag instead, and any other string or type yields nothing. FieldProperty builds the
 * property and caches it once its tag is set. ValueForScript emits a commented header followed by
 * code that sets the value and adds it to props.
 */
using System;
using System.Text;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ApplicationServer.CategoryScript.Parser
{
    class BoolGenerator : BaseGenerator
    {
        DS.TPropertyTag _FieldTag;
        Object _FieldValue;
        DS.TPropertyTag _ParentFieldTag;
        DS.ObjectProperty _FieldProperty;
        /// <summary>
        /// Raised by the FieldProperty getter when it takes the parent-document branch; before that
        /// it is false unless it was set through the setter.
        /// </summary>
        bool _IsFromParentDocument = false;

        public BoolGenerator(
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
                    // An empty tag means nothing has been built yet; once a tag is assigned, later
                    // reads return the cached property without rechecking the value.
                    if (PropertyTag.IsEmpty(_FieldProperty.PropertyTag))
                    {
                        // The cache is replaced before the type is checked, so an unsupported
                        // value leaves it with an empty tag and the next read tries again.
                        _FieldProperty = new DS.ObjectProperty();

                        if (_FieldValue is bool)
                        {
                            _FieldProperty.Value.SetbVal((bool)_FieldValue);
                            _FieldProperty.PropertyTag = _FieldTag;

                            return _FieldProperty;
                        }

                        if (_FieldValue is string)
                        {
                            // The match is exact and case-sensitive. On a match the property gets
                            // the parent field tag with the value true and the flag is raised;
                            // without a parent tag an empty property comes back and the flag stays
                            // false.
                            if (((string)_FieldValue).CompareTo("FromParentDocument") == 0)
                            {
                                if (PropertyTag.IsEmpty(_ParentFieldTag))
                                {
                                    return new DS.ObjectProperty();
                                }

                                _FieldProperty.Value.SetbVal(true);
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

                    if (_FieldValue is bool)
                    {
                        // bool.ToString yields True or False, which Convert.ToBoolean in the
                        // emitted code parses back; for example true is written as
                        // Convert.ToBoolean("True").
                        string strValue = ((bool)_FieldValue).ToString(System.Globalization.CultureInfo.InvariantCulture);

                        retValue.AppendLine(string.Format("//FieldValue=\"{0}\"", strValue));
                        // The tag and value lines sit between the SOH and EOH markers as comments,
                        // and the code to run follows between SOD and EOD.
                        retValue.AppendLine("//####EOH####");
                        retValue.AppendLine("//####SOD####");
                        retValue.AppendLine(string.Format("var _{0}_value = new DS.ObjectProperty();", fieldTag));
                        retValue.AppendLine(string.Format("_{0}_value.Value.SetbVal(Convert.ToBoolean(\"{1}\"));", fieldTag, strValue));
                        retValue.AppendLine(string.Format("_{0}_value.PropertyTag = ApplicationServer.Converters.PropertyTag.FromString(\"{0}\");", fieldTag));
                        retValue.AppendLine(string.Format("props.Add(_{0}_value);", fieldTag));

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
                            // At run time the emitted code copies the parent's boolean only when
                            // the lookup returns a result whose first entry carries the parent
                            // tag. Otherwise props is left unchanged. Variable names embed the tag
                            // text, so each tag needs its own block.
                            retValue.AppendLine(string.Format("var _{0}_{1}_parentProps = _Session.ObjectDataManager.GetProperties(_ParentOID, JalmeZo.ApplicationServer.Converters.PropertyTag.FromString(\"{1}\"));",
                                fieldTag, parentFieldTag));
                            retValue.AppendLine(string.Format("if (_{0}_{1}_parentProps != null && _{0}_{1}_parentProps[0].PropertyTag.IsEquals(JalmeZo.ApplicationServer.Converters.PropertyTag.FromString(\"{1}\")))",
                               fieldTag, parentFieldTag));
                            retValue.AppendLine("{");
                            retValue.AppendLine(string.Format("\t_{0}_value.Value.SetbVal(_{0}_{1}_parentProps[0].Value.GetbVal());", fieldTag, parentFieldTag));
                            retValue.AppendLine(string.Format("\t_{0}_value.PropertyTag = ApplicationServer.Converters.PropertyTag.FromString(\"{0}\");", fieldTag));
                            retValue.AppendLine(string.Format("\tprops.Add(_{0}_value);", fieldTag));
                            retValue.AppendLine("}");

                            retValue.AppendLine("//####EOD####");
                            retValue.AppendLine(Environment.NewLine);

                            return retValue.ToString();
                        }
                        else return "";
                    }

                    // A value that is neither bool nor string produces no script text.
                    return "";
                }

                return "";
            }
        }
    }
}
