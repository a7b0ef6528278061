/*
 * Stores one column's display settings as XML attributes and translates them to and from the typed
 * values of IFieldSettings. The copy constructor encodes a source's typed values into strings:
 * alignment names, packed colour numbers, sort codes and format names. The typed properties decode
 * them again on read. When a stored value is empty, getters fall back to the linked attribute
 * description holder for the label, type text and default value format. Kind and
 * SequenceFieldNames are kept in step: _SetKind builds the kind text from a category and names,
 * and the Kind setter, which deserialization also calls, parses the names back out.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;

using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ObjectModel.Data.Views;

using ContentAlignment = System.Windows.Forms.VisualStyles.ContentAlignment;

namespace Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentType.FieldSettingsEx
{
    #region class FieldAttributes
    
    /// <summary>Аттрибуты поля.</summary>
    public class FieldAttributes: ISubFieldSettings, IFieldSettings
    {
        /// <summary>Перевод даты-времени в строковый вид.</summary> 
        /// <remarks>Словарь используется для быстрого перевода имен форматов даты-времени (ex. "LongTimePattern") в формат даты-времени (ex. "HH:mm:ss") и обратно.</remarks>
        public static Dictionary<String, String> DictionaryDateTimePatterns = new Dictionary<string, string>()
        {
            {DateTimeFormatInfo.CurrentInfo.LongTimePattern, "LongTimePattern"},
            {DateTimeFormatInfo.CurrentInfo.ShortTimePattern, "ShortTimePattern"},
            {DateTimeFormatInfo.CurrentInfo.ShortDatePattern, "ShortDatePattern"},
            {"d MMMM yyyy", "SmallDatePattern"},
            {DateTimeFormatInfo.CurrentInfo.LongDatePattern, "LongDatePattern"},
            {DateTimeFormatInfo.CurrentInfo.FullDateTimePattern, "FullDateTimePattern"},
            {"MMM dd, yyyy hh:mm:ss tt", "LongUSWithMonthDateTimePattern"},
            {"dd.MM.yyyy HH:mm:ss tt", "LongDateTimePattern"},
            {"MM/dd/yyyy hh:mm:ss tt", "LongUSDateTimePattern"},
        };

        /// <summary>Перевод времени в строковый вид.</summary> 
        /// <remarks>Словарь используется для быстрого перевода имен форматов времени (ex. "ShortTimePattern") в формат времени (ex. "HH:mm:ss") и обратно.</remarks>
        public static Dictionary<String, String> DictionaryTimePatterns = new Dictionary<string, string>
        {
            {DateTimeFormatInfo.CurrentInfo.LongTimePattern, "LongTimePattern"},
            {DateTimeFormatInfo.CurrentInfo.ShortTimePattern, "ShortTimePattern"}
        };

        /// <summary>Перевод даты в строковый вид.</summary> 
        /// <remarks>Словарь используется для быстрого перевода имен форматов даты (ex. "ShortDatePattern") в формат даты (ex. "dd.MM.yyyy") и обратно.</remarks>
        public static Dictionary<String, String> DictionaryDatePatterns = new Dictionary<string, string>
        {
            {DateTimeFormatInfo.CurrentInfo.ShortDatePattern, "ShortDatePattern"},
            {"d MMMM yyyy", "SmallDatePattern"},
            {DateTimeFormatInfo.CurrentInfo.LongDatePattern, "LongDatePattern"},
        };

        #region Fields
        
        /// <summary>
        /// Stored label; DisplayLabel returns the holder's DisplayName instead while this is null
        /// or empty.
        /// </summary>
        private string _DisplayLabel;
        /// <summary>
        /// Alignment as one of the names produced by ContentAlignmentToString; any other text reads
        /// back as Left.
        /// </summary>
        private string _ColumnAligment;
        /// <summary>
        /// Kind text of the form "FDCategoryAttribute:{category}#:#{name}", or with several names
        /// joined by "#:#"; each _SetKind call that builds it also sets _KindType to 1.
        /// </summary>
        private string _Kind;
        /// <summary>
        /// Type text kept for serialization; Type returns it only when no attribute description
        /// holder is linked.
        /// </summary>
        private string _Type;
        private string _Giud;

        /// <summary>
        /// Alias of the attribute; the copy constructor empties it when it equals the holder's own
        /// DisplayName, so only a real rename is kept.
        /// </summary>
        private string _DisplayName;
        private string _DisplayFormat;

        /// <summary>
        /// Background colour as the decimal text of R | G &lt;&lt; 8 | B &lt;&lt; 16; null means no
        /// colour and makes BackColor return null.
        /// </summary>
        private string _BkColor;
        /// <summary>Ширина максимальная</summary>
        private int _ColumnWidthMax;
        /// <summary>Ширина текущая</summary>
        private int _Width;
        /// <summary>Ширина минимальная</summary>
        private int _MinimumWidth;

        /// <summary>
        /// Sort direction code: -1 none, 0 ascending, 1 descending, as written by the SortOrder
        /// setter; an instance never given a sort keeps -1.
        /// </summary>
        private int _SortOrder = -1;
        /// <summary>
        /// Starts at -1 when no sort index is given; stored and returned unchanged.
        /// </summary>
        private int _SortIndex = -1;

        private int _Version;
        /// <summary>
        /// Set to 1 by _SetKind when it builds a kind; otherwise copied from a source or read from
        /// XML, and 0 on a fresh instance.
        /// </summary>
        private int _KindType;

        private bool _Visible;
        private bool _Removable;

        /// <summary>
        /// Exposed only through the explicit IFieldSettings member, which is marked XmlIgnore, so
        /// it lives in memory but is not written to XML.
        /// </summary>
        private int _DisplayIndex;

        /// <summary>
        /// Linked attribute description; not serialized, and used as the fallback by DisplayLabel,
        /// ValueFormat and Type.
        /// </summary>
        private IAttributeDescriptionHolder _AttributeDescriptionHolder;

        /// <summary>
        /// Created on the first read of IFieldSettings.Style and then reused, so changes callers
        /// make to the returned style stay on this instance.
        /// </summary>
        private DataGridViewCellStyle _Style;

        /// <summary>
        /// Names that follow the category in the kind text; null when the kind names a single
        /// attribute or could not be parsed.
        /// </summary>
        private string[] _SequenceFieldNames = null;

        /// <summary>
        /// _FormatOld is serialized as "format" and _Format as "format2"; the ValueFormat setter
        /// puts a known pattern's name into _Format only, and any other value into both.
        /// </summary>
        private string _FormatOld;
        private string _Format;

        #endregion

        #region Constructors

        /// <summary>Инициализирует экземпляр класса.</summary>
        public FieldAttributes()
        {
        }

        /// <summary>Инициализирует экземпляр класса.</summary>
        public FieldAttributes(IFieldSettings source)
        {
            if (source == null)
                throw new ArgumentNullException("source");

            // Typed values from the source are encoded into the string forms that get serialized.
            _ColumnAligment = ContentAlignmentToString(source.Alignment);
            _AttributeDescriptionHolder = source.Attribute;
            // Without a source colour _BkColor stays null, so BackColor reads back as null rather
            // than as a colour.
            if (source.BackColor.HasValue)
                _BkColor = ColorToReverseString(source.BackColor.Value);

            // Label and alias start out equal; the alias is then cleared when it only repeats the
            // holder's name.
            _DisplayLabel = _DisplayName = source.DisplayName;
            if (source.Attribute != null && _DisplayName == source.Attribute.DisplayName)
                _DisplayName = string.Empty;

            _MinimumWidth = source.MinimumWidth;
            _SortIndex = source.SortIndex;
            // Assigned through the properties so the sort code gets its -1 offset and a known
            // date-time pattern is stored by name.
            SortOrder = source.SortOrder;
            _Style = source.Style;
            ValueFormat = source.ValueFormat;
            _Visible = source.Visible;
            _Width = source.Width;
            _DisplayIndex = source.DisplayIndex;

            // A source that carries its own kind has it copied verbatim together with its names
            // and kind type. Otherwise a kind is built from the source's attribute with no
            // sequence names. With neither, the kind stays null.
            ISubFieldSettings subSource = source as ISubFieldSettings;
            if ((subSource != null) && (subSource.Kind != null))
            {
                _SequenceFieldNames = subSource.SequenceFieldNames;
                _Kind = subSource.Kind;
                _KindType = subSource.KindType;
            }
            else if (source.Attribute != null)
            {
                // ParentCategory.Name is read here, before the call and outside _SetKind's try
                // block, so the attribute needs a parent category at this point.
                _SetKind(source.Attribute, source.Attribute.ParentCategory.Name, null);
            }
        }

        /// <summary>Инициализирует экземпляр класса.</summary>
        public FieldAttributes(IAttributeDescriptionHolder iAttributeDescriptionHolder,
            string parentCategoryName, params string[] sequenceFieldNames)
        {
            // With no names passed, params yields an empty array and _SetKind falls back to the
            // single-attribute form built from the holder's name.
            _AttributeDescriptionHolder = iAttributeDescriptionHolder;
            _SequenceFieldNames = sequenceFieldNames;

            _SetKind(
                _AttributeDescriptionHolder, parentCategoryName,
                _SequenceFieldNames);
        }

        /// <summary>
        /// Builds the single-attribute kind; for example, category "Docs" and name "Subject" give
        /// "FDCategoryAttribute:Docs#:#Subject". Any exception, such as from a null holder, is
        /// swallowed and leaves _Kind and _KindType as they were.
        /// </summary>
        void _SetKind(IAttributeDescriptionHolder iAttributeDescriptionHolder, string parentCategoryName)
        {
            try
            {
                _Kind = string.Format("FDCategoryAttribute:{0}#:#{1}",
                    parentCategoryName, iAttributeDescriptionHolder.Name);
                _KindType = 1;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Builds the kind from the category and every sequence name in place of the holder's name;
        /// for example, "Docs" with ["A","B"] gives "FDCategoryAttribute:Docs#:#A#:#B". A null or
        /// empty array defers to the single-attribute overload. The names themselves are not stored
        /// here; callers set _SequenceFieldNames.
        /// </summary>
        void _SetKind(
            IAttributeDescriptionHolder iAttributeDescriptionHolder,
            string parentCategoryName, string[] sequenceFieldNames)
        {
            try
            {
                if (sequenceFieldNames == null || sequenceFieldNames.Length == 0)
                {
                    _SetKind(iAttributeDescriptionHolder, parentCategoryName);
                }
                else
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append(string.Format("FDCategoryAttribute:{0}#:#", parentCategoryName));
                    for (int i = 0; i < sequenceFieldNames.Length; i++)
                    {
                        sb.Append(sequenceFieldNames[i]);
                        // The separator goes only between names, so the text never ends in "#:#"
                        // and the Kind setter splits it back into the same pieces.
                        if (i + 1 != sequenceFieldNames.Length)
                            sb.Append("#:#");
                    }
                    _Kind = sb.ToString();
                    _KindType = 1;
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region Attribute public properties

        /// <summary>Выводимое имя хозяина (аттрибута).</summary>
        [XmlAttribute("displayLabel")]
        public string DisplayLabel
        {
            get
            {
                // An empty stored label falls back to the holder's DisplayName; with no holder the
                // stored value, possibly null, is returned.
                if (string.IsNullOrEmpty(_DisplayLabel) &&
                    _AttributeDescriptionHolder != null)
                {
                    return _AttributeDescriptionHolder.DisplayName;
                }
                return _DisplayLabel;
            }
            set { _DisplayLabel = value; }
        }

        /// <summary>Выводимое имя (алиас) аттрибута.</summary>
        /// <remarks>Если не задано, то аттрибут не переименовывается.</remarks>
        [XmlAttribute("displayName")]
        public string DisplayName
        {
            get { return _DisplayName; }
            set { _DisplayName = value; }
        }

        /// <summary>Ширина столбца.</summary>
        [XmlAttribute("columnWidth")]
        public int Width
        {
            get { return _Width; }
            set { _Width = value; }
        }

        /// <summary>Минимальная рекомендуемая ширина столбца.</summary>
        [XmlAttribute("columnWidthMin")]
        public int MinimumWidth
        {
            get { return _MinimumWidth; }
            set { _MinimumWidth = value; }
        }
        
        /// <summary>Максимальная рекомендуемая ширина столбца.</summary>
        [XmlAttribute("columnWidthMax")]
        public int ColumnWidthMax
        {
            get { return _ColumnWidthMax; }
            set { _ColumnWidthMax = value; }
        }

        /// <summary> Выравнивание содержимого в столбце (влево, вправо, по центру)</summary>
        [XmlAttribute("columnAlignment")]
        public string ColumnAlignment
        {
            get { return _ColumnAligment; }
            set { _ColumnAligment = value; }
        }

        /// <summary>Формат отображения</summary>
        [XmlAttribute("displayFormat")]
        public string DisplayFormat
        {
            get { return _DisplayFormat; }
            set { _DisplayFormat = value; }
        }

        /// <summary>Конвертирует название формата в формат даты-времени</summary>
        private string _GetDateTimeFormat(string value)
        {
            // Maps the listed percent codes to patterns of the current culture, except "%c", which
            // gets a fixed pattern; any other value, including null, is returned unchanged.
            switch (value)
            {
                case "%#c":
                    return DateTimeFormatInfo.CurrentInfo.LongDatePattern;
                case "%#x":
                    return DateTimeFormatInfo.CurrentInfo.ShortDatePattern;
                case "%x":
                    return DateTimeFormatInfo.CurrentInfo.ShortDatePattern;
                case "%X":
                    return DateTimeFormatInfo.CurrentInfo.LongTimePattern;
                case "%c":
                    return "dd.MM.yyyy HH:mm:ss tt";
                default:
                    return value;
            }
        }

        /// <summary>Формат для даты-времени, числа.</summary>
        [XmlIgnore]
        public string ValueFormat
        {
            get
            {
                // The newer format2 value wins over the older format value when both are set.
                string returnValue =
                    !String.IsNullOrEmpty(_Format) ? _Format : _FormatOld;
                // With nothing stored, the default comes from the holder's attribute format: short
                // date for dates, short time for times and a fixed pattern for date-times. Strings
                // and other formats get no default.
                if (string.IsNullOrEmpty(returnValue) &&
                    _AttributeDescriptionHolder != null)
                {
                    try
                    {
                        switch (_AttributeDescriptionHolder.Format)
                        {
                            case AttributeFormat.Date:
                            case AttributeFormat.DateUTC:
                                returnValue = DateTimeFormatInfo.CurrentInfo.ShortDatePattern;
                                break;
                            case AttributeFormat.Time:
                            case AttributeFormat.TimeUTC:
                                returnValue = DateTimeFormatInfo.CurrentInfo.ShortTimePattern;
                                break;
                            case AttributeFormat.DateTime:
                            case AttributeFormat.DateTimeUTC:
                                returnValue = "dd.MM.yyyy HH:mm:ss tt";
                                break;
                            case AttributeFormat.String:
                            case AttributeFormat.StringMultiLine:
                                break;
                            default:
                                break;
                        }
                    }
                    catch (NotImplementedException)
                    { 
                        // попытка доступа к аттрибуту настраиваемого свойства
                        // форматы настраиваемых свойств получить невозможно
                        // поэтому формат будет браться из серии полей
                    }
                }
                else
                {
                    // чтение сохранённых настроек
                    foreach(var item in DictionaryDateTimePatterns)
                        if (item.Value.Equals(_Format))
                            return item.Key;
                }
                // When a value is stored, the loop above first resolves _Format as a pattern name;
                // for example, "ShortDatePattern" returns the reading culture's short date
                // pattern. Only unmatched values and holder defaults reach this percent-code
                // conversion. The loop compares _Format alone, so a value held only in _FormatOld
                // is never resolved as a name.
                return _GetDateTimeFormat(returnValue);
            }
            set
            {
                string convertFormat;
                // A value equal to a known pattern of the current culture is stored as its name in
                // _Format only, leaving _FormatOld untouched. For example, assigning the short
                // date pattern stores "ShortDatePattern", while "0.00" or null goes into both
                // fields. The stored name then resolves to whatever pattern the reading culture
                // has.
                if (!String.IsNullOrEmpty(value) && DictionaryDateTimePatterns.TryGetValue(value, out convertFormat))
                {
                    _Format = convertFormat;
                }
                else
                {
                    _Format = value;
                    _FormatOld = value;
                }
            }
        }

        /// <summary>Формат для даты-времени, числа.</summary>
        [XmlAttribute("format")]
        public string FormatOld
        {
            get { return _FormatOld; }
            set { _FormatOld = value; }
        }

        [XmlAttribute("format2")]
        public string Format
        {
            get { return _Format; }
            set { _Format = value; }
        }

        /// <summary >Флаг того, что это FD запись с доп. данными, которую необходимо обработать определенным образом</summary>
        [XmlAttribute("kindType")]
        public int KindType
        {
            get { return _KindType; }
            set { _KindType = value; }
        }

        /// <summary>
        /// Kind is serialized; setting it, as deserialization does, also rebuilds
        /// SequenceFieldNames, which has no setter and is not serialized itself.
        /// </summary>
        [XmlAttribute("kind")]
        public string Kind
        {
            get { return _Kind; }
            set
            {
                _Kind = value;
                try
                {
                    // Empty pieces are removed, so the first piece is the
                    // "FDCategoryAttribute:{category}" prefix and the rest are names; for example,
                    // "FDCategoryAttribute:Docs#:#A#:#B" gives ["A","B"].
                    string[] stringsKind = _Kind.Split(new string[] { "#:#" },
                        StringSplitOptions.RemoveEmptyEntries);

                    // Exactly two pieces means a single attribute name, which is kept as null
                    // names rather than as a one-element array.
                    if (stringsKind == null || stringsKind.Length == 2)
                    {
                        _SequenceFieldNames = null;
                    }
                    else
                    {
                        List<string> sequenceFieldNames = new List<string>();
                        for (int i = 1; i < stringsKind.Length; i++)
                        {
                            sequenceFieldNames.Add(stringsKind[i]);
                        }
                        // A kind with no separator produces an empty list here, and so also null
                        // names.
                        if (sequenceFieldNames == null || sequenceFieldNames.Count == 0)
                            _SequenceFieldNames = null;
                        else
                            _SequenceFieldNames = sequenceFieldNames.ToArray();
                    }
                }
                catch
                {
                    // A null kind throws in Split and lands here, leaving the names null; this
                    // setter never changes KindType.
                    _SequenceFieldNames = null;
                }
            }
        }

        [XmlIgnore]
        public string[] SequenceFieldNames
        {
            get { return _SequenceFieldNames; }
        }

        /// <summary>Тип аттрибута в шестнадцатеричном виде (при наличии берется из _AttributeDescriptionHolder).</summary>
        [XmlAttribute("type")]
        public string Type
        {
            get
            {
                // With a holder, the text is the tag type in uppercase hexadecimal (for example,
                // 31 gives "1F"), and any stored _Type is ignored.
                if (_AttributeDescriptionHolder != null)
                    return string.Format("{0:X}", _AttributeDescriptionHolder.Tag.Type);
                return _Type;
            }
            set { _Type = value; }
        }

        /// <summary>GUID.</summary>
        [XmlAttribute("guid")]
        public string Guid
        {
            get { return _Giud; }
            set { _Giud = value; }
        }

        /// <summary>Цвет фона в строковом виде.</summary>
        [XmlAttribute("columnBkColor")]
        public string BkColor
        {
            get { return _BkColor; }
            set { _BkColor = value; }
        }

        [XmlIgnore]
        public SortOrder SortOrder
        {
            get
            {
                // Decodes the code written by the setter: 0 is Ascending, 1 is Descending, and -1
                // or any other value is None.
                SortOrder result = SortOrder.None;
                if (_SortOrder == 0)
                    result = SortOrder.Ascending;
                else if (_SortOrder == 1)
                    result = SortOrder.Descending;
                return result;
            }
            // Stores the enum value minus one, so None, Ascending and Descending (0, 1, 2) become
            // -1, 0 and 1 and round-trip through the getter.
            set { _SortOrder = (int)value - 1; }
        }

        /// <summary>
        /// The raw code is what XML holds, under "sortOrder"; the serializer ignores SortOrder
        /// itself.
        /// </summary>
        [XmlAttribute("sortOrder")]
        public int SortOrderXML
        {
            get { return _SortOrder; }
            set { _SortOrder = value; }
        }

        [XmlAttribute("sortIndex")]
        public int SortIndex
        {
            get { return _SortIndex; }
            set { _SortIndex = value; } 
        }

        #endregion

        #region Additional public attributes

        /// <summary>Поле видимо.</summary> 
        [XmlAttribute("visible")]
        public bool Visible
        {
            get { return _Visible; }
            set { _Visible = value; }
        }

        /// <summary>Можно ли удалить столбец.</summary>
        [XmlAttribute("removable")]
        public bool Removable
        {
            get { return _Removable; }
            set { _Removable = value; }
        }

        /// <summary>Версия класса.</summary>
        [XmlAttribute("Version")]
        public int Version
        {
            get { return _Version; }
            set { _Version = value; }
        }

        #endregion

        #region ISubFieldSettings Members

        private static short _GetTypeFromString(string value)
        {
            // Parses the hexadecimal text produced by Type and keeps its low 16 bits; for example,
            // "1F" gives 31.
            return (Int16)(Convert.ToInt32(value, 16) & 0xFFFF);
        }

        [XmlIgnore]
        DataGridViewCellStyle IFieldSettings.Style
        {
            get
            {
                // Created once and then returned on every read; the NullValue rule below is
                // re-applied each time.
                if (_Style == null)
                {
                    _Style = new DataGridViewCellStyle();
                }
                // Only an OverflowException from parsing the type text is caught; the style is
                // then returned without the NullValue change.
                try
                {
                    // Показать CheckBox для булевых аттрибутов
                    if (_GetTypeFromString(this.Type) == 11)
                    {
                        _Style.NullValue = false;
                    }
                }
                catch (OverflowException)
                {
                }
                return _Style;
            }
        }

        [XmlIgnore]
        bool IFieldSettings.Resizable
        {
            // Resizable unless the maximum width equals the minimum. Both start at 0, so a fresh
            // instance reports not resizable, and assignments are ignored.
            get { return _ColumnWidthMax != _MinimumWidth; }
            set { }
        }

        [XmlIgnore]
        public IAttributeDescriptionHolder Attribute
        {
            // Settable link for callers; the explicit IFieldSettings member below exposes the same
            // field read-only.
            get { return _AttributeDescriptionHolder; }
            set { _AttributeDescriptionHolder = value; }
        }

        [XmlIgnore]
        IAttributeDescriptionHolder IFieldSettings.Attribute
        {
            get { return _AttributeDescriptionHolder; }
        }

        /// <summary>Индекс для отображения.</summary>
        [XmlIgnore]
        int IFieldSettings.DisplayIndex
        {
            get { return _DisplayIndex; }
            set { _DisplayIndex = value; }
        }

        /// <summary>Реализация интерфейса.</summary>
        [XmlIgnore]
        public System.Drawing.Image DisplayImage
        {
            // Both accessors throw on use; XmlIgnore keeps the serializer from reading this
            // member.
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        /// <summary>Реализация интерфейса.</summary>
        [XmlIgnore]
        public DisplayFlags DisplayFlags
        {
            // Like DisplayImage, both accessors throw on use and the serializer skips the member.
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        /// <summary>Цвет фона элемента.</summary>
        [XmlIgnore]
        public Color? BackColor
        {
            get
            {
                // The stored text is decoded on every read; a null string gives null, and text
                // that is not an integer makes Convert.ToInt32 throw.
                if (_BkColor != null)
                    return StringToColor(_BkColor);
                return null;
            }
            set
            {
                // A null value clears the colour instead of storing a number.
                if (value.HasValue)
                    _BkColor = ColorToReverseString(value.Value);
                else
                    _BkColor = null;
            }
        }
  
        #region Конвертация цвета в строку и обратно

        /// <summary>Конвертирует цвет в строку для записи в XML </summary>
        public static string ColorToReverseString(Color color)
        {
            // Packs red into the low byte, green into the next and blue into the third, dropping
            // alpha; for example, R=255, G=128, B=0 gives 255 + 32768, written as "33023".
            return Convert.ToString(color.R | (color.G << 8) | (color.B <<16));
        }

        /// <summary>Конвертирует цвет из строки обратно</summary>
        public static Color StringToColor(string strVal)
        {
            int intBkColor = Convert.ToInt32(strVal);

            // A stored 0 reads back as the system Window colour, so pure black, which packs to 0,
            // returns as that colour.
            if (intBkColor == 0)
            {
                return Color.FromKnownColor(KnownColor.Window);
            }

            // Unpacks the bytes in the order ColorToReverseString packed them; "33023" gives
            // r=255, g=128, b=0 at full opacity.
            int r = intBkColor & 0xFF;
            int g = (intBkColor & 0xFF00) >> 8;
            int b = (intBkColor & 0xFF0000) >> 16;

            return Color.FromArgb(255, r, g, b);
        }

        /// <summary>Горизонтальное выравнивание содержимого.</summary>
        [XmlIgnore]
        public ContentAlignment Alignment
        {
            // Decoded on each read from the stored name; null or unknown text reads as Left.
            get { return StringToContentAlignment(_ColumnAligment); }
            set { _ColumnAligment = ContentAlignmentToString(value); }
        }

        private ContentAlignment StringToContentAlignment(string alignment)
        {
            switch (alignment)
            {
                case "ColumnAlignmentCenter":
                    return ContentAlignment.Center;
                case "ColumnAlignmentRight":
                    return ContentAlignment.Right;
                default:
                    return ContentAlignment.Left;
            }
        }

        private string ContentAlignmentToString(ContentAlignment alignment)
        {
            switch (alignment)
            {
                case ContentAlignment.Center:
                    return "ColumnAlignmentCenter";
                case ContentAlignment.Right:
                    return "ColumnAlignmentRight";
                // Left and any unlisted value map to the left-alignment name, which
                // StringToContentAlignment reads back as Left.
                default:
                case ContentAlignment.Left:
                    return "ColumnAlignmentLeft";
            } 
        }

        #endregion

        #endregion

    }
    #endregion
}
