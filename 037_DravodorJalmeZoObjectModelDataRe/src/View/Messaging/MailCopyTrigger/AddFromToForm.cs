/*
 * A dialog that collects one sender and a set of recipient users or groups. The constructor builds
 * the controls, stores the session, points the From editor at the actors dictionary and validates
 * at once, so OK starts disabled. The To button opens a multi-select picker seeded with the
 * current set. The picker's choose handler replaces the set, and after the picker closes the
 * read-only To box is refilled with display names. That text change, like a From change, reruns
 * validation, which enables OK only when both fields are filled. Callers read From and
 * UsersAndGroupsAreSelected after the dialog returns OK.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DS;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.MailCopyTrigger
{
    public partial class AddFromToForm : Form
    {
        /// <summary>
        /// Builds a new array from the set on each read, in the set's enumeration order rather than
        /// pick order.
        /// </summary>
        public OID[] UsersAndGroupsAreSelected { get { return _UsersAndGroupsAreSelected.ToArray(); } }

        /// <summary>
        /// Meant to be read after OK, because validation keeps OK disabled while the editor's Value
        /// is null.
        /// </summary>
        public OID From { get { return (OID) _FromObjectReferenceValueEditorControl.Value; } }

        private ErrorProvider _ErrorProvider = new ErrorProvider();
        IJalmeZoSession _Session;

        /// <summary>
        /// The recipient dialog handler fills this set. Each non-empty pick in the recipient dialog
        /// replaces the earlier picks, and the HashSet drops repeats.
        /// </summary>
        private System.Collections.Generic.HashSet<OID> _UsersAndGroupsAreSelected = new System.Collections.Generic.HashSet<OID>();

        public AddFromToForm(IJalmeZoSession session)
        {
            InitializeComponent();
            
            FontApplier.ApplyFont(this);

            _Session = session;
            _InitializeControls();
            // Runs before any user input, so both error icons show and OK is off until both fields
            // are filled.
            _ValidateControlsValues();
        }

        private void _InitializeControls()
        {
            // Only the first match is used. The Attribute is assigned only when that entry is
            // non-null, while DictionaryOID below is set either way.
            ICategoryDescriptionHolder userCategory = _Session.CategoriesManager.FindCategories(new string[] {"JalmeZo.System.Users and groups dictionary"})[0];
            if (userCategory != null)
                _FromObjectReferenceValueEditorControl.Attribute = userCategory[ApplicationServer.AccessControl.Schema.PropertyTags.UserContainer];
            _FromObjectReferenceValueEditorControl.DictionaryOID = ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID;
        }

        private void _ToButton_Click(object sender, EventArgs e)
        {
            IWindowForm selectForm = _Session.ViewSite.CreateFormManager().OpenForm(_Session, null, ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID, null, false);

            ISelectionProvider2 selectionProvider2 = selectForm as ISelectionProvider2;
            // Multi-select lets one pick fill several recipients; the choose handler below reads
            // every selected index.
            selectionProvider2.SelectionMode = SelectionModeEnum.MultiSelect;

            selectionProvider2.SelectedObjectsChoosed += selectionProvider2_SelectedObjectsChoosed;
            
            // Seeds the picker with the current set, so reopening it shows the earlier choice.
            selectionProvider2.SetSelection(_UsersAndGroupsAreSelected.ToArray());
            selectForm.ShowModal();
            // Runs after the modal picker returns. Rewriting the text fires TextChanged, which
            // revalidates the dialog.
            _RefreshToBox();
        }
        /// <summary>
        /// Collects the picked OIDs before shutting the picker down, because the indices come from
        /// the picker itself. Settings are saved only when the save-changes query reports Done, but
        /// Shutdown runs in every case.
        /// </summary>
        void selectionProvider2_SelectedObjectsChoosed(object sender, System.ComponentModel.CancelEventArgs e)
        {
            System.Collections.Generic.List<OID> selectedObjects = new System.Collections.Generic.List<OID>();
            ISelectionProvider2 selectionProvider2 = sender as ISelectionProvider2;
            System.Configuration.IPersistComponentSettings persistComponentSettings = sender as System.Configuration.IPersistComponentSettings;

            // Walks the selection until a negative index; for example, selected rows 2 and 5 give
            // 2, then 5, then -1.
            int index = selectionProvider2.GetFirstSelectedIndex();
            while (index >= 0)
            {
                selectedObjects.Add(selectionProvider2.GetObjectOID(index));
                index = selectionProvider2.GetNextSelectedIndex(index);
            }

            IWindowForm form = sender as IWindowForm;
            if ((sender as IWindowForm).QueryShutdown(ShutdownMode.QuerySaveChanges) == ShutdownStatus.Done)
                persistComponentSettings.SaveComponentSettings();

            form.Shutdown();

            // An empty pick leaves the earlier set untouched. A non-empty pick replaces it: {A, B}
            // followed by a pick of C gives {C}.
            if (selectedObjects != null && selectedObjects.Count > 0)
            {
                _UsersAndGroupsAreSelected.Clear();
                for (int i = 0; i < selectedObjects.Count; i++)
                {
                    _UsersAndGroupsAreSelected.Add(selectedObjects[i]);
                }
            }
        }

        private void _RefreshToBox()
        {
            // Cleared first, so an empty set leaves empty text and validation flags the To field.
            _ToTextBox.Text = string.Empty;
            if (_UsersAndGroupsAreSelected == null || _UsersAndGroupsAreSelected.Count == 0)
                return;

            string[] displayNames = _Session.GetObjectsDisplayNames(_UsersAndGroupsAreSelected.ToArray());
            string toDisplayNames = string.Empty;
            // Null or empty names are skipped and each kept name gets a trailing "; ", so Ann and
            // Bob give "Ann; Bob; ".
            for (int i = 0; i < displayNames.Length; i++)
            {
                if (!string.IsNullOrEmpty(displayNames[i]))
                    toDisplayNames += displayNames[i] + "; ";
            }

            _ToTextBox.Text = toDisplayNames;
        }

        /// <summary>
        /// Clears both errors, then sets one for each empty field. To is judged by the box text,
        /// not the set, so a set whose names are all empty still counts as unfilled.
        /// </summary>
        private bool _ValidateControlsValues()
        {
            bool success = true;

            _ErrorProvider.SetError(_FromObjectReferenceValueEditorControl, string.Empty);
            _ErrorProvider.SetError(_ToTextBox, string.Empty);

            if (_FromObjectReferenceValueEditorControl.Value == null)
            {
                success = false;
                _ErrorProvider.SetIconPadding(_FromObjectReferenceValueEditorControl, -60);
                _ErrorProvider.SetError(_FromObjectReferenceValueEditorControl, Resources.FillFieldFrom);
            }
            if (string.IsNullOrEmpty(_ToTextBox.Text))
            {
                success = false;
                _ErrorProvider.SetIconPadding(_ToTextBox, -20);
                _ErrorProvider.SetError(_ToTextBox, Resources.FillFieldTo);
            }

            _OKButton.Enabled = success;
            return success;
        }

        private void _FromObjectReferenceValueEditorControl_OnValueChanged(object sender, EventArgs e)
        {
            _ValidateControlsValues();
        }

        private void _ToTextBox_TextChanged(object sender, EventArgs e)
        {
            _ValidateControlsValues();
        }
    }
}
