using System;
using System.ComponentModel;
using System.Configuration;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer
{
    /// <summary>
    /// Lets the user choose objects for a reference or container attribute in a window on the
    /// attribute's dictionary, shown in its selection context (ObjectContainerSelectionForm2 and
    /// the other forms registered for selection), instead of in the object browser.
    /// </summary>
    public class ObjectModelSelectionFormHelper
    {
        private readonly IAttributeDescriptionHolder _Attribute;

        public ObjectModelSelectionFormHelper(IAttributeDescriptionHolder attribute)
        {
            _Attribute = attribute;
            DictionaryOID = attribute.AttributeDescription.DictionaryOID;
            SelectionMode = SelectionModeEnum.SingleSelect;
        }

        /// <summary>
        /// Raised with the selection window as sender, before the window is shown.
        /// </summary>
        public event EventHandler OnBeforeSelectionFormShow;

        /// <summary>
        /// The dictionary whose window is shown; the attribute's dictionary unless set otherwise.
        /// </summary>
        public DS.OID DictionaryOID { get; set; }

        public SelectionModeEnum SelectionMode { get; set; }

        public string SettingsKey { get; set; }

        public string Text { get; set; }

        /// <summary>
        /// The objects selected when the window opens; after ShowForm, the chosen ones.
        /// </summary>
        public DS.OID[] SelectedOIDs { get; set; }

        /// <summary>
        /// True when the attribute names a dictionary to choose from.
        /// </summary>
        public static bool UseObjectModelForm(IAttributeDescriptionHolder attribute)
        {
            return attribute != null && !ApplicationServer.Converters.OID.IsEmptyOrUnspecified(attribute.AttributeDescription.DictionaryOID);
        }

        /// <summary>
        /// Shows the dictionary's selection window modally and returns the chosen objects, or null
        /// when the window could not be opened or the user chose nothing.
        /// </summary>
        public DS.OID[] ShowForm()
        {
            IJalmeZoSession session = _Attribute.Session;
            IWindowForm form = session.ViewSite.CreateFormManager().OpenFormEx(session, _Attribute, DictionaryOID, null, null, false,
                FormContext.Window | FormContext.SelectionProvider);
            if (form == null)
                return null;

            DS.OID[] result = null;
            using (form)
            {
                if (Text != null)
                    form.Form.Text = Text;
                IPersistComponentSettings settings = form as IPersistComponentSettings;
                if (settings != null && SettingsKey != null)
                {
                    settings.SettingsKey = SettingsKey;
                    settings.LoadComponentSettings();
                }

                ISelectionProvider2 selectionProvider = form as ISelectionProvider2;
                if (selectionProvider != null)
                {
                    selectionProvider.SelectionMode = SelectionMode;
                    if (SelectedOIDs != null)
                        selectionProvider.SetSelection(SelectedOIDs);
                    selectionProvider.SelectedObjectsChoosed += delegate(object sender, CancelEventArgs e)
                    {
                        result = SelectionProviderHelper.GetSelectedOIDs(selectionProvider).ToArray();
                        form.Form.Close();
                    };
                }

                if (OnBeforeSelectionFormShow != null)
                    OnBeforeSelectionFormShow(form, EventArgs.Empty);
                form.ShowModal();
            }

            SelectedOIDs = result;
            return result != null && result.Length != 0 ? result : null;
        }
    }
}
