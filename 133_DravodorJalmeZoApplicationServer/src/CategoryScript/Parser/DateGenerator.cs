/*
 * Turns one date or time field setting into a DS.ObjectProperty holding a Windows file time, or
 * into C# script text that builds the same property when the script runs. The accepted values are
 * a DateTime, the strings "Now" and "Today", and "FromParentDocument", which makes the property
 * carry the parent field tag. The format code from the constructor decides, on every path but the
 * parent one, whether conversion uses ToFileTimeUtc or ToUniversalTime followed by ToFileTime.
 * FieldProperty records which string it met in the three flags and caches its result once a tag is
 * set. ValueForScript emits a commented header and a code block that adds the property to props.
 */
using System;
using System.Text;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ApplicationServer.CategoryScript.Parser
{
    class DateGenerator : BaseGenerator
    {
        DS.TPropertyTag _FieldTag;
        Object _FieldValue;
        /// <summary>
        /// Compared only against the three UTC members of AttributeFormat; any other value takes
        /// the non-UTC conversion.
        /// </summary>
        int _Format;
        DS.TPropertyTag _ParentFieldTag;
        DS.ObjectProperty _FieldProperty;
        /// <summary>
        /// These three flags are raised by the FieldProperty getter when it takes the matching
        /// branch. Before the first read they stay false unless they were set through the setters.
        /// </summary>
        bool _IsDateNow = false;
        bool _IsDateToday = false;
        bool _IsFromParentDocument = false;

        public DateGenerator(
            DS.TPropertyTag fieldTag, Object value, int format, DS.TPropertyTag parentFieldTag)
            : base(fieldTag, value, parentFieldTag)
        {
            _FieldTag = fieldTag;
            _FieldValue = value;
            _Format = format;
            _ParentFieldTag = parentFieldTag;
        }

        public override DS.ObjectProperty FieldProperty
        {
            get
            {
                try
                {
                    // Once the tag is set, later reads return the cached property, so for Now and
                    // Today the time is fixed at the first read.
                    if (PropertyTag.IsEmpty(_FieldProperty.PropertyTag))
                    {
                        // Replaced before the value is examined; if no branch assigns a tag, the
                        // next read builds the property again.
                        _FieldProperty = new DS.ObjectProperty();

                        if (_FieldValue is DateTime)
                        {
                            DateTime dateTime = (DateTime)_FieldValue;
                            long longValue;

                            // The three UTC formats take ToFileTimeUtc directly. Every other
                            // format value converts to universal time first and then calls
                            // ToFileTime.
                            if (_Format == (int)ObjectDataManagment.Categories.AttributeFormat.DateUTC ||
                                _Format == (int)ObjectDataManagment.Categories.AttributeFormat.DateTimeUTC ||
                                _Format == (int)ObjectDataManagment.Categories.AttributeFormat.TimeUTC)
                            {
                                longValue = dateTime.ToFileTimeUtc();
                            }
                            else
                            {
                                // For a value whose Kind is Unspecified the two paths differ:
                                // ToFileTimeUtc reads it as UTC, while ToUniversalTime reads it as
                                // local time and shifts it by the local offset.
                                longValue = ((DateTime)dateTime.ToUniversalTime()).ToFileTime();
                            }

                            // SettVal receives the file time, a count of 100-nanosecond intervals
                            // from the Windows file time epoch.
                            _FieldProperty.Value.SettVal(longValue);
                            _FieldProperty.PropertyTag = _FieldTag;

                            return _FieldProperty;
                        }

                        if (_FieldValue is string)
                        {
                            string valueString = (string)_FieldValue;

                            // string.Compare here is case-sensitive, so only the exact words Now
                            // and Today match; the clock is read when this getter runs.
                            if (string.Compare(valueString, "Now") == 0)
                            {
                                _IsDateNow = true;

                                long longValue;

                                // DateTime.Now has Kind Local, so both branches convert it to UTC
                                // and give the same file time.
                                if (_Format == (int)ObjectDataManagment.Categories.AttributeFormat.DateUTC ||
                                    _Format == (int)ObjectDataManagment.Categories.AttributeFormat.DateTimeUTC ||
                                    _Format == (int)ObjectDataManagment.Categories.AttributeFormat.TimeUTC)
                                {
                                    longValue = DateTime.Now.ToFileTimeUtc();
                                }
                                else
                                {
                                    longValue = ((DateTime)DateTime.Now.ToUniversalTime()).ToFileTime();
                                }

                                _FieldProperty.Value.SettVal(longValue);
                                _FieldProperty.PropertyTag = _FieldTag;

                                return _FieldProperty;
                            }

                            if (string.Compare(valueString, "Today") == 0)
                            {
                                _IsDateToday = true;

                                long longValue;

                                // DateTime.Today is local midnight with Kind Local, so either
                                // branch turns local midnight into its UTC file time.
                                if (_Format == (int)ObjectDataManagment.Categories.AttributeFormat.DateUTC ||
                                    _Format == (int)ObjectDataManagment.Categories.AttributeFormat.DateTimeUTC ||
                                    _Format == (int)ObjectDataManagment.Categories.AttributeFormat.TimeUTC)
                                {
                                    longValue = DateTime.Today.ToFileTimeUtc();
                                }
                                else
                                {
                                    longValue = ((DateTime)DateTime.Today.ToUniversalTime()).ToFileTime();
                                }

                                _FieldProperty.Value.SettVal(longValue);
                                _FieldProperty.PropertyTag = _FieldTag;

                                return _FieldProperty;
                            }

                            if (string.Compare(valueString, "FromParentDocument") == 0)
                            {
                                if (PropertyTag.IsEmpty(_ParentFieldTag))
                                {
                                    // Without a parent tag nothing is built, and the flag stays
                                    // false.
                                    return new DS.ObjectProperty();
                                }

                                // Unlike the other branches, this one ignores the format and
                                // always stores the current time with ToFileTimeUtc, together with
                                // the parent tag.
                                _FieldProperty.Value.SettVal(DateTime.Now.ToFileTimeUtc());
                                _FieldProperty.PropertyTag = _ParentFieldTag;
                                _IsFromParentDocument = true;

                                return _FieldProperty;
                            }

                            // Any other string gives an empty property, and any other type,
                            // including null, reaches the return below with the same result.
                            return new DS.ObjectProperty();
                        }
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

        /// <summary>
        /// These overrides read this class's own fields, so the base class flags are not used
        /// through them.
        /// </summary>
        public override bool IsDateNow
        {
            get
            {
                return _IsDateNow;
            }
            set
            {
                _IsDateNow = value;
            }
        }

        public override bool IsDateToday
        {
            get
            {
                return _IsDateToday;
            }
            set
            {
                _IsDateToday = value;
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
                string retValue;

                // A null value gives an empty string.
                if (_FieldValue != null)
                {
                    string fieldTag = PropertyTag.ToString(_FieldTag);
                    string strValue = string.Empty;
                    if (_FieldValue is DateTime)
                    {
                        DateTime dt = (DateTime)_FieldValue;
                        // Milliseconds are lost in this text form. The script gets back a value
                        // with whole seconds only, and its kind is restored by the parse styles.
                        strValue = dt.ToString("dd.MM.yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                        string parseStyles = "System.Globalization.DateTimeStyles.None";
                        // Local values are parsed with AssumeLocal and come back Local. Utc values
                        // are parsed with AssumeUniversal and AdjustToUniversal and come back Utc.
                        // Unspecified values are parsed with None and stay Unspecified.
                        if (dt.Kind == DateTimeKind.Local)
                            parseStyles = "System.Globalization.DateTimeStyles.AssumeLocal";
                        else if (dt.Kind == DateTimeKind.Utc)
                            parseStyles = "System.Globalization.DateTimeStyles.AssumeUniversal | System.Globalization.DateTimeStyles.AdjustToUniversal";

                        System.Text.StringBuilder retValueSB = new System.Text.StringBuilder();

                        retValueSB.AppendLine("//####SOH####");
                        retValueSB.AppendLine(string.Format("//FieldTag={0}", fieldTag));
                        retValueSB.AppendLine(string.Format("//FieldValue=\"{0}\"", strValue));
                        retValueSB.AppendLine("//####EOH####");
                        retValueSB.AppendLine("//####SOD####");
                        // The temporary name embeds the tag text, like the property variable, so
                        // each field's names stay apart in one script.
                        string valuetemp = "_" + fieldTag + "_valuetemp";
                        retValueSB.AppendLine(string.Format("DateTime {0};", valuetemp));
                        // The format string must match the one used for strValue above; if the
                        // emitted parse fails, the block adds nothing to props.
                        retValueSB.AppendLine(string.Format("if (DateTime.TryParseExact(\"{0}\", \"dd.MM.yyyy HH:mm:ss\", System.Globalization.CultureInfo.InvariantCulture, {2}, out {1}))", strValue, valuetemp, parseStyles));
                        retValueSB.AppendLine("{");
                        retValueSB.AppendLine(string.Format("\tvar _{0}_value = new DS.ObjectProperty();", fieldTag));
                        // The emitted conversion follows the same format rule as FieldProperty,
                        // applied to the parsed value when the script runs.
                        if (_Format == (int)ObjectDataManagment.Categories.AttributeFormat.DateUTC ||
                            _Format == (int)ObjectDataManagment.Categories.AttributeFormat.DateTimeUTC ||
                            _Format == (int)ObjectDataManagment.Categories.AttributeFormat.TimeUTC)
                        {
                            retValueSB.AppendLine(string.Format("\t_{0}_value.Value.SettVal({1}.ToFileTimeUtc());", fieldTag, valuetemp));
                        }
                        else
                        {
                            retValueSB.AppendLine(string.Format("\t_{0}_value.Value.SettVal({1}.ToUniversalTime().ToFileTime());", fieldTag, valuetemp));
                        }
                        retValueSB.AppendLine(string.Format("\t_{0}_value.PropertyTag = ApplicationServer.Converters.PropertyTag.FromString(\"{0}\");", fieldTag));
                        retValueSB.AppendLine(string.Format("\tprops.Add(_{0}_value);", fieldTag));
                        retValueSB.AppendLine("}");

                        retValueSB.AppendLine("//####EOD####");
                        retValueSB.AppendLine(Environment.NewLine);

                        retValue = retValueSB.ToString();

                        return retValue;
                    }

                    if (_FieldValue is string)
                    {
                        System.Text.StringBuilder retValueSB = new System.Text.StringBuilder();

                        retValueSB.AppendLine("//####SOH####");
                        retValueSB.AppendLine(string.Format("//FieldTag={0}", fieldTag));

                        strValue = (string)_FieldValue;

                        // The parent branch is checked first, and without a parent tag it yields
                        // no text.
                        if (strValue.CompareTo("FromParentDocument") == 0)
                        {
                            if (PropertyTag.IsEmpty(_ParentFieldTag))
                            {
                                return "";
                            }
                            string parentFieldTag = PropertyTag.ToString(_ParentFieldTag);

                            retValueSB.AppendLine("//FieldValue=\"FromParentDocument\"");
                            retValueSB.AppendLine(string.Format("//ParentFieldTag={0}", parentFieldTag));

                            retValueSB.AppendLine("//####EOH####");
                            retValueSB.AppendLine("//####SOD####");

                            retValueSB.AppendLine(string.Format("var _{0}_value = new DS.ObjectProperty();", fieldTag));
                            // At run time the emitted code copies the parent's file time only when
                            // the lookup returns a result whose first entry carries the parent
                            // tag; otherwise props is left unchanged.
                            retValueSB.AppendLine(string.Format("var _{0}_{1}_parentProps = _Session.ObjectDataManager.GetProperties(_ParentOID, JalmeZo.ApplicationServer.Converters.PropertyTag.FromString(\"{1}\"));",
                                fieldTag, parentFieldTag));
                            retValueSB.AppendLine(string.Format("if (_{0}_{1}_parentProps != null && _{0}_{1}_parentProps[0].PropertyTag.IsEquals(JalmeZo.ApplicationServer.Converters.PropertyTag.FromString(\"{1}\")))",
                               fieldTag, parentFieldTag));
                            retValueSB.AppendLine("{");
                            retValueSB.AppendLine(string.Format("\t_{0}_value.Value.SettVal(_{0}_{1}_parentProps[0].Value.GettVal());", fieldTag, parentFieldTag));
                            retValueSB.AppendLine(string.Format("\t_{0}_value.PropertyTag = ApplicationServer.Converters.PropertyTag.FromString(\"{0}\");", fieldTag));
                            retValueSB.AppendLine(string.Format("\tprops.Add(_{0}_value);", fieldTag));
                            retValueSB.AppendLine("}");

                            retValueSB.AppendLine("//####EOD####");
                            retValueSB.AppendLine(Environment.NewLine);

                            retValue = retValueSB.ToString();

                            return retValue;
                        }

                        // Stays empty unless the value is Now or Today. In those cases the emitted
                        // line reads the clock when the script runs, not when this text is built.
                        string setValueLine = string.Empty;

                        if (strValue.CompareTo("Now") == 0)
                        {
                            if (_Format == (int)ObjectDataManagment.Categories.AttributeFormat.DateUTC ||
                                _Format == (int)ObjectDataManagment.Categories.AttributeFormat.DateTimeUTC ||
                                _Format == (int)ObjectDataManagment.Categories.AttributeFormat.TimeUTC)
                            {
                                setValueLine = string.Format("_{0}_value.Value.SettVal(DateTime.Now.ToFileTimeUtc());", fieldTag);
                            }
                            else
                            {
                                setValueLine = string.Format("_{0}_value.Value.SettVal(DateTime.Now.ToUniversalTime().ToFileTime());", fieldTag);
                            }
                        }

                        if (strValue.CompareTo("Today") == 0)
                        {
                            if (_Format == (int)ObjectDataManagment.Categories.AttributeFormat.DateUTC ||
                                _Format == (int)ObjectDataManagment.Categories.AttributeFormat.DateTimeUTC ||
                                _Format == (int)ObjectDataManagment.Categories.AttributeFormat.TimeUTC)
                            {
                                setValueLine = string.Format("_{0}_value.Value.SettVal(DateTime.Today.ToFileTimeUtc());", fieldTag);
                            }
                            else
                            {
                                setValueLine = string.Format("_{0}_value.Value.SettVal(DateTime.Today.ToUniversalTime().ToFileTime());", fieldTag);
                            }
                        }

                        // Any other string produces no script text.
                        if (string.IsNullOrEmpty(setValueLine))
                        {
                            return "";
                        }

                        // This block has no parse step, so unlike the DateTime branch it is not
                        // wrapped in an if.
                        retValueSB.AppendLine(string.Format("//FieldValue=\"{0}\"", strValue));
                        retValueSB.AppendLine("//####EOH####");
                        retValueSB.AppendLine("//####SOD####");
                        retValueSB.AppendLine(string.Format("var _{0}_value = new DS.ObjectProperty();", fieldTag));
                        retValueSB.AppendLine(setValueLine);
                        retValueSB.AppendLine(string.Format("_{0}_value.PropertyTag = ApplicationServer.Converters.PropertyTag.FromString(\"{0}\");", fieldTag));
                        retValueSB.AppendLine(string.Format("props.Add(_{0}_value);", fieldTag));
                        retValueSB.AppendLine("//####EOD####");
                        retValueSB.AppendLine(Environment.NewLine);


                        retValue = retValueSB.ToString();

                        return retValue;
                    }
                    // A value that is neither DateTime nor string produces no script text.
                    return "";
                }

                return "";
            }
        }
    }
}
