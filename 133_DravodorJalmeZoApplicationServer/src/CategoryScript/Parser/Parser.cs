/*
 * Reads a category script from an attachment's binary data and turns each header in its big block
 * into a typed generator; StringGenerator writes such header-and-code blocks back out. Parce scans
 * the lines with two flags and collects the lines between the start and end header markers. It
 * then reads the field tag, the quoted field value and an optional parent field tag from the first
 * three header lines and dispatches on the tag's type code. CreateBaseGenerator does the same type
 * dispatch for values that are already typed. StringGenerator builds its property lazily and emits
 * its own block in the format Parce reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using DS;
using OID = DS.OID;

namespace Dravodor.JalmeZo.ApplicationServer.CategoryScript.Parser
{
    /// <summary>
    /// Holds no state; both methods dispatch on the property type code and must agree on which code
    /// maps to which generator, so a new code needs a case in both switches.
    /// </summary>
    public static class Parser
    {

        /// <summary>
        /// Returns null when the script has no complete header, otherwise one generator per usable
        /// header in file order. A header produces nothing if its tag fails to convert, it has
        /// fewer than two lines, its value lacks two quotes, its type code is unknown or its typed
        /// value does not parse. The stream and its reader are disposed when the method ends, also
        /// on an exception.
        /// </summary>
        public static BaseGenerator[] Parce(ISession userSession, OID attachOID)
        {            
            // The attachment data is opened in read mode, and StreamReader decodes it as UTF-8
            // unless a byte order mark says otherwise.
            using (StreamEx reader = userSession.ObjectDataManager.UpdateBinaryStream(attachOID,
                Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_DATA_BIN,
                ObjectDataManagment.BinaryStreamAccessMode.Read))
            using (StreamReader sr = new StreamReader(reader))
            {
                string line = sr.ReadLine();
                List<string[]> headerList = new List<string[]>();
                List<string> lines = new List<string>();
                // isBigBlock turns true once at the big block marker and never goes back.
                // isInHeaderBlock turns true at each start-of-header marker and false at its end
                // marker, so lines between headers, such as the code sections, are skipped.
                bool isBigBlock = false;
                bool isInHeaderBlock = false;
                while (line != null)
                {
                    if (!isBigBlock)
                    {
                        // Everything before the big block marker is ignored, and the marker line
                        // itself is not kept.
                        if (!line.Contains("//####BIG BLOCK####"))
                        {
                            line = sr.ReadLine();
                            continue;                            
                        }
                        isBigBlock = true;
                        line = sr.ReadLine();
                        continue;
                    }
                    else if (!isInHeaderBlock)
                    {
                        // Outside a header only the start marker matters; the end-of-big-block
                        // marker is not tested here, so it is passed over like any other line.
                        if (!line.Contains("//####SOH####"))
                        {
                            line = sr.ReadLine();
                            continue;
                        }
                        isInHeaderBlock = true;
                        line = sr.ReadLine();
                        continue;
                    }
                    // Closing a header stores its lines as one array and starts a fresh list, so
                    // lines never carry over from one header into the next.
                    if (line.Contains("//####EOH####"))
                    {
                        headerList.Add(lines.ToArray());
                        lines=new List<string>();
                        line = sr.ReadLine();
                        isInHeaderBlock = false;
                        continue;
                    }
                    lines.Add(line);
                    line = sr.ReadLine();
                    // The end marker is checked only right after a header line is stored; reaching
                    // it or the end of the stream stops reading, and a header still open at that
                    // point is not added to headerList.
                    if (line == null || line.Contains("//####EOF BIG BLOCK####"))
                    {
                        // Пришли в конец большого блока и выходим из цикла
                        break;
                    }
                }
                // An empty result is returned as null, not as an empty array, so callers must test
                // for null.
                if (headerList == null || headerList.Count == 0)
                {
                    return null;
                }
                List<BaseGenerator> baseGenerators = new List<BaseGenerator>();
                // Теперь есть коллекция заголовков, можно обработать каждый и получить теги атрибутов
                for (int i = 0; i < headerList.Count; i++)
                {
                    int num = headerList[i][0].IndexOf('=');
                    string tstr1 = headerList[i][0].Substring(num + 1);                    
                    DS.TPropertyTag tag;
                    // A tag that fails to convert skips the header silently.
                    try
                    {
                        tag = Converters.PropertyTag.FromString(tstr1);
                    }
                    catch
                    {
                        continue;
                    }

                    if (headerList[i].Length < 2)
                    {
                        continue;
                    }
                    num = headerList[i][1].IndexOf('"');
                    var end = headerList[i][1].LastIndexOf('"');
                    num++;
                    var length = end - num;
                    // No quote gives num 0 and end -1, and a single quote gives end one less than
                    // num, so both give a negative length and skip the header.
                    if (length < 0)
                    {
                        continue;
                    }
                    string fieldValue = headerList[i][1].Substring(num, length);

                    DS.TPropertyTag parentFieldTag = Converters.PropertyTag.Empty;
                    try
                    {
                        num = headerList[i][2].IndexOf('=');
                        parentFieldTag = Converters.PropertyTag.FromString(headerList[i][2].Substring(num+1));                        
                    }
                    catch
                    {
                    }
                    
                    short pType = tag.Type;

                    // Each type code gets a generator of the matching kind; a code with no case
                    // falls out of the switch and its header yields nothing.
                    switch (pType)
                    {
                        case 7936:
                            {
                                // The FromParentDocument keyword keeps the text and the parent tag
                                // so the value can be resolved from the parent later; any other
                                // value is read as a list of OIDs and gets an empty parent tag.
                                if (fieldValue.CompareTo("FromParentDocument") == 0)
                                {
                                    MVOIDGenerator gen = new MVOIDGenerator(tag, fieldValue, parentFieldTag);
                                    baseGenerators.Add(gen);                                    
                                }
                                else
                                {
                                    // OIDs are separated by ';', so a;b gives two parts; a part
                                    // that fails to convert is dropped alone, so the generator can
                                    // hold fewer OIDs than there were parts.
                                    string[] oidsStr = fieldValue.Split(new char[] { ';' });
                                    if (oidsStr == null || oidsStr.Length == 0)
                                    {

                                        continue;
                                    }
                                    List<OID> oids=new List<OID>();
                                    for (int j = 0; j < oidsStr.Length; j++)
                                    {
                                        try
                                        {
                                            OID oid = Converters.OID.FromString((oidsStr[j]));
                                            oids.Add(oid);
                                        }
                                        catch
                                        { }
                                    }
                                    MVOIDGenerator gen = new MVOIDGenerator(tag, oids.ToArray(), Converters.PropertyTag.Empty);
                                    baseGenerators.Add(gen);                                    
                                }                                                                
                            }
                            break;
                        case 3840:
                            {
                                // These four keywords are passed on as text with the session and
                                // the parent tag; any other value must convert to a single OID.
                                if (fieldValue.CompareTo("currentUser") == 0 || fieldValue.CompareTo("currentDepartment") == 0 || fieldValue.CompareTo("LinkToTheParentDocument") == 0 || fieldValue.CompareTo("FromParentDocument") == 0)
                                {
                                    // CS значения проставляются на сервере
                                    OIDGenerator gen = new OIDGenerator(tag, fieldValue, userSession, parentFieldTag);
                                    baseGenerators.Add(gen);                                    
                                }
                                else
                                {
                                    // Unlike the OID list above, this conversion has no try block,
                                    // so an exception from it leaves Parce instead of skipping the
                                    // header.
                                    OIDGenerator gen = new OIDGenerator(tag, Converters.OID.FromString(fieldValue), userSession, Converters.PropertyTag.Empty);
                                    baseGenerators.Add(gen);                                    
                                }                                                                
                            }
                            break;
                        case 3:
                            {
                                // Codes 3, 2, 20 and 5 follow one pattern: the keyword keeps its
                                // text and the parent tag, and anything else is parsed into the
                                // matching numeric type with an empty parent tag.
                                if (fieldValue.CompareTo("FromParentDocument") == 0)
                                {
                                    NumericGenerator gen = new NumericGenerator(tag, fieldValue, parentFieldTag);
                                    baseGenerators.Add(gen);                                    
                                }
                                else
                                {
                                    int numValue;
                                    // NumberStyles.Any with the invariant culture accepts
                                    // surrounding spaces, a sign and thousands separators, so "
                                    // 1,234 " gives 1234; a value with a fraction, such as 1.5,
                                    // fails and skips the header.
                                    if (!int.TryParse(fieldValue, System.Globalization.NumberStyles.Any,
                                        System.Globalization.CultureInfo.InvariantCulture, out numValue))
                                    {
                                        continue;
                                    }
                                    NumericGenerator gen = new NumericGenerator(tag, numValue, Converters.PropertyTag.Empty);
                                    baseGenerators.Add(gen);                                    
                                }                                                                
                            }
                            break;
                        case 2:
                            {
                                if (fieldValue.CompareTo("FromParentDocument") == 0)
                                {
                                    NumericGenerator gen = new NumericGenerator(tag, fieldValue, parentFieldTag);
                                    baseGenerators.Add(gen);                                    
                                }
                                else
                                {
                                    short numValue;
                                    // short accepts only -32768 to 32767, so 40000 fails and the
                                    // header is skipped.
                                    if (!short.TryParse(fieldValue, System.Globalization.NumberStyles.Any,
                                        System.Globalization.CultureInfo.InvariantCulture, out numValue))
                                    {
                                        continue;
                                    }
                                    NumericGenerator gen = new NumericGenerator(tag, numValue, Converters.PropertyTag.Empty);
                                    baseGenerators.Add(gen);                                    
                                }                                                                
                            }
                            break;
                        case 20:
                            {
                                if (fieldValue.CompareTo("FromParentDocument") == 0)
                                {
                                    NumericGenerator gen = new NumericGenerator(tag, fieldValue, parentFieldTag);
                                    baseGenerators.Add(gen);                                    
                                }
                                else
                                {
                                    long numValue;
                                    // long allows the widest whole-number range of the four
                                    // numeric cases; text beyond it fails and skips the header.
                                    if (!long.TryParse(fieldValue, System.Globalization.NumberStyles.Any,
                                        System.Globalization.CultureInfo.InvariantCulture, out numValue))
                                    {
                                        continue;
                                    }
                                    NumericGenerator gen = new NumericGenerator(tag, numValue, Converters.PropertyTag.Empty);
                                    baseGenerators.Add(gen);                                    
                                }                                                                
                            }
                            break;
                        case 5:
                            {
                                if (fieldValue.CompareTo("FromParentDocument") == 0)
                                {
                                    NumericGenerator gen = new NumericGenerator(tag, fieldValue, parentFieldTag);
                                    baseGenerators.Add(gen);                                    
                                }
                                else
                                {
                                    double numValue;
                                    // The invariant culture makes '.' the decimal point whatever
                                    // the server's culture, so 1.5 parses as one and a half.
                                    if (!double.TryParse(fieldValue, System.Globalization.NumberStyles.Any,
                                        System.Globalization.CultureInfo.InvariantCulture, out numValue))
                                    {
                                        continue;
                                    }
                                    NumericGenerator gen = new NumericGenerator(tag, numValue, Converters.PropertyTag.Empty);
                                    baseGenerators.Add(gen);                                    
                                }                                                                
                            }
                            break;
                        case 6:
                            {
                                if (fieldValue.CompareTo("FromParentDocument") == 0)
                                {
                                    CurrencyGenerator gen = new CurrencyGenerator(tag, fieldValue, parentFieldTag);
                                    baseGenerators.Add(gen);                                    
                                }
                                else
                                {
                                    decimal numValue;
                                    // Currency values are parsed as decimal, so they keep exact
                                    // decimal digits, and go to CurrencyGenerator.
                                    if (!decimal.TryParse(fieldValue, System.Globalization.NumberStyles.Any,
                                        System.Globalization.CultureInfo.InvariantCulture, out numValue))
                                    {
                                        continue;
                                    }
                                    CurrencyGenerator gen = new CurrencyGenerator(tag, numValue, Converters.PropertyTag.Empty);
                                    baseGenerators.Add(gen);                                    
                                }                                                                
                            }
                            break;
                        case 11:
                            {
                                if (fieldValue.CompareTo("FromParentDocument") == 0)
                                {
                                    BoolGenerator gen = new BoolGenerator(tag, fieldValue, parentFieldTag);
                                    baseGenerators.Add(gen);                                    
                                }
                                else
                                {
                                    bool boolValue;
                                    // bool.TryParse accepts only True or False in any letter case,
                                    // with surrounding spaces, so 1 or yes skip the header.
                                    if (!bool.TryParse(fieldValue, out boolValue))
                                    {
                                        continue;
                                    }
                                    BoolGenerator gen = new BoolGenerator(tag, boolValue, Converters.PropertyTag.Empty);
                                    baseGenerators.Add(gen);                                    
                                }                                                                
                            }
                            break;
                        case 30:
                        // String codes 30 and 4126 pass the raw text and the parent tag as they
                        // are; the keyword check and the unescaping happen inside
                        // StringGenerator.FieldProperty.
                        case 4126:
                            {
                                StringGenerator gen = new StringGenerator(tag, fieldValue, parentFieldTag);
                                baseGenerators.Add(gen);
                            }
                            break;
                        case 64:
                            {
                                DateTime dt;
                                // The date must match two-digit day and month, four-digit year and
                                // 24-hour time exactly. On success the DateTime is used without a
                                // parent tag, otherwise the raw text, such as the keyword, goes on
                                // with the parent tag; both pass -1 as the format.
                                if (DateTime.TryParseExact(fieldValue, "dd.MM.yyyy HH:mm:ss",
                                    System.Globalization.CultureInfo.InvariantCulture,
                                    System.Globalization.DateTimeStyles.None, out dt))
                                {
                                    DateGenerator gen = new DateGenerator(tag, dt, -1, Converters.PropertyTag.Empty);                                    
                                    baseGenerators.Add(gen);
                                }
                                else
                                {
                                    DateGenerator gen = new DateGenerator(tag, fieldValue, -1, parentFieldTag);
                                    baseGenerators.Add(gen);                                    
                                }                                
                            }
                            break;
                        case 258:
                            {
                                // Binary values are passed on as the raw header text with the
                                // parent tag.
                                BinaryGenerator gen = new BinaryGenerator(tag, fieldValue, parentFieldTag);
                                baseGenerators.Add(gen);                                                                
                            }
                            break;
                    }
                }
                return baseGenerators.ToArray();
            }                        
        }

        /// <summary>
        /// Builds one generator from a value that is already typed, with the same code-to-generator
        /// mapping as Parce, where 2, 3, 5 and 20 share one case. format reaches only
        /// DateGenerator, and an unknown type code returns null.
        /// </summary>
        public static BaseGenerator CreateBaseGenerator(ISession userSession, TPropertyTag tag, object value, int format, TPropertyTag parentAttributeTag)
        {
            BaseGenerator generator=null;
            switch (tag.Type)
            {
                case 7936:
                    generator = new MVOIDGenerator(tag, value, parentAttributeTag);
                    break;
                case 3840:
                    // Only the OID generator receives the session.
                    generator = new OIDGenerator(tag, value, userSession, parentAttributeTag);
                    break;
                case 2:
                case 3:
                case 5:
                case 20:
                    generator = new NumericGenerator(tag, value, parentAttributeTag);
                    break;
                case 6:
                    generator = new CurrencyGenerator(tag, value, parentAttributeTag);
                    break;
                case 11:
                    generator = new BoolGenerator(tag, value, parentAttributeTag);
                    break;
                case 30:
                case 4126:
                    generator = new StringGenerator(tag, value, parentAttributeTag);
                    break;
                case 64:
                    generator = new DateGenerator(tag, value, format, parentAttributeTag);
                    break;
                case 258:
                    generator = new BinaryGenerator(tag, value, parentAttributeTag);
                    break;
            }
            return generator;
        }
    }

    /// <summary>
    /// Holds a string value for a tag; FieldProperty turns it into an ObjectProperty on first use,
    /// and ValueForScript writes it back as a script block that Parce can read again.
    /// </summary>
    class StringGenerator : BaseGenerator
    {
        private TPropertyTag _FieldTag;
        private object _FieldValue;
        private TPropertyTag _ParentFieldTag;
        #region BaseGenerator Members
        /// <summary>
        /// Cache for FieldProperty; an empty property tag means it has not been built, so the
        /// getter rebuilds it on each call until a tag is set.
        /// </summary>
        private ObjectProperty _FieldProperty;

        /// <summary>
        /// Set to true only by the FieldProperty getter when the keyword is resolved, so it reads
        /// false until FieldProperty has been read.
        /// </summary>
        private bool _IsFromParentDocument;
        #endregion

        public StringGenerator(TPropertyTag fieldTag, object value, TPropertyTag parentFieldTag) : base (fieldTag, value, parentFieldTag)
        {            
            _FieldTag = fieldTag;
            _FieldValue = value;
            _ParentFieldTag = parentFieldTag;
        }

        #region BaseGenerator implementations
        /// <summary>
        /// A non-string value gives the default property. The keyword with a parent tag gives a
        /// property holding "1" under the parent tag, and other text is unescaped and stored under
        /// the field tag. Any exception is swallowed and the current cache is returned.
        /// </summary>
        public override ObjectProperty FieldProperty
        {
            get
            {
                try
                {
                    if (!(_FieldValue is string))
                    {
                        return default(ObjectProperty);
                    }                    
                    if( Converters.PropertyTag.IsEmpty(_FieldProperty.PropertyTag))
                    {
                        _FieldProperty = new ObjectProperty();
                        string fieldVal = (string)_FieldValue;
                        if (fieldVal.CompareTo("FromParentDocument") == 0)
                        {
                            if (Converters.PropertyTag.IsEmpty(_ParentFieldTag))
                            {
                                return default(ObjectProperty);
                            }
                            _FieldProperty.Value.SetstrVal("1");
                            _FieldProperty.PropertyTag = _ParentFieldTag;
                            _IsFromParentDocument = true;
                            return _FieldProperty;
                        }
                        // These replacements partly undo the header escaping: the four characters
                        // \r\n become a real line break, \" becomes " and \\ becomes \. Because \\
                        // is reduced last, its output cannot form a new match, so header text a\"b
                        // gives a"b.
                        fieldVal=fieldVal.Replace("\\r\\n", Environment.NewLine);
                        fieldVal = fieldVal.Replace("\\\"", "\"");
                        fieldVal = fieldVal.Replace("\\\\", "\\");
                        _FieldProperty.Value.SetstrVal(fieldVal);
                        _FieldProperty.PropertyTag = _FieldTag;
                    }
                    return _FieldProperty;
                }
                catch
                {
                    
                }
                return _FieldProperty;
            }
            set
            {
                // Setting a property with a non-empty tag makes the getter return it unchanged
                // while the value is a string.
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

        /// <summary>
        /// Returns an empty string, so no block at all, for a non-string or empty value, or for the
        /// keyword without a parent tag.
        /// </summary>
        public override string ValueForScript
        {
            get            {
                if (_FieldValue == null || !(_FieldValue is string))
                {
                    return "";
                }                
                string value = (string)_FieldValue;
                if (String.IsNullOrEmpty(value))
                {
                    return "";
                }
                // The tag text goes into the header and into generated variable names such as
                // _{tag}_value, so each field gets its own variables within one script.
                string fTag = Converters.PropertyTag.ToString(_FieldTag);
                System.Text.StringBuilder retValue = new System.Text.StringBuilder();
                retValue.AppendLine("//####SOH####");
                // The header line order is fixed: Parce reads the tag from the first line after
                // the start marker, the quoted value from the second and the parent tag from the
                // third.
                retValue.AppendLine(string.Format("//FieldTag={0}", fTag));
                if (value.CompareTo("FromParentDocument") == 0)
                {
                    if (Converters.PropertyTag.IsEmpty(_ParentFieldTag))
                    {
                        return "";                        
                    }
                    string pfTag = Converters.PropertyTag.ToString(_ParentFieldTag);
                    retValue.AppendLine("//FieldValue=\"FromParentDocument\"");
                    retValue.AppendLine(string.Format("//ParentFieldTag={0}", pfTag));
                    retValue.AppendLine("//####EOH####");
                    retValue.AppendLine("//####SOD####");
                    // The generated code expects the script to provide _Session, _ParentOID and a
                    // props list; it copies the parent's string value only when the first property
                    // returned has the requested tag.
                    retValue.AppendLine(String.Format("var _{0}_value = new DS.ObjectProperty();", fTag));
                    retValue.AppendLine(String.Format("var _{0}_{1}_parentProps = _Session.ObjectDataManager.GetProperties(_ParentOID, JalmeZo.ApplicationServer.Converters.PropertyTag.FromString(\"{1}\"));", fTag, pfTag));
                    retValue.AppendLine(String.Format("if (_{0}_{1}_parentProps != null && _{0}_{1}_parentProps[0].PropertyTag.IsEquals(JalmeZo.ApplicationServer.Converters.PropertyTag.FromString(\"{1}\")))", fTag, pfTag));
                    retValue.AppendLine("{");
                    retValue.AppendLine(String.Format("\t_{0}_value.Value.SetstrVal(_{0}_{1}_parentProps[0].Value.GetstrVal());", fTag, pfTag));
                    retValue.AppendLine(String.Format("\t_{0}_value.PropertyTag = ApplicationServer.Converters.PropertyTag.FromString(\"{0}\");", fTag));
                    retValue.AppendLine(String.Format("\tprops.Add(_{0}_value);", fTag));
                    retValue.AppendLine("}");
                    retValue.AppendLine("//####EOD####");
                    // Appending NewLine with AppendLine leaves an empty line between blocks.
                    retValue.AppendLine(Environment.NewLine);                    
                    return retValue.ToString();
                }
                // Escaping keeps the header and the code on one line each, which Parce's
                // line-by-line reading needs, and keeps the quote that closes the value as the
                // last quote on the line.
                value = EscapeScriptLiteral(value);
                retValue.AppendLine(string.Format("//FieldValue=\"{0}\"", value));
                // Only the code line sees this change: a doubled-backslash \\r\\n becomes \r\n, so
                // the generated literal holds a line break while the header keeps the escaped
                // text.
                value = value.Replace(@"\\r\\n", @"\r\n");
                retValue.AppendLine("//####EOH####");
                retValue.AppendLine("//####SOD####");
                retValue.AppendLine(string.Format("var _{0}_value = new DS.ObjectProperty();", fTag));
                retValue.AppendLine(string.Format("_{0}_value.Value.SetstrVal(\"{1}\");", fTag, value));
                retValue.AppendLine(string.Format("_{0}_value.PropertyTag = ApplicationServer.Converters.PropertyTag.FromString(\"{0}\");", fTag));
                retValue.AppendLine(string.Format("props.Add(_{0}_value);", fTag));
                retValue.AppendLine("//####EOD####");
                retValue.AppendLine(Environment.NewLine);                                
                return retValue.ToString();
            }
        }
        #endregion

        /// <summary>
        /// Control characters and the two Unicode line and paragraph separators would break a
        /// one-line literal, so they count as breakers.
        /// </summary>
        private static bool IsLiteralBreaker(char c)
        {
            return char.IsControl(c) || c == '\u2028' || c == '\u2029';
        }

        private static string EscapeScriptLiteral(string value)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder(value.Length);
            for (int i = 0; i < value.Length; i++)
            {
                char c = value[i];
                if (c == '\\' && i + 1 < value.Length && !IsLiteralBreaker(value[i + 1]))
                {
                    sb.Append(c).Append(value[i + 1]);
                    i++;
                }
                else if (c == '\\')
                    sb.Append("\\\\");
                else if (c == '"')
                    sb.Append("\\\"");
                else if (c == '\r')
                    sb.Append("\\r");
                else if (c == '\n')
                    sb.Append("\\n");
                else if (IsLiteralBreaker(c))
                    sb.AppendFormat("\\u{0:x4}", (int)c);
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }
    }    
}
