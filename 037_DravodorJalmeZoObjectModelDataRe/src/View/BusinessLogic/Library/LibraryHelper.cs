namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Library
{
    using System.Collections.Generic;
    using System.Windows.Forms;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
    using Dravodor.JalmeZo.ObjectModel.Data;

    /// <summary>
    /// Removal of document-type libraries and of dictionaries from a library, shared by the
    /// object browser, the library's dictionaries container and the administrator wizard.
    /// </summary>
    public static class LibraryHelper
    {
        /// <summary>
        /// Checks whether dictionaries may be taken out of the library <paramref name="libraryHolder"/>.
        /// A read-only library (DenyRemove or ReadOnly set) keeps its dictionaries: the user is told so
        /// and false is returned. Otherwise true is returned and the caller removes the references
        /// (after its own confirmation).
        /// </summary>
        /// <param name="libraryHolder">The library holding the dictionaries.</param>
        /// <param name="dictionaryOIDs">The dictionaries to remove.</param>
        /// <returns>true when the caller may go on removing the dictionaries.</returns>
        public static bool RemoveDictionaries(IObjectHolder libraryHolder, DS.OID[] dictionaryOIDs)
        {
            if (libraryHolder == null || dictionaryOIDs == null || dictionaryOIDs.Length == 0)
                return true;

            if (IsLibraryReadOnly(libraryHolder))
            {
                MessageBox.Show(Resources.LibraryReadOnlyText, Resources.LibraryFormName,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Deletes the libraries <paramref name="libraryOIDs"/> after asking the user. Libraries
        /// marked DenyRemove are not deleted (the user is told which); the others are deleted as
        /// objects, which takes them out of the library storage.
        /// </summary>
        /// <param name="session">The session.</param>
        /// <param name="libraryOIDs">The libraries to delete.</param>
        public static void RemoveLibraries(IJalmeZoSession session, DS.OID[] libraryOIDs)
        {
            if (session == null || libraryOIDs == null || libraryOIDs.Length == 0)
                return;

            if (MessageBox.Show(Resources.ConfirmLibrariesRemovingText, Resources.LibrariesRemovingCaption,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                return;

            DS.ObjectProperty[][] properties = session.ObjectDataManager.GetProperties(libraryOIDs,
                DocumentsLibrary.Attributes.DenyRemove.Tag, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName);

            var toDelete = new List<DS.OID>();
            for (int i = 0; i < libraryOIDs.Length; i++)
            {
                DS.ObjectProperty[] props = properties != null && i < properties.Length ? properties[i] : null;
                if (props != null && props.Length > 0 && _IsTrue(props[0]))
                {
                    string name = props.Length > 1 ? _AsString(props[1]) : null;
                    MessageBox.Show(string.Format(Resources.LibraryDenyRemoveText, name),
                        Resources.LibrariesRemovingCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    continue;
                }
                toDelete.Add(libraryOIDs[i]);
            }

            if (toDelete.Count != 0)
                session.ObjectDataManager.DeleteObjects(toDelete.ToArray());
        }

        /// <summary>
        /// A library counts as read-only when DenyRemove or ReadOnly is set (a missing attribute is false),
        /// as the library form does.
        /// </summary>
        internal static bool IsLibraryReadOnly(IObjectHolder libraryHolder)
        {
            IObjectPropertyHolder prop = libraryHolder[DocumentsLibrary.Attributes.DenyRemove.Tag];
            if (prop != null && prop.Exists && prop.BoolValue)
                return true;
            prop = libraryHolder[DocumentsLibrary.Attributes.ReadOnly.Tag];
            return prop != null && prop.Exists && prop.BoolValue;
        }

        private static bool _IsTrue(DS.ObjectProperty property)
        {
            return property.Value.Discriminator == DS.ptBoolean.ConstVal && property.Value.GetbVal();
        }

        private static string _AsString(DS.ObjectProperty property)
        {
            return Dravodor.JalmeZo.ApplicationServer.Formatters.ObjectPropertyFormatter.ToString(property);
        }
    }
}
