using System;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectProperties
{
    /// <summary>
    /// Provides advanced features to show hidden properties, unique names, or signature tags.
    /// These features are invisible to normal user, but 
    /// helpful to support and business logic developers.
    /// </summary>
    [Flags]
    public enum AdvancedFeaturesEnum
    {
        /// <summary>
        /// Shows all properties having a <see cref="Dravodor.JalmeZo.ObjectModel.Data.DisplayDescription" />
        /// flag including <see langword="null"/> values.
        /// </summary>
        ShowHiddenProperties = 0x1,

        /// <summary>
        /// Shows all signature tags, that have to be set for the types specified at particular nodes 
        /// in the server tree.
        /// </summary>
        ShowTags = 0x2,

        /// <summary>
        /// Shows all <see cref="Dravodor.JalmeZo.ObjectModel.Data.UniqueName" /> for the objects of a list path.
        /// </summary>
        ShowUniqueNames = 0x4,
    }
}
