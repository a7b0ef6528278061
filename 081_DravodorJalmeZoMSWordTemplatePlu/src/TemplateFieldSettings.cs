/*
 * Keeps the field and table bindings of one template indexed for lookup, and saves or loads them
 * as XML. Simple fields are keyed by the backslash-joined attribute path plus an optional parent
 * prefix and format suffix, so bindings of the same value and format share one FieldInfo that
 * lists every template field name using it. Tables are keyed by table name. The Fields and Tables
 * setters rebuild both dictionaries through AddField and AddTabularField, and this is how the
 * arrays XmlSerializer loads are indexed again.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Text;

using Word = Microsoft.Office.Interop.Word;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.MSWordTemplate.Plugin
{
    [Serializable]
    public class TemplateFieldSettings
    {
        /// <summary>
        /// The Fields getter overwrites _Fields from the dictionary, so the dictionary is what
        /// counts.
        /// </summary>
        private Dictionary<String, FieldInfo> _FieldDictionary = new Dictionary<String, FieldInfo>();
        private Dictionary<String, TabularFieldInfo> _TableDictionary = new Dictionary<string, TabularFieldInfo>();
        private FieldInfo[] _Fields = new FieldInfo[0];

        /// <summary>
        /// Appended to a key for values written in words, which keeps them apart from the plain
        /// binding of the same path.
        /// </summary>
        private const string NumbersInWordsText = "_NumbersInWords";

        /// <remarks>Категория, для которого создан этот набор полей.</remarks>
        public String CategoryName { get; set; }

        // Этот метод предназначен для преобразования атрибутов в полный путь для словаря.
        // Если нужно, чтобы "программа" знала полный путь какого-то поля.
        public static String _ConvertArrayToPath(String[] attrArray)
        {
            // Null or empty input gives null rather than an empty string. For example, {"Client",
            // "Name"} gives Client\Name.
            if (attrArray == null || attrArray.Length == 0)
            {
                return null;
            }

            string res = string.Empty;
            for (int i = 0; i < attrArray.Length; i++)
            {
                if (i > 0)
                {
                    res = res + '\\';
                }
                res = res + attrArray[i];
            }
            return res;
        }

        public FieldInfo[] Fields
        {
            // Этот метод предназначен для возвращения массива на основе словаря.
            // Если нужно, чтобы "программа" знала все поля, которые были сохранены.
            get
            {
                // Returns the merged FieldInfo objects held in the dictionary, not the array that
                // was last assigned.
                _Fields = _FieldDictionary.GetValueArray();
                return _Fields;
            }

            set
            {
                _Fields = value;
                // Each template name of each incoming entry is added again through AddField.
                // addOfParent is false because a parent binding already stores "Parent" first in
                // its path, which joins to the same key: {"Parent","Sum"} gives Parent\Sum either
                // way. Entries that share a key merge into one new FieldInfo.
                _FieldDictionary.Clear();

                for (int i = 0; i < _Fields.Length; i++)
                {
                    for (int j = 0; j < _Fields[i].TemplateFieldNames.Length; j++)
                    {
                        AddField(_Fields[i].AttributeUniqueNames, _Fields[i].CategoriesUniqueNames, _Fields[i].TemplateFieldNames[j],
                                 _Fields[i].NumbersInWords, _Fields[i].CustomFormat, false, string.Empty, _Fields[i].InsertCurrencySymbol);
                    }
                }
            }
        }

        public TabularFieldInfo[] Tables
        {
            // Этот метод предназначен для возвращения массива на основе словаря.
            // Если нужно, чтобы "программа" знала все поля, которые были сохранены.
            get
            {
                TabularFieldInfo[] res = _TableDictionary.GetValueArray();
                return res;
            }

            set
            {
                // The dictionary is cleared first, so a table name repeated in the array makes
                // AddTabularField throw on its second occurrence.
                _TableDictionary.Clear();
                for (int i = 0; i < value.Length; i++)
                {
                    AddTabularField(value[i].TableName, value[i].AttributeUniqueNames, value[i].CategoriesUniqueNames, value[i].Fields, value[i].RemoveEmptyTable);
                }
            }
        }

        public FieldInfo AddField(String[] attributeUniqueNames, String[] categoryUniqueNames, String templateFieldName, Boolean numbersInWords,
                                  String customFormat, Boolean addOfParent, String parentCategoryName, Boolean insertCurrencySymbol)
        {
            // Key example: path {"Order","Sum"} with addOfParent and custom format "N2" gives
            // Parent\Order\SumN2. With numbersInWords the format is ignored and the key ends in
            // _NumbersInWords, and an empty customFormat adds nothing.
            String key = _ConvertArrayToPath(attributeUniqueNames);
            if (addOfParent)
            {
                key = "Parent\\" + key;
            }
            if (numbersInWords)
            {
                key += NumbersInWordsText;
            }
            else if (customFormat != null)
            {
                key += customFormat;
            }

            FieldInfo info = null;
            // A binding with the same key only gains this template name, and a name it already
            // lists makes Add throw. The key ignores insertCurrencySymbol, so a later call that
            // differs only there keeps the first stored value.
            if (_FieldDictionary.TryGetValue(key, out info))
            {
                info.AddTemplateField(templateFieldName);
                return info;
            }

            info = new FieldInfo();
            // Puts "Parent" first in the attribute path and the parent category first in the
            // category path so the value is read from the parent object; the key above includes
            // the "Parent" prefix too.
            if (addOfParent)
            {
                List<String> attr = new List<string>();

                attr.Add("Parent");
                for (int i = 0; i < attributeUniqueNames.Length; i++)
                {
                    attr.Add(attributeUniqueNames[i]);
                }
                info.AttributeUniqueNames = attr.ToArray();

                // categoryUniqueNames must be non-null when addOfParent is set, because it is
                // walked after the parent category.
                List<String> cat = new List<string>();

                cat.Add(parentCategoryName);
                for (int i = 0; i < categoryUniqueNames.Length; i++)
                {
                    cat.Add(categoryUniqueNames[i]);
                }

                info.CategoriesUniqueNames = cat.ToArray();
            }
            else
            {
                info.AttributeUniqueNames = attributeUniqueNames;
                info.CategoriesUniqueNames = categoryUniqueNames;
            }
            info.NumbersInWords = numbersInWords;
            info.CustomFormat = customFormat;
            info.AddTemplateField(templateFieldName);
            info.InsertCurrencySymbol = insertCurrencySymbol;

            _FieldDictionary.Add(key, info);
            return info;
        }

        public void AddTabularField(String tableName, String[] attributeUniqueNames, String[] categoryUniqueNames, TableFieldSettings[] fields, Boolean removeEmptyTable)
        {
            // Always builds a new TabularFieldInfo. A tableName that is already present, or null,
            // makes Dictionary.Add throw.
            TabularFieldInfo info = new TabularFieldInfo();
            info.AttributeUniqueNames = attributeUniqueNames;
            info.CategoriesUniqueNames = categoryUniqueNames;
            info.Fields = fields;
            info.TableName = tableName;
            info.RemoveEmptyTable = removeEmptyTable;

            _TableDictionary.Add(tableName, info);
        }

        public void Clear()
        {
            _FieldDictionary.Clear();
            _TableDictionary.Clear();
        }

        public void RemoveField(String[] attributeUniqueName, Boolean numbersInWords)
        {
            // Builds the key as AddField does, but without the parent prefix or a custom-format
            // suffix, so only a binding stored under that exact key is removed. The whole
            // FieldInfo goes, with every template name it lists. An empty path gives a null key,
            // which ContainsKey rejects.
            String key = _ConvertArrayToPath(attributeUniqueName);
            if (numbersInWords)
            {
                key = key + NumbersInWordsText;
            }
            if (_FieldDictionary.ContainsKey(key))
            {
                _FieldDictionary.Remove(key);
            }
        }

        public void RemoveTabularField(String tableName)
        {
            if (_TableDictionary.ContainsKey(tableName))
            {
                _TableDictionary.Remove(tableName);
            }
        }

        /// <summary>
        /// Returns the text before the first separator, or the whole string when there is none. For
        /// example, "Sum#2" with '#' gives "Sum", and "#x" gives an empty string.
        /// </summary>
        public static string RemoveSepator(string str, char separator)
        {
            string res = string.Empty;
            int index = str.IndexOf(separator);
            if (index >= 0)
            {
                res = str.Substring(0, index);
            }
            else
            {
                res = str;
            }
            return res;
        }

        public TabularFieldInfo GetTabularField(String tableName)
        {
            TabularFieldInfo info;

            // Returns null for an unknown table name instead of throwing.
            if (_TableDictionary.TryGetValue(tableName, out info))
            {
                return info;
            }
            else
            {
                return null;
            }
        }

        #region Serialization.

        public String SerializeToXML()
        {
            String res = "";

            // XmlSerializer writes the public read-write properties: CategoryName, Fields and
            // Tables, each array taken from its getter. StringWriter reports UTF-16, so the XML
            // declaration names utf-16.
            XmlSerializer serializerObj = new XmlSerializer(typeof(TemplateFieldSettings));
            StringWriter sw = new StringWriter();

            serializerObj.Serialize(sw, this);
            res = sw.ToString();
            sw.Close();

            return res;
        }

        public void SerializeToFile(String strFileName)
        {
            // UnicodeEncoding writes UTF-16 with a byte order mark, which matches the declaration
            // from SerializeToXML. The false argument overwrites an existing file.
            UnicodeEncoding encoding = new UnicodeEncoding();

            StreamWriter writer = new StreamWriter(strFileName, false, encoding);
            string str = this.SerializeToXML();
            writer.Write(str);
            writer.Close();
        }

        public static TemplateFieldSettings DeserializeFromFile(String strFileName)
        {
            XmlSerializer serializerObj = new XmlSerializer(typeof(TemplateFieldSettings));
            FileStream fileStream = (FileStream)File.OpenRead(strFileName);

            // DTDs are refused and no resolver is set, so the reader fetches no external
            // resources. CloseInput lets disposing the reader close the file even when Deserialize
            // throws.
            XmlReaderSettings readerSettings = new XmlReaderSettings();
            readerSettings.DtdProcessing = DtdProcessing.Prohibit;
            readerSettings.XmlResolver = null;
            readerSettings.CloseInput = true;

            TemplateFieldSettings res;
            using (XmlReader reader = XmlReader.Create(fileStream, readerSettings))
            {
                res = (TemplateFieldSettings)serializerObj.Deserialize(reader);
            }

            fileStream.Close();

            return res;
        }

        #endregion
    }
}
