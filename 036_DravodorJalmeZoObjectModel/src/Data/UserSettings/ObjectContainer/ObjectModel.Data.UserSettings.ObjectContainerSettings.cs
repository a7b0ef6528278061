/*
 * Holds column widths for a choice category container, and a parent settings object that wraps it,
 * with both tracking unsaved changes. The width setters mark the object dirty only when the value
 * actually changes, and they never clear the flag. The parent's Dirty reads true when either the
 * parent or its child is dirty. Setting the parent's Dirty pushes the same value down to the
 * child, and SetDirty marks both. Initialize creates the child again only when
 * ChoiceCategoryContainer is null.
 */
using System;
using System.Xml.Serialization;

namespace Dravodor.JalmeZo.ObjectModel.Data.UserSettings.ObjectContainer
{
    [Serializable()]
    public class ChoiceCategoryContainerSettings : BaseSettings
    {
        private int _ColumnNameWidth;
        private int _ColumnDescriptionWidth;

        public ChoiceCategoryContainerSettings()
        {
            _ColumnNameWidth = 500;
            _ColumnDescriptionWidth = 300;
        }

        public int ColumnNameWidth
        {
            get
            {
                return _ColumnNameWidth;
            }
            set
            {
                // Comparing first means that assigning 500 when the width is already 500 leaves
                // Dirty as it was.
                if (_ColumnNameWidth != value)
                {
                    Dirty = true;
                }
                _ColumnNameWidth = value;
            }
        }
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
                    Dirty = true;
                }
                _ColumnDescriptionWidth = value;
            }
        }
    }

    [Serializable]
    public class ObjectContainerSettings : BaseSettings
    {
        public ObjectContainerSettings()
        {
            this.ChoiceCategoryContainer = new ChoiceCategoryContainerSettings();
        }
        
        [XmlIgnore()]
        public override bool Dirty
        {
            get
            {
                // Because && binds tighter than ||, a null child counts as clean instead of
                // throwing.
                return base.Dirty || this.ChoiceCategoryContainer!=null && this.ChoiceCategoryContainer.Dirty;
            }
            protected set
            {
                base.Dirty = value;
                // A null child is skipped, so only the parent's own flag changes.
                if (this.ChoiceCategoryContainer != null)
                {
                    if (value)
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
            if (this.ChoiceCategoryContainer != null)
            {
                this.ChoiceCategoryContainer.SetDirty();
            }
        }

        /// <summary>
        /// An existing child is kept together with its dirty state, and only a null child is
        /// replaced by a new one with default widths.
        /// </summary>
        public void Initialize()
        {
            if (this.ChoiceCategoryContainer == null)
            {
                this.ChoiceCategoryContainer = new ChoiceCategoryContainerSettings();
            }
        }
        public ChoiceCategoryContainerSettings ChoiceCategoryContainer { get; set; }
    }
}
