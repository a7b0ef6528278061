/*
 * Keeps the ordered column settings of a document view and moves them to and from XML through
 * RootElementEx. Load deserializes the root, takes array entry 0 as the default column scheme,
 * appends the remaining entries to the inner list and then resolves each entry's attribute through
 * the session's categories manager, putting in a placeholder holder where that fails. Save writes
 * the default scheme back at index 0, followed by the list in order. Add builds a new entry from
 * an attribute and copies its layout values from the default scheme. The remaining members are
 * plain list operations over the same inner list.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;
using Dravodor.JalmeZo.ObjectModel.Data.Views;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentType.FieldSettings;

namespace Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentType.FieldSettingsEx
{
                       
	internal class DocumentFieldSettingsCollectionEx : IFieldSettingsCollection
	{
        /// <summary>
        /// Each constant is the stored text for one DateTimeFormat value, and the two converters
        /// below map between them in both directions.
        /// </summary>
        private const string _LongTime = "%#c";
        private const string _ShortDate = "%#x";
        private const string _LongDate = "%x";        
        private const string _SortableDateTime = "%X";
        private const string _FullDateTime = "%c";

        /// <summary>
        /// Matching is exact and case-sensitive, and any other text, including null, yields
        /// DateTimeFormat.None.
        /// </summary>
        public DateTimeFormat ConvertStrToDataTime(string stringFormat)
                                {
            switch (stringFormat)
                                {
                case _FullDateTime:
                    return DateTimeFormat.FullDateTimePattern;
                case _LongDate:
                    return DateTimeFormat.LongDatePattern;
                case _ShortDate:
                    return DateTimeFormat.ShortDatePattern;
                case _LongTime:
                    return DateTimeFormat.LongTimePattern;
                case _SortableDateTime:
                    return DateTimeFormat.SortableDateTimePattern;
            }

            return DateTimeFormat.None;
        }
        /// <summary>
        /// None and any unlisted value fall back to the sortable text, so None becomes "%X" and
        /// reads back as SortableDateTimePattern, not as None.
        /// </summary>
        public string ConvertDateTimeToStr(DateTimeFormat datatimeFormat)
                                {
            switch (datatimeFormat)
                                {
                case DateTimeFormat.FullDateTimePattern:
                    return _FullDateTime;
                case DateTimeFormat.LongDatePattern:
                    return _LongDate;
                case DateTimeFormat.ShortDatePattern:
                    return _ShortDate;
                case DateTimeFormat.LongTimePattern:
                    return _LongTime;
                case DateTimeFormat.SortableDateTimePattern:
                    return _SortableDateTime;
            }
            return _SortableDateTime;
                        }

        #region Fields

        /// <summary>
        /// One static serializer for RootElementEx is shared by every instance and used by both
        /// Load and Save.
        /// </summary>
        private static XmlSerializer _Serializer = new XmlSerializer(typeof(RootElementEx));
        /// <summary>
        /// The column entries in display order; the default scheme is held separately and is not
        /// part of this list.
        /// </summary>
        private List<IFieldSettings> _InnerList = new List<IFieldSettings>();
        /// <summary>
        /// Needed by _SetAttributes to look up categories during Load; the constructor rejects
        /// null.
        /// </summary>
        IJalmeZoSession _Session;
        
        #endregion

        #region Constructor

        /// <summary>
        /// Starts as a DefaultColumnScheme, so Add works on a new instance before any Load; Load
        /// replaces it with the stored entry 0.
        /// </summary>
        private FieldAttributes _DefaultScheme = new DefaultColumnScheme();
        private RootElementEx _RootElement = new RootElementEx();

		public DocumentFieldSettingsCollectionEx(IJalmeZoSession session)
		{
            if (session == null) throw new ArgumentNullException("session");
            _Session = session;
		}

        #endregion

        #region Implementation of IPersistStream

        /// <summary>
        /// Gives an entry a placeholder attribute built from its own text: Type is parsed as hex
        /// into the tag type (for example "1E" gives 30) and Kind into the tag id. The finally
        /// block runs on both paths, so the entry always gets a placeholder; when parsing throws,
        /// the method returns false and the tag keeps whatever had been parsed before the throw,
        /// zero otherwise.
        /// </summary>
        private bool _SetNullAttribute(FieldAttributes curItem)
        {
            short comntype = 0;
            short tagId = 0;

            try
            {
                comntype = (short)(Convert.ToInt32(curItem.Type, 16) & 0xFFFF);
                tagId = _ExtractAttibuteId(curItem);
            }
            catch
            {
                return false;

            }
            finally
            {

                AttributeDescriptionHolderSimple tempAttribute = new AttributeDescriptionHolderSimple(curItem.DisplayName, new DS.TPropertyTag(comntype, tagId));
                curItem.Attribute = tempAttribute;
            }
            return true;
        }

        /// <summary>
        /// Returns 0 for empty Kind. Otherwise the trimmed text is parsed as a hex Int16, so
        /// "0x0E1B" gives 0x0E1B (3611). The name "PR_DISPLAY_NAME" maps to 0x3001, and any other
        /// unparsable text gives 0, the value TryParse leaves in result.
        /// </summary>
        private static short _ExtractAttibuteId(FieldAttributes curItem)
        {
            if (String.IsNullOrEmpty(curItem.Kind)) return 0;
            short result;
            string tempStr = curItem.Kind.Trim();
            // A leading "0x" is removed before parsing; shorter Kind text is parsed as it is.
            if (tempStr.StartsWith("0x")) tempStr = tempStr.Substring(2);

            if (!Int16.TryParse(tempStr, NumberStyles.HexNumber, NumberFormatInfo.CurrentInfo, out result))
            {
                switch (tempStr)
                {
                    case "PR_DISPLAY_NAME":
                        result = 0x3001;
                        break;
                };
            };
            return result;
        }

        /// <summary>
        /// Compares the untrimmed Kind exactly and case-sensitively, so " 0x0E1B" or "0x0e1b" do
        /// not count as known.
        /// </summary>
        private bool _IsKnownAttributeId(FieldAttributes curItem)
        {
            if (String.IsNullOrEmpty(curItem.Kind)) return false;
            switch (curItem.Kind)
            {
                case "0x0E1B":
                case "PR_DISPLAY_NAME":
                case "0x1090":
                    return true;
            };
            return false;
        }

        private void _SetMAPIAttribute(FieldAttributes item)
{
            item.Kind.Trim(new char[] { '{', '}' });
        }
        /// <summary>
        /// Resolves the Attribute of every entry after Load. A KindType 1 entry must hold exactly
        /// two non-empty parts split by "#:#", the category name and the attribute name. The
        /// category is looked up through the session and the attribute is taken from it by name. A
        /// bad Kind, a single null category result, a missing attribute, a KindType 0 entry or any
        /// other KindType all end in _SetNullAttribute.
        /// </summary>
        private void _SetAttributes()
        {
            for (int i = 0; i < _InnerList.Count; i++)
            {
                var curItem = (FieldAttributes)_InnerList[i];
                if (curItem.KindType == 1 && !String.IsNullOrEmpty(curItem.Kind))
                {
                    string[] srtmp = curItem.Kind.Split(new string[] { "#:#" }, StringSplitOptions.RemoveEmptyEntries);
                    if (srtmp == null || srtmp.Length != 2 || String.IsNullOrEmpty(srtmp[0]) || String.IsNullOrEmpty(srtmp[1]))
                    {
                        _SetNullAttribute(curItem);
                        continue;
                    };
                    string categoryName = srtmp[0];
                    string AttributeName = srtmp[1];

                    ICategoryDescriptionHolder[] catArr = _Session.CategoriesManager.FindCategories(new string[] { categoryName });
                    // A single null result means the category was not found.
                    if (catArr.Length == 1 && catArr[0] == null)
                    {
                        _SetNullAttribute(curItem);
                        continue;
                    }

                    curItem.Attribute = catArr[0][AttributeName];
                    if (curItem.Attribute == null)
                        _SetNullAttribute(curItem);
                                    }
                else if (curItem.KindType == 0)
                {
                    _SetNullAttribute(curItem);
                    continue;
                }
                else
                    _SetNullAttribute(curItem);
                }
            }
        #endregion
        #region IFieldSettingsCollection Members

        /// <summary>
        /// Returns the live inner list, not a copy, so changes made through it change this
        /// collection.
        /// </summary>
        public IList ConvertToIList()
        {
            return _InnerList;
        }

        #endregion
        #region IPersistStream Members

        bool IPersistStream.Dirty
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        /// <summary>
        /// The list is cleared first, so a Load replaces earlier contents instead of merging with
        /// them.
        /// </summary>
        public void Load(Stream stream)
        {
            _InnerList.Clear();
            _RootElement = (RootElementEx)_Serializer.Deserialize(stream);
            // Entry 0 of the stored array is always the default scheme, and the loop below starts
            // at 1 for that reason.
            _DefaultScheme = _RootElement.childElement.childElementArray[0];
            if (_DefaultScheme == null)
                throw new Exception(Resource.FailDefaultScheme);
            for (int i = 1; i < _RootElement.childElement.childElementArray.Length; i++)
            {
                Add(_RootElement.childElement.childElementArray[i]);
            }
            // Attributes are resolved only after every entry has been added, because
            // _SetAttributes walks the whole list.
            _SetAttributes();
            // The array is dropped once its entries live in the list; Save rebuilds it from the
            // list each time.
            _RootElement.childElement.childElementArray = null;
        }

        public void Save(Stream stream)
        {
            // The array holds one slot more than the list. For three entries its length is 4: slot
            // 0 holds the default scheme and slot i holds list item i - 1.
            _RootElement.childElement.childElementArray = new FieldAttributes[_InnerList.Count + 1];
            if (_DefaultScheme != null)
                _RootElement.childElement.childElementArray[0] = _DefaultScheme;
            else
                throw new Exception(Resource.FailDefaultScheme);
            for (int i = 1; i <= _InnerList.Count; i++)
            {
                // A null list item leaves its slot null.
                if (_InnerList[i - 1] != null)
                    _RootElement.childElement.childElementArray[i] = (FieldAttributes)_InnerList[i - 1];
            }
            _Serializer.Serialize(stream, _RootElement);
        }

        #endregion

        #region IFieldSettingsCollection Members

        /// <summary>
        /// A KindType 0 item matches when its hex Kind equals the tag id. A KindType 1 item matches
        /// on the attribute name after the last "#:#". Any other KindType is skipped and the
        /// search goes on with the next item.
        /// </summary>
        public bool IsExists(IAttributeDescriptionHolder attribute)
            {
            // Attribute names are compared with ordinal ==, and the category part of Kind is
            // ignored, so an attribute with the same name from another category also matches.
            for (int i = 0; i < _InnerList.Count; i++)
                {
                var item = (FieldAttributes)_InnerList[i];
                switch (item.KindType)
                    {
                    case 0:
                        if (_ExtractAttibuteId(item) == attribute.Tag.Id)
                            return true;
                        break;

                    case 1:
                        int index = item.Kind.LastIndexOf("#:#");
                        if (index >= 0)
                            {
                            if (item.Kind.Substring(index + 3) == attribute.Name)
                                return true;
                            }
                        break;

                    default:
                        break;
                    };
                }
            return false;
            }

        /// <summary>
        /// Returns null without adding anything when attribute is null or there is no default
        /// scheme. Layout values come from the default scheme, while labels come from the
        /// attribute. ParentCategory, Tag and Format of the attribute are all read, so all of them
        /// must be usable.
        /// </summary>
        public IFieldSettings Add(IAttributeDescriptionHolder attribute)
            {
            if (attribute == null || _DefaultScheme == null)
                return null;
            FieldAttributes newFieldAttributes = new FieldAttributes();
            newFieldAttributes.Width = _DefaultScheme.Width;
            newFieldAttributes.ColumnWidthMax = _DefaultScheme.ColumnWidthMax;
            newFieldAttributes.MinimumWidth = _DefaultScheme.MinimumWidth;
            newFieldAttributes.Version = _DefaultScheme.Version;

            newFieldAttributes.ColumnAlignment = _DefaultScheme.ColumnAlignment;
            newFieldAttributes.SortIndex = _DefaultScheme.SortIndex;
            newFieldAttributes.SortOrderXML = _DefaultScheme.SortOrderXML;
            newFieldAttributes.Visible = _DefaultScheme.Visible;
            newFieldAttributes.Removable = _DefaultScheme.Removable;

            newFieldAttributes.DisplayFormat = _DefaultScheme.DisplayFormat;
            newFieldAttributes.BkColor = _DefaultScheme.BkColor;

            newFieldAttributes.Guid = "00020329-0000-0000-c000-000000000046";
            newFieldAttributes.DisplayLabel = attribute.DisplayName;
            newFieldAttributes.DisplayName = attribute.DisplayName;

            newFieldAttributes.Attribute = attribute;
            newFieldAttributes.KindType = 1; //CategoryAttribute
            // Produces text such as "FDCategoryAttribute:Cat#:#Attr"; IsExists later matches on
            // the part after the last "#:#".
            newFieldAttributes.Kind = "FDCategoryAttribute:" + attribute.ParentCategory.Name + "#:#" + attribute.Name;

            // Types 0x0F00 and 0x1F00 are stored as "1E". Any other type is written as four
            // upper-case hex digits, so type 3 becomes "0003".
            if (attribute.Tag.Type == 0x0F00 || attribute.Tag.Type == 0x1F00)
                newFieldAttributes.Type = "1E";
            else
                newFieldAttributes.Type = String.Format("{0:X4}", attribute.Tag.Type);

            // Date attributes get the long-date text "%x" and date-time attributes get the full
            // text "%c". Every other format stores null.
            switch (attribute.Format)
            {
                case Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeFormat.FormatDate:
                    newFieldAttributes.Format = this.ConvertDateTimeToStr(DateTimeFormat.LongDatePattern);
                    break;
                case Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeFormat.FormatDateTime:
                    newFieldAttributes.Format = this.ConvertDateTimeToStr(DateTimeFormat.FullDateTimePattern);
                    break;
                default:
                    newFieldAttributes.Format = null;
                    break;
            }

            _InnerList.Add(newFieldAttributes);
            return newFieldAttributes;
            }

        /// <summary>
        /// Clears this list and then adds the same item objects the source returns, so both
        /// collections share them. Passing this collection itself leaves it empty, because the
        /// Count read after Clear is zero.
        /// </summary>
        public void AssignFrom(IFieldSettingsCollection fieldSettingsCollection)
        {
            _InnerList.Clear();
            for (int i = 0; i < fieldSettingsCollection.Count; i++)
            {
                _InnerList.Add(fieldSettingsCollection[i]);
            }
		}

        #region events
        private EventHandler ew;
        
        /// <summary>
        /// Subscribers are stored in the private delegate ew, which OnCollectionChanged invokes
        /// with this collection as sender.
        /// </summary>
        public event System.EventHandler CollectionChanged
        {
            add    { ew += value; }
            remove { ew -= value; }
        }

        protected virtual void OnCollectionChanged(EventArgs e)
        {
 			if (ew != null)
                ew(this, e);
        }
        #endregion

        /// <summary>
        /// Returns false without throwing when either index is out of range or both are the same.
        /// </summary>
        public bool Swap(int firstElement, int secondElement)
        {
            if ((firstElement < 0) || (firstElement >= _InnerList.Count) || (secondElement < 0) || (secondElement >= _InnerList.Count) || (firstElement == secondElement))
                return false;
            IFieldSettings tmp = _InnerList[firstElement];
            _InnerList[firstElement] = _InnerList[secondElement];
            _InnerList[secondElement] = tmp;
			return true;
        }
        /// <summary>
        /// A target outside the list is clamped to the last position. The item is inserted at its
        /// new place first and its old slot is removed afterwards. For example, [A,B,C,D] moving 0
        /// to 1 inserts at 2, giving [A,B,A,C,D], then removes 0, giving [B,A,C,D]. Moving 2 to 0
        /// inserts at 0 and shifts the old index to 3, giving [C,A,B,D].
        /// </summary>
        public bool Move(int fromPosition, int toPosition)
        {
            if ((fromPosition < 0) || (fromPosition >= _InnerList.Count) || (fromPosition == toPosition))
                return false;
            // The equality check runs before this clamp. Moving the last item to an out-of-range
            // position therefore re-adds it and removes it again, and the method returns true with
            // the order unchanged.
            if ((toPosition < 0) || (toPosition >= _InnerList.Count))
                toPosition = _InnerList.Count - 1;
			IFieldSettings tmp = _InnerList[fromPosition];
            if (toPosition == _InnerList.Count - 1)
                {
                _InnerList.Add(tmp);
                }
            else
                {
                _InnerList.Insert(fromPosition < toPosition ? toPosition + 1 : toPosition, tmp);
                if (fromPosition > toPosition) fromPosition++; 
                }
            _InnerList.RemoveAt(fromPosition);
			return true;
        }

        public int IndexOf(IFieldSettings item)
        {
            if (item == null) 
                {
                throw new ArgumentNullException( "item" );
                }
			return _InnerList.IndexOf(item);
        }

        public void Insert(int index, IFieldSettings item)
        {
            if (item == null) 
                {
                throw new ArgumentNullException( "item" );
                }
			_InnerList.Insert(index, item);
        }

        public void RemoveAt(int index)
        {
			_InnerList.RemoveAt(index);
        }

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

        void ICollection<IFieldSettings>.Add(IFieldSettings item)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void Clear()
        {
            _InnerList.Clear();
        }

        public bool Contains(IFieldSettings item)
        {
            if (item == null)
            {
                throw new ArgumentException();
            }
            return _InnerList.Contains(item);
        }

        public void CopyTo(IFieldSettings[] array, int index)
        {
            if (array == null)
                {
                throw new ArgumentNullException();
                }

            if (index < 0) 
                {
                throw new ArgumentOutOfRangeException();
                }

            // The target must have room for every item starting at index. An index equal to the
            // array length is rejected even when the collection is empty.
            if (array.Rank != 1 || index >= array.Length || (index + this.Count) > array.Length)
                {
				throw new ArgumentException();
                }

			// Each item is cast to FieldAttributes by the loop variable, so every item in the list
			// must be a FieldAttributes.
			foreach(FieldAttributes aWindow in this)
                {
				array[index] = aWindow;
				++index;
				}
			}

        public int Count
        {
			get
            {
				return _InnerList.Count;
            }
        }

        public bool IsReadOnly
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        /// <summary>
        /// Null throws ArgumentException. Otherwise the result tells whether the item was found and
        /// removed.
        /// </summary>
        public bool Remove(IFieldSettings item)
        {
            if (item == null) 
                {
                throw new ArgumentException();
                }

            if (!_InnerList.Remove(item)) 
                {
                return false;
                }

            return true;
        }

        public IEnumerator<IFieldSettings> GetEnumerator()
        {
			return _InnerList.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
			return _InnerList.GetEnumerator();
            }
		#endregion

        #region stub for the future compatibility

        /// <summary>
        /// Appends the item as given, without any null check and without filling it from the
        /// default scheme.
        /// </summary>
        public IFieldSettings Add(IFieldSettings baseFieldSettings)
        {
            _InnerList.Add(baseFieldSettings);
            return baseFieldSettings;
        }

        #endregion

    }
}
