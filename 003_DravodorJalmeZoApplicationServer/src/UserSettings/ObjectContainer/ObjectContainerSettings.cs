/*
 * Two settings groups. ChoiceCategoryContainerSettings keeps two column widths.
 * ObjectContainerSettings owns one such child and folds the child's dirty state into its own.
 * Reading Dirty on the owner is true when either the owner or the child is dirty, and writing it
 * also sets or clears the child, so one ResetDirty call clears both. Initialize recreates the
 * child if it ended up null.
 */
using System;
using System.Xml.Serialization;

namespace Dravodor.JalmeZo.ApplicationServer.UserSettings.ObjectContainer
{
    [Serializable]
    public class ChoiceCategoryContainerSettings : BaseSettings
    {
        /// <summary>
        /// The widths 500 and 300 go straight to the fields, so a new instance is not Dirty.
        /// </summary>
        public ChoiceCategoryContainerSettings()
        {
            this._ColumnNameWidth = 500;
            this._ColumnDescriptionWidth = 300;
        }

        int _ColumnNameWidth;
        public int ColumnNameWidth
        {
            get
            {
                return _ColumnNameWidth;
            }
            set
            {
                if (_ColumnNameWidth != value)
                {
                    this.Dirty = true;
                }
                _ColumnNameWidth = value;
            }
        }

        int _ColumnDescriptionWidth;
        public int ColumnDescriptionWidth
        {
            get
            {
                return _ColumnDescriptionWidth;
            }
            set
            {
                if (_ColumnDescriptionWidth != value)
                {
                    this.Dirty = true;
                }
                _ColumnDescriptionWidth = value;
            }
        }
    }

    [Serializable]
    public class ObjectContainerSettings: BaseSettings
    {
        public ObjectContainerSettings()
        {
            // Creates the child up front so it exists even when the XML has no element for it.
            this.ChoiceCategoryContainer = new ChoiceCategoryContainerSettings();
        }

        /// <summary>
        /// Excluded from XML; the state is derived from both objects.
        /// </summary>
        [XmlIgnore]
        public override bool Dirty
        {
            get
            {
                // For example, with the owner clean and the child dirty this returns true.
                return base.Dirty || (this.ChoiceCategoryContainer != null && this.ChoiceCategoryContainer.Dirty);
            }
            // This setter is also reached from the base ResetDirty and SetDirty, because they
            // assign this.Dirty, which dispatches to this override.
            protected set
            {
                base.Dirty = value;
                if ( this.ChoiceCategoryContainer != null )
                {
                    if ( value == true )
                    {
                        this.ChoiceCategoryContainer.SetDirty();
                    }
                    else
                    {
                        this.ChoiceCategoryContainer.ResetDirty();
                    }
                }
            }
        }

        public override void SetDirty()
        {
            base.SetDirty();
            if ( this.ChoiceCategoryContainer != null )
            {
                this.ChoiceCategoryContainer.SetDirty();
            }
        }

        /// <summary>
        /// A public setter, so XmlSerializer writes the child as a nested element and can replace
        /// it on load.
        /// </summary>
        public ChoiceCategoryContainerSettings ChoiceCategoryContainer { get; set; }

        /// <summary>
        /// Guards the case where the child became null, for example through an explicit assignment
        /// or nil in the XML.
        /// </summary>
        public void Initialize()
        {
            if (this.ChoiceCategoryContainer == null)
            {
                this.ChoiceCategoryContainer = new ChoiceCategoryContainerSettings();
            }
        }
    }
}
