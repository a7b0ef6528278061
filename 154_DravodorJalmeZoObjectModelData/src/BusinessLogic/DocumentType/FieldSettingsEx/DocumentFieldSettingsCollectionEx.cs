#region Using Directives

using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using System.Collections;

using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentType.FieldSettings;
using Dravodor.JalmeZo.ObjectModel.Data.Views;

using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using System.Globalization;

#endregion

namespace Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentType.FieldSettingsEx
{
    /// <summary>
    /// Column list of a document view, persisted as XML through RootElementEx. Element 0 of the
    /// serialized array is always the default column template and is kept apart in _DefaultScheme;
    /// the real columns follow from element 1 on.
    /// </summary>
    internal class DocumentFieldSettingsCollectionEx : IFieldSettingsCollection, IPersistStream
    {
        /// <summary>
        /// One serializer for the root type is shared by all instances, since building an
        /// XmlSerializer is costly.
        /// </summary>
        private static readonly XmlSerializer _Serializer =
            new XmlSerializer(typeof (RootElementEx));

        private readonly IJalmeZoSession _Session;

        private readonly List<IFieldSettings> _InnerList = new List<IFieldSettings>();

        private RootElementEx _RootElement = new RootElementEx();

        /// <summary>
        /// Used until Load replaces it; Add copies widths, alignment, sort and visibility from it
        /// into every new column.
        /// </summary>
        private FieldAttributes _DefaultScheme = new DefaultColumnScheme();

        /// <summary>
        /// Конструктор коллекции
        /// </summary>
        public DocumentFieldSettingsCollectionEx(IJalmeZoSession session)
        {
            if ( session == null )
                throw new ArgumentNullException("session");
            _Session = session;
        }

        /// <summary>
        /// Gives a column a bare attribute built from its own display name and a tag made of the
        /// hex Type and the id parsed from Kind. If either parse throws, the column is left as it
        /// was.
        /// </summary>
        private void _SetNullAttribute(FieldAttributes curItem)
        {
            Int16 lExtractAttibuteId = 0;
            Int16 lType = 0;
            try
            {
                // Type is read as hex and cut to 16 bits, so "1E" gives 0x001E and "A" gives
                // 0x000A.
                lType = (short)(Convert.ToInt32(curItem.Type, 16) & 0xFFFF);
                lExtractAttibuteId = _ExtractAttibuteId(curItem);
            }
            catch
            {
                // Returning here still runs the finally block, which assigns the attribute using
                // whatever lType and lExtractAttibuteId held when the exception was thrown.
                return;
            }
            finally
            {
                AttributeDescriptionHolderSimple lAttribute = new AttributeDescriptionHolderSimple(curItem.DisplayName, new TPropertyTag(lType, lExtractAttibuteId));
                curItem.Attribute = lAttribute;
            }

        }

        /// <summary>
        /// Kind may hold a hex id with or without a "0x" prefix; "0x3001" and "3001" both give
        /// 0x3001. An empty Kind gives 0.
        /// </summary>
        private static Int16 _ExtractAttibuteId(FieldAttributes curItem)
        {
            if ( string.IsNullOrEmpty(curItem.Kind) )
                return 0;
            Int16 lAttibuteId;
            string lIdString = curItem.Kind.Trim();
            // A leading "0x" is removed before parsing; shorter Kind text is parsed as it is.
            if ( lIdString.StartsWith("0x") )
                lIdString = lIdString.Substring(2);
            //attribute id
            if ( !Int16.TryParse(lIdString, NumberStyles.HexNumber, NumberFormatInfo.CurrentInfo, out lAttibuteId) )
                if ( lIdString == "PR_DISPLAY_NAME" )
                    lAttibuteId = 0x3001;
            // A Kind that is neither hex nor the one known name gives 0, the default that TryParse
            // leaves on failure.
            return lAttibuteId;
        }

        /// <summary>
        /// Метод связывающий запись о колонке с соответствующим атрибутом.
        /// </summary>
        private void _SetAttributes()
        {
            foreach ( FieldAttributes curItem in _InnerList )
            {
                // Named columns store Kind as "category#:#attribute"; Add writes the category part
                // with a "FDCategoryAttribute:" prefix.
                if ( curItem.KindType == (int)EKindType.kindtypeNamed && !string.IsNullOrEmpty(curItem.Kind) )
                {
                    //получаем категорию
                    string[] StrArrayAttribute = curItem.Kind.Split(new string[] { "#:#" }, StringSplitOptions.RemoveEmptyEntries);
                    // Anything other than exactly two non-empty parts cannot be resolved, so the
                    // column falls back to a bare attribute.
                    if ( StrArrayAttribute.Length != 2 || string.IsNullOrEmpty(StrArrayAttribute[0]) || string.IsNullOrEmpty(StrArrayAttribute[1]) )
                    {
                        _SetNullAttribute(curItem);
                        continue;
                    }
                    string NameCategory = StrArrayAttribute[0];
                    string NameAttribute = StrArrayAttribute[1];
                    ICategoryDescriptionHolder[] Categories = _Session.CategoriesManager.FindCategories(NameCategory);
                    // Only a single null result is rejected. An empty array would make
                    // Categories[0] throw below.
                    if ( Categories.Length==1 && Categories[0] == null )
                    {
                        _SetNullAttribute(curItem);
                        continue;
                    }
                        
                    // When the category has no attribute of that name, the indexer result is null
                    // and the next check falls back.
                    curItem.Attribute = Categories[0][NameAttribute];
                    //получили атрибут, мы можем его записать
                    if ( curItem.Attribute == null )
                    {
                        _SetNullAttribute(curItem);
                        continue;
                    }
                }
                else if ( curItem.KindType == (int)EKindType.kindtypeValue )
                {
                    // Value columns carry only a raw tag in Kind, so their attribute is always
                    // rebuilt from Type and Kind.
                    _SetNullAttribute(curItem);
                    //не знаем откуда, но тихонько получим из поля тип
                    //мы не знасем тег
                    continue;
                }
                else
                {
                    _SetNullAttribute(curItem);
                }
            }
        }

        /// <summary>
        /// Преобразует коллекцию в в IList
        /// </summary>
        /// <returns></returns>
        public IList ConvertToIList()
        {
            // Returns the live list, not a copy, so changes made through it change this
            // collection.
            return _InnerList;
        }

        #region IPersistStream members

        /// <summary>
        /// <b>IPersistStream method</b>
        /// <br/>
        /// Specifies whether the object's representation has changed since its last save;
        /// false indicates no changes.
        /// </summary>
        /// <remarks>Not used in this implementation.</remarks>
        bool IPersistStream.Dirty
        {
            get
            {
                throw new System.Exception("The method or operation is not implemented.");
            }
        }

        /// <summary>
        /// <b>IPersistStream method</b>
        /// <br/>
        /// Reads the representation of the object from the specified stream.
        /// </summary>
        /// <param name="stream">
        /// Stream from which the object is read.
        /// </param>
        public void Load(Stream stream)
        {
            // Load replaces all columns; the previous list and the previous template are
            // discarded.
            _InnerList.Clear();
            _RootElement = (RootElementEx)_Serializer.Deserialize(stream);
            // Element 0 must be the template. A file with no elements throws
            // IndexOutOfRangeException here.
            _DefaultScheme = _RootElement.childElement.childElementArray[0];
            if ( _DefaultScheme == null )
                throw new Exception(Resource.FailDefaultScheme);

            // Starts at 1 to skip the template.
            for ( int i = 1; i < _RootElement.childElement.childElementArray.Length; i++ )
                Add(_RootElement.childElement.childElementArray[i]);

            // Attributes can only be bound after every column is in the list.
            _SetAttributes();

            // The array is dropped after loading; Save rebuilds it from _InnerList each time.
            _RootElement.childElement.childElementArray = null;
        }

        /// <summary>
        /// <b>IPersistStream method</b>
        /// <br/>
        /// Writes the representation of the object to the specified stream.
        /// </summary>
        /// <param name="stream">
        /// Stream to which the object is written.
        /// </param>
        public void Save(Stream stream)
        {
            // One extra slot at the front for the template, so the layout matches what Load
            // expects.
            _RootElement.childElement.childElementArray = new FieldAttributes[_InnerList.Count + 1];

            if ( _DefaultScheme != null )
                _RootElement.childElement.childElementArray[0] = _DefaultScheme;
            else
                throw new Exception(Resource.FailDefaultScheme);

            for ( int i = 1; i <= _InnerList.Count; i++ )
            {
                // Null columns leave an empty slot in the array. Each entry must be a
                // FieldAttributes, or the cast throws.
                if ( _InnerList[i - 1] != null )
                    _RootElement.childElement.childElementArray[i] = (FieldAttributes)_InnerList[i - 1];
            }
            _Serializer.Serialize(stream, _RootElement);
        }


        /// <summary>
        /// Метод проверяет существует-ли данный атрибут в коллекции настроек колонок
        /// </summary>
        /// <param name="attribute">Проверяемый атрибут</param>
        /// <returns>результат проверки</returns>
        public bool IsExists(IAttributeDescriptionHolder attribute)
        {
            foreach ( FieldAttributes curItem in _InnerList )
            {
                switch ( curItem.KindType )
                {
                    case (int)EKindType.kindtypeValue:
                        {
                            // Value columns keep a hex tag id in Kind, which is compared with the
                            // attribute's tag id.
                            if ( _ExtractAttibuteId(curItem) == attribute.Tag.Id )
                                return true;
                            break;
                        }
                    case (int)EKindType.kindtypeNamed:
                        {
                            int start = curItem.Kind.LastIndexOf("#:#");
                            // Named columns match only on the attribute name after the last "#:#";
                            // the category part is ignored.
                            if ( start >= 0 && curItem.Kind.Substring(start + "#:#".Length) == attribute.Name )
                                return true;
                            break;
                        }
                    default:
                        // A column of any other kind is skipped, and the search goes on.
                        break;
                }
            }
            return false;
        }

        /// <summary>
        /// Добавляет колонку в коллекцию
        /// </summary>
        /// <param name="attribute">Атрибут, откуда берём параметры колонки</param>
        /// <returns>Добавленая колонка</returns>
        public IFieldSettings Add(IAttributeDescriptionHolder attribute)
        {
            // Without a template there is nothing to copy defaults from, so nothing is added.
            if ( attribute == null ||
                _DefaultScheme == null )
            {
                return null;
            }

            FieldAttributes curItem = new FieldAttributes();
            //Заполняем поля, используя параметры по умолчанию
            curItem.Width = _DefaultScheme.Width;
            curItem.ColumnWidthMax = _DefaultScheme.ColumnWidthMax;
            curItem.MinimumWidth = _DefaultScheme.MinimumWidth;
            curItem.Version = _DefaultScheme.Version;
            curItem.ColumnAlignment = _DefaultScheme.ColumnAlignment;
            curItem.SortIndex = _DefaultScheme.SortIndex;
            curItem.SortOrderXML = _DefaultScheme.SortOrderXML;
            curItem.Visible = _DefaultScheme.Visible;
            curItem.Removable = _DefaultScheme.Removable;
            curItem.DisplayFormat = _DefaultScheme.DisplayFormat;
            curItem.BkColor = _DefaultScheme.BkColor;
            // Every column built here gets this fixed property-set GUID.
            curItem.Guid = "00020329-0000-0000-c000-000000000046";
            curItem.DisplayLabel = attribute.DisplayName;
            curItem.DisplayName = attribute.DisplayName;
            curItem.Attribute = attribute;
            curItem.KindType = (int)EKindType.kindtypeNamed;
            // Kind uses the named format that _SetAttributes splits on "#:#".
            curItem.Kind = "FDCategoryAttribute:" + attribute.ParentCategory.Name + "#:#" + attribute.Name;
            // Both of these tag types are stored as type "1E". Any other type is written as four
            // hex digits, for example 0x0003 becomes "0003".
            if ( attribute.Tag.Type == 0x0F00 || attribute.Tag.Type == 0x1F00 )
                curItem.Type = "1E";
            else
                curItem.Type = string.Format("{0:X4}", attribute.Tag.Type);

            _InnerList.Add(curItem);

            return curItem;
        }

        /// <summary>
        /// Заполняет коллекцию параметрами колонок из другой коллекции.
        /// </summary>
        /// <param name="fieldSettingsCollection">Коллекция-источник</param>
        public void AssignFrom(IFieldSettingsCollection fieldSettingsCollection)
        {
            // AssignFrom shares the source's items instead of copying them, and it does not
            // replace the template.
            _InnerList.Clear();
            foreach ( IFieldSettings curItem in fieldSettingsCollection )
            {
                _InnerList.Add(curItem);
            }
        }
        #endregion



        #region IFieldSettingsCollection Members

        /// <summary>
        /// Вызывается каждый раз когда меняется состав коллекции.
        /// </summary>
        public event EventHandler CollectionChanged;

        /// <summary>
        /// Обрабатывает событие 
        /// <see cref="CollectionChanged">
        /// CollectionChanged
        /// </see>
        /// </summary>
        /// <param name="e">Параметры события.</param>
        protected virtual void OnCollectionChanged(EventArgs e)
        {
            // Notify outside world of changes in the collection.
            if ( CollectionChanged != null )
                CollectionChanged(this, e);
        }

        /// <summary>
        /// Меняет местами два элемента коллекции
        /// </summary>
        /// <param name="firstElement">Индекс первого элемента</param>
        /// <param name="secondElement">Индекс второго элемента</param>
        /// <returns></returns>
        public bool Swap(int firstElement, int secondElement)
        {
            // Out-of-range indexes and swapping an element with itself are refused, which returns
            // false.
            if ( firstElement < 0 || firstElement >= _InnerList.Count || secondElement < 0 || secondElement >= _InnerList.Count || firstElement == secondElement )
                return false;
            IFieldSettings temp = _InnerList[firstElement];
            _InnerList[firstElement] = _InnerList[secondElement];
            _InnerList[secondElement] = temp;
            return true;
        }

        /// <summary>
        /// Перекладывает один элемент из коллекции, куда надо
        /// </summary>
        /// <param name="fromPosition">индекс перекладываемого элемента</param>
        /// <param name="toPosition">впереди какого элемента положить новый</param>
        /// <returns></returns>
        public bool Move(int fromPosition, int toPosition)
        {
            // Only fromPosition must be valid; an out-of-range target means the end of the list.
            if ( fromPosition < 0 || fromPosition >= _InnerList.Count || fromPosition == toPosition )
                return false;
            if ( toPosition < 0 || toPosition >= _InnerList.Count )
                toPosition = _InnerList.Count - 1;
            IFieldSettings tempElement = _InnerList[fromPosition];
            // The item is placed at the target, then the old copy is removed. Inserting in front
            // of the old copy shifts it one place right, hence the increment. Example: in
            // [A,B,C,D], Move(3,1) inserts D at 1 to give [A,D,B,C,D], then removes index 4.
            if ( toPosition == _InnerList.Count - 1 )
                _InnerList.Add(tempElement);
            else
            {
                _InnerList.Insert(toPosition, tempElement);
                if ( fromPosition > toPosition )
                    fromPosition++;
            }
            // When toPosition is the last index, the old copy stays before the appended one, so
            // its index does not change.
            _InnerList.RemoveAt(fromPosition);
            return true;
        }

        /// <summary>
        /// Определяет индекс указанного элемента списка.
        /// </summary>
        /// <param name="item">Элемент, индекс которого следует вернуть.</param>
        /// <returns></returns>
        public int IndexOf(IFieldSettings item)
        {
            if ( item == null )
                throw new ArgumentNullException("item");

            return _InnerList.IndexOf(item);
        }

        /// <summary>
        /// Вставляет элемент в коллекцию по указанному индексу
        /// </summary>
        /// <param name="index">Индекс, начиная с которого в коллекцию вставляется элемент.</param>
        /// <param name="item">Вставляемый элемент.</param>
        public void Insert(int index, IFieldSettings item)
        {
            if ( item == null )
                throw new ArgumentNullException("item");

            _InnerList.Insert(index, item);
        }

        /// <summary>
        /// Удаляет элемент коллекции, расположенный по указанному индексу.
        /// </summary>
        /// <param name="index">Индекс удаляемого элемента.</param>
        public void RemoveAt(int index)
        {
            _InnerList.RemoveAt(index);
        }

        #region IList<IFieldSettings> Members

        /// <summary>
        /// Возвращает элемент по указанному индексу.
        /// </summary>
        public IFieldSettings this[int index]
        {
            get
            {
                return _InnerList[index];
            }
            set
            {
                _InnerList[index] = value;
            }
        }

        #endregion

        #region ICollection<IFieldSettings> Members

        /// <summary>
        /// Добавляет элемент в коллекцию.
        /// </summary>
        /// <param name="item">Объект, добавляемый в коллекцию.</param>
        void ICollection<IFieldSettings>.Add(IFieldSettings item)
        {
            // Adding an IFieldSettings through the generic collection interface always throws; use
            // the public Add instead.
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Удаляет все элементы из коллекции.
        /// </summary>
        public void Clear()
        {
            _InnerList.Clear();
        }

        /// <summary>
        /// Определяет наличие значения в коллекции.
        /// </summary>
        /// <param name="item">Объект, который необходимо найти в коллекции.</param>
        /// <returns>true, если item найден в коллекции, в противном случае - false.</returns>
        public bool Contains(IFieldSettings item)
        {
            if ( item == null )
                throw new ArgumentException();

            return _InnerList.Contains(item);
        }

        /// <summary>
        /// Копирует элементы коллекции в Array, начиная с определенного элемента Array.
        /// </summary>
        /// <param name="array">
        /// Одномерный массив Array, в который копируются элементы из коллекции. 
        /// Array должен иметь индексацию с нуля.
        /// </param>
        /// <param name="index">
        /// Отсчитываемый от нуля индекс в массиве, определяющий начало копирования.
        /// </param>
        public void CopyTo(IFieldSettings[] array, int index)
        {
            if ( array == null )
                throw new ArgumentNullException();
            if ( index < 0 )
                throw new ArgumentOutOfRangeException();
            // Needs room for every column from index onward; for example 5 columns at index 3 need
            // an array of length 8 or more.
            if ( array.Rank != 1 || index >= array.Length || index + Count > array.Length )
                throw new ArgumentException();

            // Each item is cast to FieldAttributes, so a column of another IFieldSettings type
            // throws.
            foreach ( FieldAttributes curItem in this )
            {
                array[index] = curItem;
                index++;
            }
        }

        /// <summary>
        /// Возвращает количество элементов, содержащихся в коллекции.
        /// </summary>
        public int Count
        {
            get
            {
                return _InnerList.Count;
            }
        }

        #endregion

        #region ICollection Members

        /// <summary>
        /// Указывает, является ли коллекция свойством только для чтения.
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                throw new System.Exception("The method or operation is not implemented.");
            }
        }

        /// <summary>
        /// Удаляет указанный объект из коллекции.
        /// </summary>
        /// <param name="item">Объект, удаляемый из коллекции.</param>
        /// <returns>true, если элемент успешно удален, в противном случае - false.</returns>
        public bool Remove(IFieldSettings item)
        {
            if ( item == null )
                throw new ArgumentException();

            if ( !_InnerList.Remove(item) )
            {
                return false;
            }
            return true;
        }

        #endregion

        #region IEnumerable<IFieldSettings> Members

        /// <summary>
        /// Возвращает перечислитель, осуществляющий итерации по элементам коллекции.
        /// </summary>
        /// <returns>
        /// Объект <see cref="IEnumerator{T}">
        /// IEnumerator&lt;T&gt;</see>, который обеспечивает перебор по коллекции.
        /// </returns>
        public IEnumerator<IFieldSettings> GetEnumerator()
        {
            return _InnerList.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        /// <summary>
        /// Возвращает перечислитель, осуществляющий итерации по элементам коллекции.
        /// </summary>
        /// <returns>
        /// <see cref="IEnumerator">
        /// IEnumerator</see>, который обеспечивает перебор по коллекции.
        /// </returns>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _InnerList.GetEnumerator();
        }
        
        #endregion

        #region IFieldSettingsCollection Members

        /// <summary>
        /// Добавляет указанный элемент в коллекцию наследуемых данных.
        /// </summary>
        /// <param name="baseFieldSettings">
        /// <see cref="IFieldSettings">
        /// IFieldSettings</see>
        /// </param>
        /// <returns>
        /// <see cref="IFieldSettings">
        /// IFieldSettings</see>, который был добавлен в коллекцию.</returns>
        public IFieldSettings Add(IFieldSettings baseFieldSettings)
        {
            // No null check: a null entry is accepted here, and Save later skips it.
            _InnerList.Add(baseFieldSettings);
            return baseFieldSettings;
        }

        #endregion
        #endregion
    }
}
