/*
 * Keeps one column's display settings for an attribute and reports edits to the owning
 * DocumentFieldSettingsCollection. Only the Visible, DisplayName and DisplayIndex setters notify
 * the owner. They call ChangeDirty(true, true) when the value actually changes, which marks the
 * collection dirty and raises its CollectionChanged event; the other settings are plain
 * properties. Equality and hashing go by the attribute's property tag, so the owner's list lookups
 * treat two items for the same attribute as equal. CompareTo orders items by DisplayIndex.
 */
using System;
using System.Windows.Forms;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Views;
using SortOrder = System.Windows.Forms.SortOrder;

namespace Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentType.FieldSettings
{
    internal class FieldSettings
        : IFieldSettings2, IFieldSettings, IComparable, IFieldSettingsChanger
    {
        private int _DisplayIndex;
        private IAttributeDescriptionHolder _Attribute;
        /// <summary>
        /// Receives every change notification from the notifying setters, so it has to be set for
        /// those setters to work.
        /// </summary>
        private readonly DocumentFieldSettingsCollection _Owner;
        private string _DisplayName;
        /// <summary>
        /// New items start out visible.
        /// </summary>
        private bool _Visible = true;

        public FieldSettings(DocumentFieldSettingsCollection owner)
        {
            this._Owner = owner;
        }

        public FieldSettings(DocumentFieldSettingsCollection owner, IAttributeDescriptionHolder attribute)
        {
            this._Owner = owner;
            this._Attribute = attribute;
        }

        /// <summary>
        /// Equality is by attribute tag. If obj is not a FieldSettings or either Attribute is
        /// null, only the same instance is equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            FieldSettings other = obj as FieldSettings;
            if(other == null || this.Attribute == null || other.Attribute == null)
                return ReferenceEquals(this, obj);

            return PropertyTag.Equals(this.Attribute.Tag, other.Attribute.Tag);
        }

        #region IFieldSettings Members

        public IAttributeDescriptionHolder Attribute
        {
            get { return this._Attribute; }
            set { this._Attribute = value; }
        }

        public bool Visible
        {
            get { return this._Visible; }
            set
            {
                bool oldValue = this._Visible;
                this._Visible = value;
                if(oldValue != value) this._Owner.ChangeDirty(true, true);
            }
        }

        public string DisplayName
        {
            get
            {
                // An item's own non-empty name wins, then the attribute's name; with neither, the
                // stored null or empty value is returned.
                if(!string.IsNullOrEmpty(this._DisplayName))
                    return this._DisplayName;

                if(this._Attribute != null)
                    return this._Attribute.Name;

                return this._DisplayName;
            }
            set
            {
                // The change check compares the stored value, not the resolved one. On an item
                // with no own name and attribute name "Subject", setting "Subject" still counts as
                // a change and notifies the owner.
                string oldValue = this._DisplayName;
                this._DisplayName = value;
                if(oldValue != value) this._Owner.ChangeDirty(true, true);
            }
        }

        public int DisplayIndex
        {
            get { return this._DisplayIndex; }
            set
            {
                int oldValue = this._DisplayIndex;
                this._DisplayIndex = value;
                if(oldValue != value) this._Owner.ChangeDirty(true, true);
            }
        }

        public SortOrder SortOrder { get; set; }

        public bool Resizable { get; set; }

        /// <summary>
        /// Always reports -1; assigned values are discarded.
        /// </summary>
        public int SortIndex { get { return -1; } set { ; } }

        public int Width { get; set; }

        public int MinimumWidth { get; set; }

        public DataGridViewCellStyle Style
        {
            // A new style object is returned on each read, so changes made to it are not kept.
            get { return new DataGridViewCellStyle(); }
        }

        #endregion IFieldSettings Members

        #region IComparable Members

        public int CompareTo(object obj)
        {
            // obj has to be a FieldSettings, or the cast throws.
            return this.DisplayIndex.CompareTo(((FieldSettings)obj).DisplayIndex);
        }

        #endregion IComparable Members

        #region IFieldSettings2 Members

        public System.Drawing.Image DisplayImage { get; set; }

        public DisplayFlags DisplayFlags { get; set; }

        public System.Drawing.Color? BackColor { get; set; }

        public System.Windows.Forms.VisualStyles.ContentAlignment Alignment { get; set; }

        public string ValueFormat { get; set; }

        public AttributeDescription2 AttributeDescription2 { get; set; }

        #region IFieldSettings Members

        /// <summary>
        /// The hash uses the attribute tag, like Equals.
        /// </summary>
        public override int GetHashCode()
        {
            // Items without an attribute all hash to 0. They are equal only when they are the same
            // instance, which matches Equals.
            return this.Attribute == null ? 0 : PropertyTag.EqualityComparer.Instance.GetHashCode(this.Attribute.Tag);
        }

        #endregion

        #endregion
    }
}
