using System;
using System.ComponentModel;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using LibrarySchema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentsLibrary;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.DocumentTypeField.TypeSettingsControls
{
    /// <summary>
    /// Lets the user choose a document type or a folder of a documents library in the library's
    /// selection window. Without a chosen library, the server-wide library is shown.
    /// </summary>
    public class LibraryContainsSelectionFormHelper : IDisposable
    {
        private readonly IJalmeZoSession _Session;
        private readonly LibraryContainsType _Type;
        private IObjectHolder _Library;

        public LibraryContainsSelectionFormHelper(IJalmeZoSession session, LibraryContainsType type)
        {
            _Session = session;
            _Type = type;
            SelectedLibraryOID = LibrarySchema.Objects.LibraryOfTheServerOID;
        }

        public DS.OID SelectedLibraryOID { get; set; }

        /// <summary>
        /// The objects selected when the window opens.
        /// </summary>
        public DS.OID[] SelectedOIDs { get; set; }

        /// <summary>
        /// Shows the window modally and returns the chosen objects, or null when the window could
        /// not be opened or nothing was chosen.
        /// </summary>
        public DS.OID[] ShowForm()
        {
            if (_Library == null)
                _Library = _Session.OpenObject(SelectedLibraryOID);

            var containerTag = _Type == LibraryContainsType.LinkCategoriesOnly
                                   ? LibrarySchema.Attributes.Folders.Tag
                                   : LibrarySchema.Attributes.DocumentTypes.Tag;

            IWindowForm form = _Session.ViewSite.CreateFormManager().OpenFormEx(_Session, _Library.Category[containerTag], SelectedLibraryOID,
                null, null, false, FormContext.Window | FormContext.SelectionProvider);
            if (form == null)
                return null;

            DS.OID[] result = null;
            using (form)
            {
                var selectionProvider = form as ISelectionProvider2;
                if (selectionProvider != null)
                {
                    selectionProvider.SelectionMode = SelectionModeEnum.SingleSelect;
                    if (SelectedOIDs != null)
                        selectionProvider.SetSelection(SelectedOIDs);
                    selectionProvider.SelectedObjectsChoosed += delegate(object sender, CancelEventArgs e)
                    {
                        result = SelectionProviderHelper.GetSelectedOIDs(selectionProvider).ToArray();
                        form.Form.Close();
                    };
                }
                form.ShowModal();
            }

            return result != null && result.Length != 0 ? result : null;
        }

        public void Dispose()
        {
            if (_Library != null)
            {
                _Library.Dispose();
                _Library = null;
            }
        }
    }
}
