using DS;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.PublicContacts.PublicContactsFolder
{
    /// <summary>
    /// Actions are matched by these string keys, so each value must stay unique. Being static
    /// readonly rather than const, the values are read at runtime by other assemblies instead of
    /// being copied into them.
    /// </summary>
    public class Actions
    {
        /// <summary>
        /// the case class for PublicContactsFolderInplaceForm
        /// </summary>
        public class PublicContactsFolderInplaceForm
        {
            /// <summary>
            /// the separator
            /// </summary>
            public static readonly string ActionSeparator = "PublicContactsFolderInplaceForm.Separator";

            /// <summary>
            /// add new item
            /// </summary>
            public static readonly string ActionAdd = "PublicContactsFolderInplaceForm.Add";

            /// <summary>
            /// remove selected item
            /// </summary>
            public static readonly string ActionRemove = "PublicContactsFolderInplaceForm.Remove";
        }
    }
}
