/*
 * Shows a dialog for picking correspondents from the correspondent dictionary. The Session
 * property must be set before the form loads, because the Load handler uses it to look up the
 * category and bind the multi-value reference editor. When the form closes with OK, FormClosing
 * runs _Validate and cancels the close if the selection is empty, names fail to resolve, or any
 * chosen correspondent has no OrganizationId. The reason is shown through the error provider, and
 * after a successful close the caller reads SelectedCorrespondents.
 */
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;

namespace Dravodor.JalmeZo.EDMS.Plugins.SEV
{
    public partial class SelectKorrespondentsForm : Form
    {
        #region Constructor
        public SelectKorrespondentsForm()
        {
            InitializeComponent();
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Returns null when the editor holds no value; otherwise it casts the value to an OID
        /// array, and that cast throws if the value is of another type.
        /// </summary>
        public DS.OID[] SelectedCorrespondents
        {
            get
            {
                if (_CorrespondentsControl.Value == null)
                    return null;
                return (DS.OID[])_CorrespondentsControl.Value;
            }
        }
        public IJalmeZoSession Session { get; set; }
        #endregion

        #region Вспомогательные методы
        private void SelectKorrespondentsForm_Load(object sender, System.EventArgs e)
        {
            // Uses the first element returned by FindCategories and throws ApplicationException
            // when that element is null.
            ICategoryDescriptionHolder c_cat = Session.CategoriesManager.FindCategories(new string[] { "JalmeZo.Business logic.Korrespondent dictionary" })[0];
            if (c_cat == null)
                throw new System.ApplicationException("Correspondents dictionary not exists");
            // The Folder Documents tag is used both as the editor's attribute, read from the
            // correspondent category, and as the container contents tag, while the Folders tag
            // supplies the hierarchy.
            IAttributeDescriptionHolder c_prop = c_cat[ExternalModules.BusinessLogic.Schema.Folder.Attributes.Documents.Tag];
            _CorrespondentsControl.DictionaryOID = ExternalModules.EDMS.Schema.Dictionaries.KorrespondentsDictionary;
            _CorrespondentsControl.Attribute = c_prop;
            _CorrespondentsControl.DictionaryContainerContents = ExternalModules.BusinessLogic.Schema.Folder.Attributes.Documents.Tag;
            _CorrespondentsControl.DictionaryContainerHierarchy = ExternalModules.BusinessLogic.Schema.Folder.Attributes.Folders.Tag;
            _CorrespondentsControl.UseObjectModelForm = true;
        }
        private bool _Validate()
        {
            bool ok = true;
            string error = Resource.SelectCorrespondents;
            // Clearing the error first means a passing check leaves no stale error icon from an
            // earlier attempt.
            _ErrorProvider.SetError(_CorrespondentsControl, null);
            // Because of the short-circuit, ResolveNames runs only when the editor already has a
            // value.
            if (_CorrespondentsControl.Value == null || !_CorrespondentsControl.ResolveNames())
            {
                ok = false;
            }
            else
            {
                var selectedCorrespondents = SelectedCorrespondents;
                if (selectedCorrespondents.Length == 0)
                    ok = false;
                else
                {
                    // OrganizationId is fetched for the whole selection in one call, and
                    // propValues is read by the same index as selectedCorrespondents, with prop[0]
                    // holding the single requested tag.
                    var propValues = Session.GetObjectsProperties(selectedCorrespondents,
                            new DS.TPropertyTag[] { ExternalModules.EDMS.Schema.SEV.Correspondent.OrganizationId.Tag }
                        );
                    for (int i = 0; i < selectedCorrespondents.Length; i++)
                    {
                        var prop = propValues[i];
                        // The loop stops at the first correspondent that lacks the property. For
                        // example, with three selected and the second missing it, the message
                        // names the second and the third is never checked.
                        if (prop == null || !prop[0].Exists)
                        {
                            var displayName = Session.GetObjectDisplayName(selectedCorrespondents[i]);
                            ok = false;
                            error = string.Format(Resource.CorrespondentWithoutSEVCode, displayName);
                            break;
                        }
                    }
                }
            }
            if (!ok)
            {
                _ErrorProvider.SetError(_CorrespondentsControl, error);
                _ErrorProvider.SetIconPadding(_CorrespondentsControl, -65);
            }

            return ok;
        }
        #endregion

        #region Обработчики событий
        private void SelectKorrespondentsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Validation runs only for an OK close, so closing with Cancel skips all checks.
            // Setting e.Cancel keeps the dialog open so the user can correct the selection.
            if (DialogResult == DialogResult.OK)
            {
                var cancel = !_Validate();
                e.Cancel = cancel;
            }
        }
        #endregion
    } 
}
