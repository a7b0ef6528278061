/*
 * Holds the ordered column settings of a document category and persists them as XML through
 * XmlSerializer with RootElement and InnerElement. Load matches stored entries to the category's
 * attributes by property tag, LoadSimple rebuilds entries from stored names and ids alone, and
 * Save writes every item back with its resolved display name. One dirty flag is set both by list
 * edits and by the FieldSettings items this collection owns. Items report Visible, DisplayName and
 * DisplayIndex changes through ChangeDirty with userChange true, which also raises
 * CollectionChanged, while list edits only set the flag. Load, LoadSimple and Save end by clearing
 * the flag.
 */
using System;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using DS;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Views;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentType.FieldSettingsEx;

namespace Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentType.FieldSettings
{
    public class DocumentFieldSettingsCollection : IFieldSettingsCollection, IList<IFieldSettings>, IPersistStream
    {
        public ICategoryDescriptionHolder Category
        {
            get { return this._CategoryDescriptionHolder; }
        }

        /// <summary>
        /// Backing store. Contains, IndexOf and Remove rely on FieldSettings.Equals, so an item
        /// matches any other item whose attribute has the same tag.
        /// </summary>
        private readonly List<IFieldSettings> _InnerList = new List<IFieldSettings>();
        /// <summary>
        /// Supplies the attributes that Load matches stored entries against; it is set once in the
        /// constructor.
        /// </summary>
        private readonly ICategoryDescriptionHolder _CategoryDescriptionHolder;

        public DocumentFieldSettingsCollection(ICategoryDescriptionHolder categoryDescriptionHolder)
        {
            this._CategoryDescriptionHolder = categoryDescriptionHolder;
        }

        public IFieldSettings Add(IAttributeDescriptionHolder attribute)
        {
            // The new item gets its attribute through the constructor, not through the notifying
            // setters, so adding it marks the collection dirty without raising CollectionChanged.
            var item = new FieldSettings(this, attribute);
            this._InnerList.Add(item);
            this.ChangeDirty(true, false);
            return item;
        }

        void ICollection<IFieldSettings>.Add(IFieldSettings baseFieldSettings)
        {
        }

        public IFieldSettings this[int index]
        {
            get { return this._InnerList[index]; }
            set { this._InnerList[index] = value; }
        }

        #region IFieldSettingsCollection Members

        public void AssignFrom(IFieldSettingsCollection fieldSettingsCollection)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public event EventHandler CollectionChanged;

        #region IList<IFieldSettings> Members

        /// <summary>
        /// Marks the collection dirty even when it was already empty.
        /// </summary>
        public void Clear()
        {
            this._InnerList.Clear();
            ChangeDirty(true, false);
        }

        public bool Contains(IFieldSettings value)
        {
            if(value == null)
                throw new ArgumentException();

            return this._InnerList.Contains(value);
        }

        public int IndexOf(IFieldSettings value)
        {
            if(value == null)
                throw new ArgumentException();

            return this._InnerList.IndexOf(value);
        }

        public void Insert(int index, IFieldSettings value)
        {
            if(value == null)
                throw new ArgumentException();

            this._InnerList.Insert(index, value);
            ChangeDirty(true, false);
        }

        public bool Remove(IFieldSettings value)
        {
            if(value == null)
                throw new ArgumentException();

            // When no equal item exists, the dirty flag is left as it was and false is returned.
            if(!this._InnerList.Remove(value))
                return false;

            ChangeDirty(true, false);
            return true;
        }

        public void RemoveAt(int index)
        {
            this._InnerList.RemoveAt(index);
            ChangeDirty(true, false);
        }

        public bool IsFixedSize
        {
            get { return false; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        #endregion IList<IFieldSettings> Members

        #region ICollection<IFieldSettings> Members

        public void CopyTo(IFieldSettings[] array, int index)
        {
            if(array == null)
                throw new ArgumentNullException();

            if(index < 0)
                throw new ArgumentOutOfRangeException();

            // Example: with Count 3 and an array of length 5, index 2 fits (2 + 3 = 5), but index
            // 3 is rejected because 3 + 3 exceeds 5.
            if(array.Rank != 1 || index >= array.Length || index + this.Count > array.Length)
                throw new ArgumentException();

            foreach(IFieldSettings item in this)
            {
                array[index] = item;
                index++;
            }
        }

        public int Count
        {
            get { return this._InnerList.Count; }
        }

        public bool IsSynchronized
        {
            get { return false; }
        }

        public object SyncRoot
        {
            // The collection itself serves as the lock object; IsSynchronized is false, so the
            // collection takes no lock of its own.
            get { return this; }
        }

        #endregion

        #region IEnumerable<IFieldSettings> Members

        public IEnumerator<IFieldSettings> GetEnumerator()
        {
            return this._InnerList.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator IEnumerable.GetEnumerator()
        {
            return this._InnerList.GetEnumerator();
        }

        #endregion

        /// <summary>
        /// True after any list edit or item change, until Load, LoadSimple, Save or a ChangeDirty
        /// call with false resets it.
        /// </summary>
        public bool Dirty { get { return this._DirtyFlag; } }

        #region IPersistStream Members

        private static XmlReaderSettings _CreateReaderSettings()
        {
            XmlReaderSettings settings = new XmlReaderSettings();
            // DTDs in the input are skipped, and with no resolver no external resources are
            // fetched while reading.
            settings.DtdProcessing = DtdProcessing.Ignore;
            settings.XmlResolver = null;
            return settings;
        }

        public void Load(Stream stream)
        {
            XmlSerializer formatter = new XmlSerializer(typeof(RootElement));
            RootElement root;
            using(XmlReader reader = XmlReader.Create(stream, _CreateReaderSettings()))
                root = (RootElement)formatter.Deserialize(reader);

            // Tagged entries, keyed with PropertyTag.EqualityComparer so that lookups match
            // category attribute tags; if a tag repeats, the last entry wins.
            var elements = new Dictionary<TPropertyTag, InnerElement>(PropertyTag.EqualityComparer.Instance);
            var dynamicElements = new List<InnerElement>();

            foreach(InnerElement element in root.itemArray)
            {
                // An Id that parses to an empty tag marks an entry with no category attribute;
                // such entries are rebuilt after the category pass.
                TPropertyTag key = PropertyTag.FromString(element.Id);

                if(PropertyTag.IsEmpty(key))
                    dynamicElements.Add(element);
                else
                    elements[key] = element;
            }

            // Add all prepopulated attributes of the document category
            foreach(IAttributeDescriptionHolder attribute in this._CategoryDescriptionHolder.Attributes)
            {
                InnerElement element;
                // Items follow the category's attribute order, not the stream's. Attributes with
                // no stored entry get no item, and stored tags the category lacks are dropped.
                if(elements.TryGetValue(attribute.Tag, out element))
                {
                    var item = new FieldSettings(this, attribute);
                    item.DisplayIndex = element.Order;
                    item.Visible = element.Selected;
                    item.Width = element.Width;
                    // DisplayName is set only when the stored name differs, so an unchanged name
                    // keeps falling back to the attribute name.
                    if(element.Name != attribute.Name)
                        item.DisplayName = element.Name;
                    // This resolves to Add(IFieldSettings), so a copy is stored. The setters above
                    // and the copy both call ChangeDirty with userChange true, so
                    // CollectionChanged can fire during loading. Entries are appended to any items
                    // already present.
                    this.Add(item);
                }
            }

            foreach(InnerElement element in dynamicElements)
            {
                // Each such entry gets a simple attribute that carries its stored name and a
                // default tag.
                AttributeDescriptionHolderSimple attribute = new AttributeDescriptionHolderSimple(element.Name, new DS.TPropertyTag());
                var item = new FieldSettings(this, attribute);
                item.DisplayIndex = element.Order;
                item.Visible = element.Selected;
                item.Width = element.Width;
                this.Add(item);
            }

            // Clears the dirty flag that every Add and setter call above has set, so a freshly
            // loaded collection reads as unchanged.
            ChangeDirty(false, false);
        }

        public void LoadSimple(Stream stream)
        {
            XmlSerializer formatter = new XmlSerializer(typeof(RootElement));
            RootElement root;
            using(XmlReader reader = XmlReader.Create(stream, _CreateReaderSettings()))
                root = (RootElement)formatter.Deserialize(reader);

            // Unlike Load, every stored entry becomes an item, in stream order, with an attribute
            // built from its name and parsed Id; the category is not consulted.
            foreach(InnerElement element in root.itemArray)
            {
                var item = new FieldSettings(this,
                            new AttributeDescriptionHolderSimple(element.Name, PropertyTag.FromString(element.Id)));

                item.DisplayIndex = element.Order;
                item.Visible = element.Selected;
                item.Width = element.Width;
                this.Add(item);
            }

            ChangeDirty(false, false);
        }

        public void Save(Stream stream)
        {
            XmlSerializer formatter = new XmlSerializer(typeof(RootElement));
            RootElement root = new RootElement();
            int count = this._InnerList.Count;
            root.itemArray = new InnerElement[count];

            for(int index = 0; index < count; index++)
            {
                InnerElement element = new InnerElement();
                // DisplayName is the resolved name, so an item without its own name saves its
                // attribute's name.
                element.Name = this._InnerList[index].DisplayName;

                // Items without an attribute are written with no Id.
                if(this._InnerList[index].Attribute != null)
                    element.Id = PropertyTag.ToString(this._InnerList[index].Attribute.Tag);

                element.Order = this._InnerList[index].DisplayIndex;
                element.Selected = this._InnerList[index].Visible;
                element.Width = this._InnerList[index].Width;

                root.itemArray[index] = element;
            }

            // Serializes straight into the caller's stream, then marks the collection as saved.
            formatter.Serialize(stream, root);
            ChangeDirty(false, false);
        }

        #endregion

        private bool _DirtyFlag;

        /// <summary>
        /// Sets the flag to newValue. CollectionChanged is raised only when userChange is true and
        /// a handler is subscribed, whatever newValue is.
        /// </summary>
        public void ChangeDirty(bool newValue, bool userChange)
        {
            this._DirtyFlag = newValue;

            if(CollectionChanged != null & userChange)
                CollectionChanged(this, EventArgs.Empty);
        }

        #endregion

        #region IList<IFieldSettingsEx> Members

        /// <summary>
        /// Stores a copy owned by this collection and returns the copy.
        /// Copying raises CollectionChanged once for each changed property.
        /// </summary>
        public IFieldSettings Add(IFieldSettings baseFieldSettings)
        {
            // Because the source's DisplayName getter falls back to the attribute name, the copy
            // stores that name explicitly. For example, a source with no own name and attribute
            // name "Subject" yields a copy whose DisplayName was set to "Subject", which counts as
            // a change.
            FieldSettings item = new FieldSettings(this, baseFieldSettings.Attribute);
            item.DisplayIndex = baseFieldSettings.DisplayIndex;
            item.DisplayName = baseFieldSettings.DisplayName;
            item.Visible = baseFieldSettings.Visible;
            item.Width = baseFieldSettings.Width;

            this._InnerList.Add(item);
            ChangeDirty(true, false);
            return item;
        }

        #endregion
    }
}
