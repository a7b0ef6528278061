/*
 * Defines the XML shape of saved column-view settings: a root object with CLSID and Version
 * attributes holds an array of column entries, each either a FieldAttributes or a
 * DefaultColumnScheme element. FieldAttributes is filled in one of two ways. XmlSerializer can
 * fill its string and integer fields from XML, or its constructor can copy a live IFieldSettings,
 * converting alignment names, reversed-byte colors, shifted sort codes and %-style date formats
 * into the stored form. Reading back through IFieldSettings converts those values again and falls
 * back to the linked attribute description for label, data type and date format when nothing is
 * stored.
 */
using System;
using System.Xml.Serialization;
using System.Drawing;
using Dravodor.JalmeZo.ObjectModel.Data.Views;
using System.Windows.Forms;
using Dravodor.JalmeZo.Applications;
using Dravodor.JalmeZo.ApplicationServer.Proxy;
using Dravodor.JalmeZo.ObjectModel.Applications;

namespace Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentType.FieldSettingsEx
{
    /// <summary>
    /// Состояние сохраненного в XML объекта
    /// </summary>
    public class PersistXMLObjectState
    {
        /// <summary>
        /// Имя структуры для создания столбцов
        /// </summary>
        private String theCLSID;

        /// <summary>
        /// Версия структуры
        /// </summary>
        private Int32 theVersion;

        /// <summary>
        /// Every save writes the CLSID and Version set here as root attributes, and XmlSerializer
        /// needs this parameterless constructor.
        /// </summary>
        public PersistXMLObjectState()
        {
            this.CLSID = "{358472D1-DF7B-430B-8C55-2D7BDFAAA14A}";
            this.Version = 2;
        }

        /// <summary>
        /// Имя структуры для создания столбцов
        /// </summary>
        [XmlAttribute("CLSID")]
        public String CLSID
        {
            get { return theCLSID; }
            set { theCLSID = value; }
        }
        
        /// <summary>
        /// Версия структуры
        /// </summary>
        [XmlAttribute("Version")]
        public Int32 Version
        {
            get { return theVersion; }
            set { theVersion = value; }
        }

        /// <summary>
        /// The two XmlElement attributes let one array hold both element kinds: a FieldAttributes
        /// element becomes a FieldAttributes instance and a DefaultColumnScheme element becomes the
        /// derived DefaultColumnScheme, in document order. While the array is null, no child
        /// elements are written.
        /// </summary>
        [XmlElement(ElementName = "FieldAttributes", Type = typeof(FieldAttributes))]
        [XmlElement(ElementName = "DefaultColumnScheme", Type = typeof(DefaultColumnScheme))]
        public FieldAttributes[] childElementArray = null;
    }

    /// <summary>
    /// Содержит настройки вида
    /// </summary>
    public class ContentsViewSettings : PersistXMLObjectState
    {
        public ContentsViewSettings()
        {
            // The base constructor has already set these same two values before this body runs, so
            // these assignments repeat them.
            this.CLSID = "{358472D1-DF7B-430B-8C55-2D7BDFAAA14A}";
            this.Version = 2;
        }
    }

    /// <summary>
    /// Настройки колонки
    /// </summary>
    public class FieldAttributes : IFieldSettings
    {
        /// <summary>
        /// Метка колонки
        /// </summary>
        private String _DisplayLabel;
        /// <summary>
        /// Выравнивание столбца
        /// </summary>
        private String _ColumnAligment;
        /// <summary>
        /// Тип столбца
        /// </summary>
        private String _Kind;
        /// <summary>
        /// Тип данных
        /// </summary>
        private String _Type;
        /// <summary>
        /// GUID атрибута
        /// </summary>
        private String _Giud;
        /// <summary>
        /// Имя атрибута
        /// </summary>
        private String _DisplayName;
        /// <summary>
        /// Формат значения
        /// </summary>
        private String _DisplayFormat;
        /// <summary>
        /// Формат значения (для диалога отбора)
        /// </summary>
        private String _Format;
        /// <summary>
        /// Цвет фона атрибута
        /// </summary>
        private String _BkColor;
        /// <summary>
        /// Значение порядка сортировки
        /// </summary>
        private Int32 _SortOrder = -1;
        /// <summary>
        /// Значение очередности сортировки
        /// </summary>
        private Int32 _SortIndex = -1;
        /// <summary>
        /// Максимальная ширина столбца
        /// </summary>
        private Int32 _ColumnWidthMax;
        /// <summary>
        /// Ширина столбца
        /// </summary>
        private Int32 _Width;
        /// <summary>
        /// Минимальная ширина столбца
        /// </summary>
        private Int32 _MinimumWidth;
        /// <summary>
        /// Версия формата
        /// </summary>
        private Int32 _Version;
        /// <summary>
        /// Set to 1 by _SetKind once Kind has been built from the linked attribute; otherwise it
        /// stays 0 unless it is assigned or read from XML.
        /// </summary>
        private Int32 _KindType;
        /// <summary>
        /// Видимость столбца
        /// </summary>
        private Boolean _Visible;
        /// <summary>
        /// Возможность удаления из списка выбора атрибутов
        /// </summary>
        private Boolean _Removable;
        /// <summary> 
        /// Индекс в таблице
        /// </summary>
        private Int32 _DisplayIndex;
        /// <summary> 
        /// Атрибут, с которым связана колонка
        /// </summary>
        private IAttributeDescriptionHolder _AttributeDescriptionHolder;
        /// <summary> 
        /// Настройки ячейки
        /// </summary>
        private DataGridViewCellStyle _Style;

        /// <summary>
        /// XmlSerializer uses this constructor and then fills the instance through the public
        /// properties; the sort fields stay at -1, which the SortOrder getter reads as None.
        /// </summary>
        public FieldAttributes()
        {
        }

        #region Загрузка настроек из источника

        /// <summary>
        /// Создает экземпляр диаграмы колонок
        /// </summary>
        /// <param name="source">Источник</param>
        public FieldAttributes(IFieldSettings source)
        {
            if (source == null)
                throw new ArgumentNullException("source");

            // Values are converted into their stored forms as they are copied: alignment becomes a
            // name string and BackColor a reversed-byte decimal string. SortOrder goes through its
            // property, so the enum is shifted down by one, and ValueFormat goes through its
            // setter, so known .NET date patterns become %-codes.
            _ColumnAligment = this.ContentAlignmentToString(source.Alignment);
            _AttributeDescriptionHolder = source.Attribute;
            if (source.BackColor != null)
                _BkColor = ColorToReverseString(source.BackColor.Value);
            if (source.Attribute != null)
            {
                // When the column's name equals the linked attribute's own DisplayName,
                // DisplayName is cleared so that only a renamed column stores a name; DisplayLabel
                // keeps the full text either way.
                _DisplayLabel = _DisplayName = source.DisplayName;
                if (_DisplayName == source.Attribute.DisplayName)
                    _DisplayName = String.Empty;
            }
            else
            {
                _DisplayLabel = _DisplayName = source.DisplayName;
            }
            _MinimumWidth = source.MinimumWidth;
            _SortIndex = source.SortIndex;
            this.SortOrder = source.SortOrder;
            _Style = source.Style;
            this.ValueFormat = source.ValueFormat;
            _Visible = source.Visible;
            _Width = source.Width;
            _DisplayIndex = source.DisplayIndex;

            // Runs last, so Kind and KindType come from the same attribute already stored in
            // _AttributeDescriptionHolder.
            this._SetKind(source.Attribute);
        }

        /// <summary>
        /// Builds Kind from the parent category and attribute names and sets KindType to 1; for
        /// example, category "Doc" and attribute "Date" give "FDCategoryAttribute:Doc#:#Date". If
        /// the holder or its ParentCategory is null, the exception is raised before either field is
        /// assigned and is caught, so both keep their previous values.
        /// </summary>
        private void _SetKind(IAttributeDescriptionHolder iAttributeDescriptionHolder)
        {
            try
            {
                _Kind = String.Format("FDCategoryAttribute:{0}#:#{1}", 
                                    iAttributeDescriptionHolder.ParentCategory.Name, 
                                    iAttributeDescriptionHolder.Name);
                _KindType = 1;
            }
            catch (Exception)
            {
            }
        }


        #endregion

        /// <summary>
        /// Метка колонки
        /// </summary>
        [XmlAttribute("displayLabel")]
        public String DisplayLabel
        {
            get
            {
                // An empty stored label falls back to the attribute's own name, so a column read
                // from XML without a label shows the attribute's DisplayName once Attribute is
                // set.
                if (String.IsNullOrEmpty(_DisplayLabel) && _AttributeDescriptionHolder != null)
                    return _AttributeDescriptionHolder.DisplayName;
                return _DisplayLabel;
            }
            set { _DisplayLabel = value; }
        }

        /// <summary>
        /// Имя атрибута
        /// </summary>
        [XmlAttribute("displayName")]
        public String DisplayName
        {
            get { return _DisplayName; }
            set { _DisplayName = value; }
        }

        /// <summary>
        /// Ширина столбца
        /// </summary>
        [XmlAttribute("columnWidth")]
        public Int32 Width
        {
            get { return _Width; }
            set { _Width = value; }
        }

        /// <summary>
        /// Минимальная ширина столбца
        /// </summary>
        [XmlAttribute("columnWidthMin")]
        public Int32 MinimumWidth
        {
            get { return _MinimumWidth; }
            set { _MinimumWidth = value; }
        }

        /// <summary>
        /// Максимальная ширина колонки
        /// </summary>
        [XmlAttribute("columnWidthMax")]
        public Int32 ColumnWidthMax
        {
            get { return _ColumnWidthMax; }
            set { _ColumnWidthMax = value; }
        }

        /// <summary>
        /// Выравнивание столбца
        /// </summary>
        [XmlAttribute("columnAlignment")]
        public String ColumnAlignment
        {
            get { return _ColumnAligment; }
            set { _ColumnAligment = value; }
        }

        /// <summary>
        /// Формат значения
        /// </summary>
        [XmlAttribute("displayFormat")]
        public String DisplayFormat
        {
            get { return _DisplayFormat; }
            set { _DisplayFormat = value; }
        }

        /// <summary>
        /// Формат значения (для диалога отбора)
        /// </summary>
        [XmlAttribute("format")]
        public String Format
        {
            get 
            { 
                // Only when no format is stored and an attribute is linked, a current-culture
                // pattern is chosen for date, time and date-time attributes and cached in _Format.
                // Later reads and serialization then return that cached pattern even if the
                // culture changes. Other attribute formats, or a NotImplementedException from the
                // holder, leave _Format as it was.
                if (String.IsNullOrEmpty(_Format) && this._AttributeDescriptionHolder != null)
                {
                    try
                    {
                        switch (this._AttributeDescriptionHolder.Format)
                        {
                            case Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeFormat.NDate:
                                _Format = System.Globalization.DateTimeFormatInfo.CurrentInfo.ShortDatePattern;
                            break;
                            case Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeFormat.NTime:
                                _Format = System.Globalization.DateTimeFormatInfo.CurrentInfo.ShortTimePattern;
                            break;
                            case Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeFormat.NDateTime:
                                _Format = System.Globalization.DateTimeFormatInfo.CurrentInfo.FullDateTimePattern;
                            break;
                        }
                    }
                    catch (NotImplementedException)
                    {
                    }
                }
                return _Format; 
            }
            set { _Format = value; }
        }

        /// <summary>
        /// Тип столбца
        /// </summary>
        [XmlAttribute("kindType")]
        public Int32 KindType
        {
            get { return _KindType; }
            set { _KindType = value; }
        }

        /// <summary>
        /// Тип столбца
        /// </summary>
        [XmlAttribute("kind")]
        public String Kind
        {
            get { return _Kind; }
            set { _Kind = value; }
        }

        /// <summary>
        /// Тип данных
        /// </summary>
        [XmlAttribute("type")]
        public String Type
        {
            get
            {
                // With an attribute linked, the value is the attribute tag's type as uppercase hex
                // (10 gives "A") and the stored _Type is ignored; without one, the value read from
                // XML or set earlier is returned.
                if (_AttributeDescriptionHolder != null)
                    return String.Format("{0:X}", _AttributeDescriptionHolder.Tag.Type);
                return _Type;
            }
            set { _Type = value; }
        }

        /// <summary>
        /// GUID атрибута
        /// </summary>
        [XmlAttribute("guid")]
        public String Guid
        {
            get { return _Giud; }
            set { _Giud = value; }
        }

        /// <summary>
        /// Цвет фона атрибута
        /// </summary>
        [XmlAttribute("columnBkColor")]
        public String BkColor
        {
            get { return _BkColor; }
            set { _BkColor = value; }
        }

        /// <summary>
        /// Порядок сортировки
        /// </summary>
        [XmlIgnore]
        public SortOrder SortOrder
        {
            get 
            {
                // Stored codes map 0 to Ascending and 1 to Descending; -1 or any other value gives
                // None.
                SortOrder sortOrder = SortOrder.None;

                if (_SortOrder == 0)
                    sortOrder = SortOrder.Ascending;
                else
                    if (_SortOrder == 1)
                        sortOrder = SortOrder.Descending;

                return sortOrder;
            }
            set 
            {
                // Shifts the WinForms enum down by one: None (0) is stored as -1, Ascending (1) as
                // 0 and Descending (2) as 1, matching the getter.
                _SortOrder = (Int32)value - 1;
            }
        }

        /// <summary>
        /// Порядок сортировки
        /// </summary>
        [XmlAttribute("sortOrder")]
        public Int32 SortOrderXML
        {
            // Carries the raw code to and from XML, since the enum property itself is marked
            // XmlIgnore.
            get { return _SortOrder; }
            set { _SortOrder = value; }
        }

        /// <summary>
        /// Очередность сортировки
        /// </summary>
        [XmlAttribute("sortIndex")]
        public Int32 SortIndex
        {
            get { return _SortIndex; }
            set { _SortIndex = value; }
        }

        /// <summary>
        /// Видимость столбца
        /// </summary>
        [XmlAttribute("visible")]
        public Boolean Visible
        {
            get { return _Visible; }
            set { _Visible = value; }
        }

        /// <summary>
        /// Возможность удаления из списка выбора атрибутов
        /// </summary>
        [XmlAttribute("removable")]
        public Boolean Removable
        {
            get { return _Removable; }
            set { _Removable = value; }
        }

        /// <summary>
        /// Версия формата
        /// </summary>
        [XmlAttribute("Version")]
        public Int32 Version
        {
            get { return _Version; }
            set { _Version = value; }
        }

        #region IFieldSettings Members

        /// <summary>
        /// Parses a hex string and keeps the low 16 bits: "A" gives 10, while "FFFF" gives 65535,
        /// which the unchecked cast turns into -1. A null string yields 0, and more than eight hex
        /// digits throws OverflowException.
        /// </summary>
        private static Int16 _GetTypeFromString(String value)
        {
            return (Int16)(Convert.ToInt32(value, 16) & 0xffff);
        }

        [XmlIgnore]
        DataGridViewCellStyle IFieldSettings.Style
        {
            get
            {
                // The style is created on first read and kept, so each read returns and adjusts
                // the same object.
                if (_Style == null)
                    _Style = new DataGridViewCellStyle();

                try
                {
                    // Reads the raw _Type field, not the Type property, so the check uses the
                    // value stored from XML or a setter rather than the attribute tag; when the
                    // parsed code is 11, the cell shows false for null values.
                    Int16 type = _GetTypeFromString(this._Type);
                    if (type == 11)
                        _Style.NullValue = false;
                }
                catch (OverflowException)
                {
                }

                return _Style;
            }
        }

        [XmlIgnore]
        Boolean IFieldSettings.Resizable
        {
            // A column counts as resizable unless its maximum and minimum widths are equal; the 20
            // and 2048 set by DefaultColumnScheme make it resizable.
            get { return !(this._ColumnWidthMax == this._MinimumWidth); }
            set 
            {
            }
        }

        /// <summary>
        /// Атрибут, с которым связана колонка
        /// </summary>
        [XmlIgnore]
        public IAttributeDescriptionHolder Attribute
        {
            get { return _AttributeDescriptionHolder; }
            set { _AttributeDescriptionHolder = value; }
        }

        [XmlIgnore]
        IAttributeDescriptionHolder IFieldSettings.Attribute
        {
            get { return _AttributeDescriptionHolder; }
        }

        /// <summary>
        /// Индекс в таблице
        /// </summary>
        [XmlIgnore]
        Int32 IFieldSettings.DisplayIndex
        {
            get { return _DisplayIndex; }
            set { _DisplayIndex = value; }
        }

        /// <summary>
        /// Пиктограмма связанного атрибута
        /// </summary>
        [XmlIgnore]
        public Image DisplayImage
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        /// <summary>
        /// Флаги отображения
        /// </summary>
        [XmlIgnore]
        public DisplayFlags DisplayFlags
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        /// <summary>
        /// Цвет фона в таблице
        /// </summary>
        [XmlIgnore]
        public Color? BackColor
        {
            get 
            {
                // The stored string is parsed on each read, so a non-numeric BkColor makes
                // Convert.ToInt32 throw FormatException.
                if (_BkColor != null)
                    return StringToColor(_BkColor);
                return null;
            }
            set 
            {
                if (value != null)
                    _BkColor = ColorToReverseString(value.Value);
                else
                    _BkColor = null;
            }
        }

        /// <summary>
        /// Преобразует цвет в строку обратного формата
        /// </summary>
        /// <param name="color">Цвет</param>
        /// <returns>Строка</returns>
        public static String ColorToReverseString(Color color)
        {
            // Packs red into the low byte, green into the next and blue into the third, then
            // writes the decimal number: R=0, G=128, B=255 gives 32768 + 16711680 = "16744448".
            return Convert.ToString(color.R | color.G << 8 | color.B << 16);
        }

        /// <summary>
        /// Преоразует строковое представление цвета в Color
        /// </summary>
        /// <param name="strVal">Строковое представление цвета</param>
        /// <returns>Цвет</returns>
        public static Color StringToColor(String strVal)
        {
            Int32 iRGB = Convert.ToInt32(strVal);

            // Zero is treated as no color and maps to the system Window color, so pure black
            // written by ColorToReverseString reads back as the Window color.
            if (iRGB == 0)
            {
                return Color.FromKnownColor(KnownColor.Window);
            }

            // Unpacks the same byte order that ColorToReverseString writes and forces alpha to
            // 255; bits above the third byte are dropped.
            Int32 iR = iRGB & 0x000000FF;
            Int32 iG = (iRGB & 0x0000FF00) >> 8;
            Int32 iB = (iRGB & 0x00FF0000) >> 16;

            return Color.FromArgb(255, iR, iG, iB);
        }

        /// <summary>
        /// Выравнивание столбца
        /// </summary>
        [XmlIgnore]
        public System.Windows.Forms.VisualStyles.ContentAlignment Alignment
        {
            get
            {
                return StringToContentAlignment(_ColumnAligment);
            }
            set
            {
                _ColumnAligment = ContentAlignmentToString(value);
            }
        }

        private System.Windows.Forms.VisualStyles.ContentAlignment StringToContentAlignment(String alignment)
        {
            // Unknown strings, including null, fall through to Left, and ContentAlignmentToString
            // does the same for unknown enum values, so every value maps to one of the three
            // alignments.
            switch (alignment)
            {
                case "ColumnAlignmentLeft":
                    return System.Windows.Forms.VisualStyles.ContentAlignment.Left;
                case "ColumnAlignmentCenter":
                    return System.Windows.Forms.VisualStyles.ContentAlignment.Center;
                case "ColumnAlignmentRight":
                    return System.Windows.Forms.VisualStyles.ContentAlignment.Right;
            }
            return System.Windows.Forms.VisualStyles.ContentAlignment.Left;
        }

        private String ContentAlignmentToString(System.Windows.Forms.VisualStyles.ContentAlignment alignment)
        {
            switch (alignment)
            {
                case System.Windows.Forms.VisualStyles.ContentAlignment.Left:
                    return "ColumnAlignmentLeft";
                case System.Windows.Forms.VisualStyles.ContentAlignment.Center:
                    return "ColumnAlignmentCenter";
                case System.Windows.Forms.VisualStyles.ContentAlignment.Right:
                    return "ColumnAlignmentRight";
                default:
                    return "ColumnAlignmentLeft";
            }
        }


        private String _SetDateTimeFormat(String value)
        {
            // Maps five fixed .NET patterns to %-codes for storage, and _GetDateTimeFormat is its
            // exact inverse. For example, "dd.MM.yyyy" is stored as "%x" and read back as
            // "dd.MM.yyyy"; any other string passes through unchanged both ways.
            switch (value)
            {
                case "dd MMMM yyyy HH:mm:ss": return "%#c";
                case "dd MMMM yyyy": return "%#x";
                case "dd.MM.yyyy": return "%x";
                case "HH:mm:ss": return "%X";
                case "dd.MM.yyyy HH:mm:ss": return "%c";
            }
            return value;
        }

        private String _GetDateTimeFormat(String value)
        {
            switch (value)
            {
                case "%#c": return "dd MMMM yyyy HH:mm:ss";
                case "%#x": return "dd MMMM yyyy";
                case "%x": return "dd.MM.yyyy";
                case "%X": return "HH:mm:ss";
                case "%c": return "dd.MM.yyyy HH:mm:ss";
            }
            return value;
        }

        /// <summary>
        /// Формат значения
        /// </summary>
        [XmlIgnore]
        public String ValueFormat
        {
            // The getter goes through Format, so a culture pattern cached there for a date
            // attribute is returned as it is unless it matches one of the five mapped codes.
            get { return _GetDateTimeFormat(Format); }
            set { Format = _SetDateTimeFormat(value); }
        }

        #endregion

    }

    /// <summary>
    /// Схема столбцов по умолчанию
    /// </summary>
    public class DefaultColumnScheme : FieldAttributes
    {
        public DefaultColumnScheme()
        {
            // Defaults for a scheme entry: width 120 within 20 to 2048, left alignment, no sort
            // (-1), Type "A" which _GetTypeFromString reads as 10, and a visible, removable
            // column.
            this.DisplayName = "";
            this.DisplayLabel = "";
            this.DisplayFormat = "";
            this.Width = 120;
            this.MinimumWidth = 20;
            this.ColumnWidthMax = 2048;
            this.ColumnAlignment = "ColumnAlignmentLeft";
            this.DisplayFormat = "";
            this.KindType = 0;
            this.Kind = "";
            this.SortOrderXML = -1;
            this.SortIndex = 0;
            this.Type = "A";
            this.Guid = "";
            this.Format = null;
            this.BkColor = null;
            this.Visible = true;
            this.Removable = true;
            this.Version = 2;
        }
    }

}
