using System.Collections.Generic;
using Dravodor.JalmeZo.ObjectModel.Data.Views;

namespace Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentType.FieldSettings {
    using System;
    using System.Collections.Generic;
    using DS = JalmeZoDataWin32;

    /// <summary>
    /// A list of column settings that raises CollectionChanged whenever it changes.
    /// </summary>
    public interface IFieldSettingsCollection : IList<IFieldSettings> {
        /// <summary>
        /// Builds and appends settings for the attribute and returns them.
        /// </summary>
        IFieldSettings Add(IAttributeDescriptionHolder attribute);        
        IFieldSettings Add(IFieldSettings baseFieldSettings);

        event EventHandler CollectionChanged;

        /// <summary>
        /// Replaces this collection's contents with those of the given collection.
        /// </summary>
        void AssignFrom(IFieldSettingsCollection fieldSettingsCollection);
    }

    public interface IManager {
        /// <summary>
        /// The flag chooses the admin settings instead of the user's own.
        /// </summary>
        IFieldSettingsCollection Load(IObjectHolder objectHolderDocument, IAttributeDescriptionHolder container, bool adminSetings);
        void Save(IObjectHolder objectHolder, IAttributeDescriptionHolder container, IFieldSettingsCollection fieldSettingsCollection, bool useAdminSetings);
    }
}

namespace Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentType.FieldSettings {
    using System;
    using System.Windows.Forms.VisualStyles;
    using System.Drawing;
    using System.Windows.Forms;

        /// <summary>
        /// Text and Icon can be combined, since the values are bits; Text | Icon gives 3.
        /// </summary>
        public enum DisplayFlags { None = 0, Text = 1, Icon = 2 }

        /// <summary>
        /// Display settings for one grid column bound to an attribute.
        /// </summary>
        public interface IFieldSettings {
            IAttributeDescriptionHolder Attribute { set; get; }

            Image DisplayImage { set; get; }

            DisplayFlags DisplayFlags { set; get; }

            string DisplayName { set; get; }

            /// <summary>
            /// Position of the column on screen.
            /// </summary>
            int DisplayIndex { set; get; }

            SortOrder SortOrder { set; get; }

            /// <summary>
            /// Rank among the sorted columns; it only matters when SortOrder is not None.
            /// </summary>
            int SortIndex { set; get; }

            int Width { set; get; }

            /// <summary>
            /// Lower limit for Width when the column is resized.
            /// </summary>
            int MinimumWidth { set; get; }

            DataGridViewCellStyle Style { get; }

            bool Visible { set; get; }

            bool Resizable { set; get; }

            Color BackColor { set; get; }

            System.Windows.Forms.VisualStyles.ContentAlignment Alignment { set; get; }

            /// <summary>
            /// Format string used when the value is displayed.
            /// </summary>
            string ValueFormat { set; get; }
            
        }
}
