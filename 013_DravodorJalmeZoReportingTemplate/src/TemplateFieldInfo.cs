using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using Dravodor.TemplateLibrary;


namespace Dravodor.JalmeZo.Reporting.Templates
{
    /// <summary>Параметры вывода таблицы (вывод свойств в таблице)</summary>
    [Serializable]
    public class TableFieldSettings
    {
        private bool _Resizable = true;

        /// <summary>Выводимое имя</summary>
        public string DisplayName { get; set; }

        /// <summary>Имя свойства</summary>
        public string Name { get; set; }

        /// <summary>Порядок среди столбцов</summary>
        public int DisplayIndex { get; set; }

        /// <summary>Порядок сортировки</summary>
        public FieldSortOrder SortOrder { get; set; }

        /// <summary>Индекс сортировки (при множетсвенной сортировке)</summary>
        public int SortIndex { get; set; }

        /// <summary>Ширина колонки</summary>
        public int Width { get; set; }

        /// <summary>Минимальная ширина колонки</summary>
        public int MinimumWidth { get; set; }

        /// <summary>Видимость колонки</summary>
        public bool Visible { get; set; }

        /// <summary>Изменяемость колонки</summary>
        public bool Resizable { get { return _Resizable; } set { _Resizable = value; } }

        /// <summary>Формат вывода свойства</summary>
        public string ValueFormat { get; set; }

        /// <summary>В каких категориях искать свойство</summary>
        public string[] CategoryUniqueNames { get; set; }

        /// <summary>Путь к свойству в поиске категорий</summary>
        public string[] AttributeUniqueNames { get; set; }

        /// <summary>Конструктор по умолчанию</summary>
        public TableFieldSettings() { }

        /// <summary>Конструктор копирования</summary>
        /// <param name="src"></param>
        public TableFieldSettings(TableFieldSettings src)
        {
            // The copy shares both name arrays with the source; only the array references are
            // copied, so an element change shows through in both objects.
            this.AttributeUniqueNames = src.AttributeUniqueNames;
            this.CategoryUniqueNames = src.CategoryUniqueNames;
            this.DisplayIndex = src.DisplayIndex;
            this.DisplayName = src.DisplayName;
            this.MinimumWidth = src.MinimumWidth;
            this.Name = src.Name;
            this.Resizable = src.Resizable;
            this.SortIndex = src.SortIndex;
            this.SortOrder = src.SortOrder;
            this.ValueFormat = src.ValueFormat;
            this.Visible = src.Visible;
            this.Width = src.Width;
            // Resizable was already copied through the property above; this repeats the same value
            // on the backing field.
            this._Resizable = src._Resizable;
        }
    }

    /// <summary>
    /// Column-free counterpart of TableFieldSettings used for list output; it holds only the name,
    /// format and the category and attribute paths.
    /// </summary>
    [Serializable]
    public class ListFieldSettings
    {
        /// <summary>Выводимое имя</summary>
        public string DisplayName { get; set; }

        /// <summary>Имя свойства</summary>
        public string Name { get; set; }

        /// <summary>Формат вывода свойства</summary>
        public string ValueFormat { get; set; }

        /// <summary>В каких категориях искать свойство</summary>
        public string[] CategoryUniqueNames { get; set; }

        /// <summary>Путь к свойству в поиске категорий</summary>
        public string[] AttributeUniqueNames { get; set; }

        /// <summary>Конструктор по умолчанию</summary>
        public ListFieldSettings() { }

        /// <summary>Конструктор копирования</summary>
        /// <param name="list"></param>
        public ListFieldSettings(ListFieldSettings list)
        {
            DisplayName = list.DisplayName;
            Name = list.Name;
            ValueFormat = list.ValueFormat;
            CategoryUniqueNames = list.CategoryUniqueNames;
            AttributeUniqueNames = list.AttributeUniqueNames;
        }
    }

    /// <summary>Информация о выводимом в шаблоне свойстве</summary>
    public class FieldInfo
    {
        /// <summary>
        /// Keys and values are the same string; the dictionary serves as an ordered set, so adding
        /// a name twice throws ArgumentException.
        /// </summary>
        private Dictionary<string, string> _dict = new Dictionary<string, string>();

        /// <summary>Формат вывода свойств</summary>
        public string CustomFormat { get; set; }

        /// <summary>Признак вывода числа прописью</summary>
        public bool NumbersInWords { get; set; }

        /// <summary>Признак вывода значения валюты с её условным обозначением</summary>
        public bool InsertCurrencySymbol { get; set; }

        /// <summary>Путь к искомому атрибуту</summary>
        public string[] AttributeUniqueNames { get; set; }

        /// <summary>Категории в которых может находиться искомый атрибут</summary>
        public string[] CategoriesUniqueNames { get; set; }

        /// <summary>Имена полей, которые заменяются в шаблоне вычесленное значением</summary>
        public string[] TemplateFieldNames
        {
            get
            {
                // The array is built afresh on each read; editing it does not change the stored
                // names, so use AddTemplateField or assign the whole array.
                return _dict.GetKeyArray<string, string>();
            }
            set
            {
                // Fills the dictionary from the array; what happens to earlier entries and to
                // duplicates depends on FillDictionary.
                _dict.FillDictionary<string, string>(value);
            }
        }

        /// <summary>Добавление имени поля, которое заменяется в шаблоне вычесленным значением</summary>
        /// <param name="name">Имя поля</param>
        public void AddTemplateField(string name)
        {
            // Throws if the name is already present. AddField relies on this to reject one
            // template field bound twice to the same path.
            _dict.Add(name, name);
        }

        /// <summary>Удаление имени поля, которое заменялось в шаблоне вычесленным значением</summary>
        /// <param name="name">Имя поля</param>
        public void RemoveTemplateField(string name)
        {
            // The check makes removing an unknown name a no-op rather than an error.
            if (_dict.ContainsKey(name))
            {
                _dict.Remove(name);
            }
        }
    }

    /// <summary>Информация о табличном выводе</summary>
    public class TabularFieldInfo
    {
        /// <summary>
        /// Keyed by reference, since TableFieldSettings does not override Equals; two equal-looking
        /// column objects count as separate entries.
        /// </summary>
        private Dictionary<TableFieldSettings, TableFieldSettings> _dict = new Dictionary<TableFieldSettings, TableFieldSettings>();

        /// <summary>Путь на атрибут-контейнер для таблицы(версии)</summary>
        public string[] AttributeUniqueNames { get; set; }

        /// <summary>В каких категориях находится атрибут-контейнер</summary>
        public string[] CategoriesUniqueNames { get; set; }

        /// <summary>Имя поля в шаблоне, куда будет выводиться таблица</summary>
        public string TableName { get; set; }

        /// <summary>Флаг необходимости удаления поля шаблона, если не заполняется таблица</summary>
        public bool RemoveEmptyTable { get; set; }

        /// <summary>Выводимые колонки таблицы и их параметры</summary>
        public TableFieldSettings[] Fields
        { 
            get 
            {
                return _dict.GetKeyArray<TableFieldSettings, TableFieldSettings>();
            }
            set
            {
                _dict.FillDictionary<TableFieldSettings, TableFieldSettings>(value);
            }
        }

        /// <summary>Добавление выводимого поля в шаблон</summary>
        /// <param name="field"></param>
        public void AddTemplateField(TableFieldSettings field)
        {
            // Adding the same instance twice throws; different instances with identical settings
            // are both kept.
            _dict.Add(field, field);
        }
    }

    /// <summary>Информация о выводимом списке</summary>
    public class ListFieldInfo
    {
        /// <summary>
        /// Template field names and fields are kept in separate dictionaries; both act as sets that
        /// keep insertion order.
        /// </summary>
        private Dictionary<string, string> _TemplateFieldNames = new Dictionary<string, string>();
        private Dictionary<ListFieldSettings, ListFieldSettings> _dict = new Dictionary<ListFieldSettings, ListFieldSettings>();
        
        /// <summary>Путь на атрибут-контейнер для таблицы(версии)</summary>
        public string[] AttributeUniqueNames { get; set; }

        /// <summary>В каких категориях находится атрибут-контейнер</summary>
        public string[] CategoriesUniqueNames { get; set; }

        /// <summary>Имя поля в шаблоне, куда будет выводиться таблица</summary>
        public string[] TemplateFieldNames
        {
            get 
            {
                return _TemplateFieldNames.GetKeyArray<string, string>();
            }
            set
            {
                _TemplateFieldNames.FillDictionary<string, string>(value);
            }
        }

        /// <summary>Выводимые поля</summary>
        public ListFieldSettings[] Fields
        {
            get
            {
                return _dict.GetKeyArray<ListFieldSettings, ListFieldSettings>();
            }
            set
            {
                _dict.FillDictionary<ListFieldSettings, ListFieldSettings>(value);
            }
        }

        /// <summary>Добавление выводимого поля в список</summary>
        /// <param name="field">Поле</param>
        public void AddTemplateField(ListFieldSettings field)
        {
            _dict.Add(field, field);
        }

        /// <summary>Скрыть/вывести имена полей</summary>
        public bool HideFieldNames { get; set; }
    }

    /// <summary>Таблица свойств полей шаблона</summary>
    [Serializable]
    public class TemplateFieldSettings
    {
        /// <summary>Имя категоии, для связки с типом документа</summary>
        public string CategoryName { get; set; }

        /// <summary>Информация по полям шаблона</summary>
        public FieldInfo[] Fields
        {
            get
            {
                // The array is rebuilt from the dictionary on every read, so it reflects AddField
                // calls made after a Fields assignment.
                _Fields = _FieldDictionary.GetValueArray<string, FieldInfo>();
                return _Fields;
            }
            set
            {
                // Assigning null throws at the Length check below, after _Fields has already been
                // replaced.
                _Fields = value;
                _FieldDictionary.Clear();

                // Each FieldInfo is split back into one AddField call per template field name.
                // Names that share a path and format merge into one entry again, so a round trip
                // through XML keeps the grouping.
                for (int i = 0; i < _Fields.Length; i++)
                {
                    for (int j = 0; j < _Fields[i].TemplateFieldNames.Length; j++)
                    {
                        // Passes addOfParent as false: the stored paths already contain any
                        // "Parent" prefix, and adding it again would nest it twice.
                        AddField(_Fields[i].AttributeUniqueNames, _Fields[i].CategoriesUniqueNames,
                            _Fields[i].TemplateFieldNames[j], _Fields[i].NumbersInWords, _Fields[i].CustomFormat, false, string.Empty, _Fields[i].InsertCurrencySymbol);
                    }
                }
            }
        }

        /// <summary>Информация по табличным полям шаблона</summary>
        public TabularFieldInfo[] Tables
        {
            get
            {
                return _TableDictionary.GetValueArray<string, TabularFieldInfo>();
            }
            set
            {
                // Replaces every table; a null array throws after the clear, leaving the
                // collection empty.
                _TableDictionary.Clear();
                for (int i = 0; i < value.Length; i++)
                {
                    // Tables are keyed by TableName, so two tables with one name throw on the
                    // second.
                    AddTabularField(value[i].TableName, value[i].AttributeUniqueNames, value[i].CategoriesUniqueNames, value[i].Fields, value[i].RemoveEmptyTable);
                }
            }
        }

        /// <summary>Информация о полях списка</summary>
        public ListFieldInfo[] Lists
        {
            get
            {
                return _ListDictionary.GetValueArray<string, ListFieldInfo>();
            }
            set
            {
                // Replaces every list; a null array throws after the clear, leaving the collection
                // empty.
                _ListDictionary.Clear();
                for (int i = 0; i < value.Length; i++)
                {
                    AddListField(value[i].AttributeUniqueNames, value[i].CategoriesUniqueNames, value[i].TemplateFieldNames, value[i].Fields, value[i].HideFieldNames);
                }
            }
        }

        /// <summary>Добавление информации по выводимому списку</summary>
        /// <param name="attributeUniqueNames">Контейнер списка</param>
        /// <param name="categoryUniqueNames">Категории, в которых находится список</param>
        /// <param name="templateFieldNames">Имена полей, заменяемых списком</param>
        /// <param name="fields">Выводимые поля</param>
        public void AddListField(string[] attributeUniqueNames, string[] categoryUniqueNames, string[] templateFieldNames, ListFieldSettings[] fields, bool hideFieldNames)
        {
            ListFieldInfo list = new ListFieldInfo();

            list.AttributeUniqueNames = attributeUniqueNames;
            list.CategoriesUniqueNames = categoryUniqueNames;
            list.TemplateFieldNames = templateFieldNames;
            list.Fields = fields;
            list.HideFieldNames = hideFieldNames;

            // The list is keyed by its first template field name. A null or empty array throws
            // here, and a second list starting with the same name throws on Add.
            _ListDictionary.Add(templateFieldNames[0], list);
        }

        /// <summary>Добавление информации по выводимому полю</summary>
        /// <param name="attributeUniqueNames">Имя атрибута</param>
        /// <param name="categoryUniqueNames">Имя категории, в которой расположен атрибут</param>
        /// <param name="templateFieldName">Имя поля в шаблоне, которое будет заменено вычесленным значением</param>
        /// <param name="numbersInWords">Преобразовывать число прописью</param>
        /// <param name="customFormat">Формат вывода</param>
        /// <param name="addOfParent">Фалг добавления на 1 выше </param>
        /// <param name="parentCategoryName"></param>
        public FieldInfo AddField(string[] attributeUniqueNames, string[] categoryUniqueNames, string templateFieldName, bool numbersInWords, string customFormat, bool addOfParent, string parentCategoryName, bool insertCurrencySymbol)
        {
            // The dictionary key is the attribute path joined with backslashes, plus either the
            // words suffix or the custom format. For example, {"Contract","Sum"} with
            // numbersInWords gives "Contract\Sum_NumbersInWords". customFormat is ignored for the
            // key when numbersInWords is set.
            string path = _ConvertArrayToPath(attributeUniqueNames);
            if (addOfParent)
            {
                path = "Parent\\" + path;
            }
            if (numbersInWords)
            {
                path += NumbersInWordsText;
            }
            else
            {
                // A null path (no attributes) plus a format yields the format alone as the key.
                // With no format either, the key stays null and Dictionary throws on it.
                if (customFormat != null)
                {
                    path += customFormat;
                }
            }

            FieldInfo src;

            // Another template field with the same path and format joins the existing entry. That
            // entry keeps its first settings, including InsertCurrencySymbol.
            if (_FieldDictionary.TryGetValue(path, out src))
            {
                src.AddTemplateField(templateFieldName);
                return src;
            }
            
            FieldInfo res = new FieldInfo();

            // The key above includes the "Parent" prefix, so a parent-level field and a direct field
            // with the same path keep separate entries.
            if (addOfParent)
            {
                /* Добавление ключевиков категорий и атрибутов, если поле выводимо 
                     * через один уровень выше. (Добавляется "Parent", внутри атрибута 
                     * и в категории родительская категория.)
                     */
                List<string> attrs = new List<string>();
                // "Parent" comes first, so the extractor first follows the Parent link in
                // parentCategoryName and then walks the original path from the parent object.
                attrs.Add("Parent");
                for (int i = 0; i < attributeUniqueNames.Length; i++)
                {
                    attrs.Add(attributeUniqueNames[i]);
                }

                res.AttributeUniqueNames = attrs.ToArray();

                List<string> categories = new List<string>();
                // The categories stay aligned with the attributes: the parent category pairs with
                // "Parent", and each original category keeps its original attribute.
                categories.Add(parentCategoryName);
                for (int i = 0; i < categoryUniqueNames.Length; i++)
                {
                    categories.Add(categoryUniqueNames[i]);
                }
                res.CategoriesUniqueNames = categories.ToArray();
            }
            else
            {
                res.AttributeUniqueNames = attributeUniqueNames;
                res.CategoriesUniqueNames = categoryUniqueNames;
            }
            res.NumbersInWords = numbersInWords;
            res.CustomFormat = customFormat;
            res.AddTemplateField(templateFieldName);
            res.InsertCurrencySymbol = insertCurrencySymbol;

            _FieldDictionary.Add(path, res);
            return res;
        }
        
        /// <summary>Добавление информации по выводимой таблице</summary>
        /// <param name="tableName">Имя таблицы в шаблоне</param>
        /// <param name="attributeUniqueNames">Имя атрибута</param>
        /// <param name="categoryUniqueNames">Имя категории, в котором расположен атрибут</param>
        /// <param name="fields">Выводимые поля</param>
        /// <param name="removeEmptyTable"></param>
        public void AddTabularField(string tableName, string[] attributeUniqueNames, string[] categoryUniqueNames,
            TableFieldSettings[] fields, bool removeEmptyTable)
        {
            TabularFieldInfo info = new TabularFieldInfo();
            info.AttributeUniqueNames = attributeUniqueNames;
            info.CategoriesUniqueNames = categoryUniqueNames;
            info.Fields = fields;
            info.TableName = tableName;
            info.RemoveEmptyTable = removeEmptyTable;

            // Throws if a table with this name is already registered.
            _TableDictionary.Add(tableName, info);
        }


        /// <summary>Очистка информации</summary>
        public void Clear()
        {
            _FieldDictionary.Clear();
            _TableDictionary.Clear();
            _ListDictionary.Clear();
        }

        /// <summary>Удаление информации о выводимом поле</summary>
        /// <param name="attributeUniqueName">Имя атрибута</param>
        /// <param name="numbersInWords">Преобразовывать число прописью</param>
        public void RemoveField(string[] attributeUniqueName, bool numbersInWords)
        {
            // The key must match the one AddField built. Fields added with a custom format and
            // numbersInWords false never match here, so they cannot be removed this way.
            string path = _ConvertArrayToPath(attributeUniqueName);
            if (numbersInWords)
            {
                path += NumbersInWordsText;
            }
            if (_FieldDictionary.ContainsKey(path))
            {
                _FieldDictionary.Remove(path);
            }
        }

        /// <summary>Удаление информации о выводимой таблице</summary>
        /// <param name="tableName">Имя таблицы в шаблоне</param>
        public void RemoveTabularField(string tableName)
        {
            if (_TableDictionary.ContainsKey(tableName))
            {
                _TableDictionary.Remove(tableName);
            }
        }

        /// <summary>Удаление информации о выводимом списке</summary>
        /// <param name="listName">Имя списка в шаблоне</param>
        public void RemoveListField(string listName)
        {
            if (_ListDictionary.ContainsKey(listName))
            {
                _ListDictionary.Remove(listName);
            }
        }

        /// <summary>Сериализация таблицы в XML-документ</summary>
        public string SerializeToXML()
        {
            // Builds a fresh instance and copies into it, so the serialized object has its own
            // copies of the table and list settings.
            XmlSerializer ser = new XmlSerializer(typeof(TemplateFieldSettings));
            StringWriter writer = new StringWriter();

            TemplateFieldSettings obj = new TemplateFieldSettings();
            obj.CategoryName = CategoryName;

            // Assigning Fields re-runs AddField on the copy and rebuilds its dictionary. Fields
            // must not be null, or the setter throws.
            obj.Fields = Fields;

            // Tables is rebuilt on every access, so each Tables[i] below creates a new array; the
            // values are the same because the dictionary does not change.
            if (Tables != null)
            {
                if (Tables.Length > 0)
                {
                    List<TabularFieldInfo> tabularFieldsList = new List<TabularFieldInfo>();
                    for (int i = 0; i < Tables.Length; i++)
                    {
                        TabularFieldInfo attrs = new TabularFieldInfo();

                        attrs.AttributeUniqueNames = Tables[i].AttributeUniqueNames;
                        attrs.CategoriesUniqueNames = Tables[i].CategoriesUniqueNames;

                        // Tables with no columns keep Fields unset. The setter then receives null,
                        // and the outcome depends on FillDictionary.
                        if (Tables[i].Fields != null)
                        {
                            if (Tables[i].Fields.Length > 0)
                            {
                                List<TableFieldSettings> settings = new List<TableFieldSettings>();
                                for (int j = 0; j < Tables[i].Fields.Length; j++)
                                {
                                    // The copy constructor still shares the name arrays with the
                                    // source; XmlSerializer only reads them.
                                    TableFieldSettings info = new TableFieldSettings(Tables[i].Fields[j]);
                                    settings.Add(info);
                                }
                                attrs.Fields = settings.ToArray();
                            }
                        }
                        attrs.RemoveEmptyTable = Tables[i].RemoveEmptyTable;
                        attrs.TableName = Tables[i].TableName;

                        tabularFieldsList.Add(attrs);
                    }
                    obj.Tables = tabularFieldsList.ToArray();
                }
            }

            if (Lists != null)
            {
                if (Lists.Length > 0)
                {
                    List<ListFieldInfo> ListFieldsList = new List<ListFieldInfo>();
                    for (int i = 0; i < Lists.Length; i++)
                    {
                        ListFieldInfo attrs = new ListFieldInfo();

                        attrs.AttributeUniqueNames = Lists[i].AttributeUniqueNames;
                        attrs.CategoriesUniqueNames = Lists[i].CategoriesUniqueNames;

                        if (Lists[i].Fields != null)
                        {
                            if (Lists[i].Fields.Length > 0)
                            {
                                List<ListFieldSettings> settings = new List<ListFieldSettings>();
                                for (int j = 0; j < Lists[i].Fields.Length; j++)
                                {
                                    ListFieldSettings info = new ListFieldSettings(Lists[i].Fields[j]);
                                    settings.Add(info);
                                }
                                attrs.Fields = settings.ToArray();
                            }
                        }
                        attrs.TemplateFieldNames = Lists[i].TemplateFieldNames;
                        attrs.HideFieldNames = Lists[i].HideFieldNames;
                        ListFieldsList.Add(attrs);
                    }
                    obj.Lists = ListFieldsList.ToArray();
                }
            }

            // A missing Tables or Lists section is left unassigned on obj, so it is written out
            // empty.
            ser.Serialize(writer, obj);

            string res = writer.ToString();
            writer.Close();

            return res;
        }

        /// <summary>Сериализация таблицы в XML и сохранение в Файл</summary>
        public void SerializeToFile(string strFileName)
        {
            // Writes UTF-16 with a byte-order mark. The XML declaration that StringWriter produces
            // also names utf-16, so the file and its declaration agree.
            System.Text.UnicodeEncoding uniEncoding = new UnicodeEncoding();
            using (StreamWriter stream = new StreamWriter(strFileName, false, uniEncoding))
            {
                string strText = SerializeToXML();
                stream.Write(strText);
            }
        }

        /// <summary>Десериализация из XML-файла и создание таблицы</summary>
        public static TemplateFieldSettings DeserializeFromFile(string strFileName)
        {
            XmlSerializer ser = new XmlSerializer(typeof(TemplateFieldSettings));
            FileStream fs = File.OpenRead(strFileName);
            XmlReader reader = null;
            try
            {
            XmlReaderSettings readerSettings = new XmlReaderSettings();
            // DTDs are skipped and no external resolver is used, so the settings file cannot pull
            // in outside entities.
            readerSettings.DtdProcessing = DtdProcessing.Ignore;
            readerSettings.XmlResolver = null;
            reader = XmlReader.Create(fs, readerSettings);
            // Property setters run while deserializing, so the Fields, Tables and Lists rules
            // apply: duplicate keys throw here.
            TemplateFieldSettings res = (TemplateFieldSettings)ser.Deserialize(reader);
            return res;
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
                fs.Close();
            }
        }

        /// <summary>Удаление суффикса</summary>
        public static string RemoveSepator(string str, char separator)
        {
            string strRes = string.Empty;
            // Keeps the text before the first separator. For example, "Sum#2" with '#' gives
            // "Sum"; with no separator the string comes back whole.
            int ind = str.IndexOf(separator);
            if (ind >= 0)
            {
                strRes = str.Substring(0, ind);
            }
            else
            {
                strRes = str;
            }
            return strRes;
        }

        public static string _ConvertArrayToPath(string[] attrArray)
        {
            // Returns null, not an empty string, for no path. AddField then uses that null as a
            // dictionary key.
            if (attrArray == null || attrArray.Length == 0)
            {
                return null;
            }

            string attrName = string.Empty;
            for (int i = 0; i < attrArray.Length; i++)
            {
                if (i > 0)
                {
                    // The segments are joined with backslashes, so the key stays ambiguous if an
                    // attribute name contains one.
                    attrName += "\\";
                }
                attrName += attrArray[i];
            }
            return attrName;
        }

        /// <summary>Получение информации о поле шаблона</summary>
        /// <param name="tableName">Имя таблицы в шаблоне</param>
        public TabularFieldInfo GetTabularField(string tableName)
        {
            TabularFieldInfo res;

            // Returns null when the name is not registered, instead of throwing.
            if (_TableDictionary.TryGetValue(tableName, out res))
            {
                return res;
            }
            return null;
        }

        private const string NumbersInWordsText = "_NumbersInWords";
        /// <summary>Словарь путей к атрибутам</summary>
        private Dictionary<string, FieldInfo> _FieldDictionary = new Dictionary<string, FieldInfo>();
        /// <summary>Словарь табличных атрибутов</summary>
        private Dictionary<string, TabularFieldInfo> _TableDictionary = new Dictionary<string, TabularFieldInfo>();
        /// <summary>Словарь списков</summary>
        private Dictionary<string, ListFieldInfo> _ListDictionary = new Dictionary<string, ListFieldInfo>();
        /// <summary>
        /// Filled only by the Fields setter; the getter overwrites it on every read, so it never
        /// serves as the source of data.
        /// </summary>
        private FieldInfo[] _Fields = new FieldInfo[0];
    }
}
