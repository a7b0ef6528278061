/*
 * Backs the wizard page where the user picks a department, a folder, a nomenclature entry, a date
 * range and a checkbox flag, and keeps each choice on the shared NomenclatureTransferWizard. The
 * page caches that wizard from Master in PageShown, so every handler relies on that event having
 * run first. The department and nomenclature pickers open modal dialogs and swap the wizard's held
 * object, disposing the previous holder; choosing a nomenclature also fills the department and,
 * when its parent's name is a year, the date range. The folder browser is rooted at the
 * department's folder attribute, so picking a department through its button drops the folder.
 * ValidatePage runs all four field checks and blocks leaving the page if any fails.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Dravodor.FUIS.Wizard;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic;
using Dravodor.JalmeZo.ObjectModel.Data;
using DS;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Nomenklature.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;

namespace Dravodor.JalmeZo.NomenclatureTransfer.Plugin.Wizard.Pages
{
    public partial class SelectPage : Page
    {
        #region ÔÓÎˇ

        public SelectPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Assigned only in SelectPage_PageShown from Master; before that it is null, and every
        /// handler below that reads it would throw.
        /// </summary>
        private NomenclatureTransferWizard _Wizard;

        #endregion

        #region ÏÂÚÓ‰˚

        /// <summary>
        /// Opens the department dialog preselected with the wizard's current department; on OK with
        /// a selection it swaps in a freshly opened holder, refreshes the text box and its error
        /// icon, then drops the folder.
        /// </summary>
        void _Button_Department_Click(object sender, EventArgs e)
        {
            using (Dravodor.FUIS.SystemWaitCursor StartWaitingCursor = new Dravodor.FUIS.SystemWaitCursor())
            using (ISelectDepartmentDialog dlg = _Wizard.JalmeZoSession.ViewSite.BusinessLogic.CreateSelectDepartmentDialog(_Wizard.JalmeZoSession))
            {
                dlg.Form.StartPosition = FormStartPosition.CenterParent;
                if (_Wizard.Department != null)
                {
                    dlg.SelectedDepartment = _Wizard.Department;
                }
                if ((dlg.ShowModal(this) == DialogResult.OK) &&
                                                                (dlg.SelectedDepartment != null))
                {
                    // The dialog, given the wizard's department, may hand back that same holder,
                    // so the choice is opened before the previous holder is disposed.
                    IObjectHolder department = _Wizard.JalmeZoSession.OpenObject(dlg.SelectedDepartment.Id);
                    if (_Wizard.Department != null)
                    {
                        _Wizard.Department.Dispose();
                        _Wizard.Department = null;
                    }

                    _Wizard.Department = department;
                    _Wizard.Department.ReSetFetchedAttributes( new string[] { "Display name"});

                    _TextBox_Department.Text = _Wizard.Department.DisplayName;
                    _ValidateDepartmentTextBox();

                    // The folder goes because FolderRootOID now follows the new department; its
                    // text box is emptied, but the error icon for it appears only on the next page
                    // validation.
                    if (_Wizard.Folder != null)
                    {
                        _Wizard.Folder.Dispose();
                        _Wizard.Folder = null;
                    }
                    _UpdateTextBoxFolder();
                }
            }
        }

        /// <summary>
        /// Shows the nomenclature dictionary's window form modally in single-select mode; the
        /// choice itself is handled by selectionProviderNomenklature_SelectedObjectsChoosed,
        /// subscribed just before ShowModal, and the dictionary holder is disposed only after the
        /// modal form returns.
        /// </summary>
        void _Button_Nomenklature_Click(object sender, EventArgs e)
        {
            using (IObjectHolder nomenclatureDepartment = _Wizard.JalmeZoSession.OpenObject(ExternalModules.BusinessLogic.Nomenklature.Schema.Dictionary.Objects.Dictionary))
            {
                IWindowForm departmentForm =
                    (IWindowForm)(((IInfoManagerSupport)nomenclatureDepartment.Category).FormInfoManager.OpenForm(FormContext.Window, null));

                // A missing form ends the click with nothing changed.
                if (departmentForm == null)
                    return;

                IPersistObject o = (IPersistObject)departmentForm;
                if (o == null)
                    return;

                // The form receives the session's view site and an object site for the dictionary
                // before LoadObject loads the dictionary into it.
                departmentForm.SetSite(_Wizard.JalmeZoSession.ViewSite);

                IObjectSite site;
                _Wizard.JalmeZoSession.ViewSite.GetObjectSite(o, nomenclatureDepartment, out site);
                o.LoadObject(nomenclatureDepartment, null, site);

                ISelectionProvider departmentSelectionProvider = (ISelectionProvider)departmentForm;
                if (departmentSelectionProvider == null)
                    return;

                // Single-select mode can only be set through ISelectionProvider2, so a form
                // without it throws instead of being shown.
                ISelectionProvider2 selectionProviderNomenklature = departmentSelectionProvider as ISelectionProvider2;
                if(selectionProviderNomenklature == null)
                    throw new InvalidOperationException("Opened form not supports ISelectionProvider2 interface.");
                selectionProviderNomenklature.SelectionMode = SelectionModeEnum.SingleSelect;
                departmentSelectionProvider.SelectedObjectsChoosed += new CancelEventHandler(selectionProviderNomenklature_SelectedObjectsChoosed);

                departmentForm.ShowModal();
            }
        }

        /// <summary>
        /// Root for the folder browser: the current department's Folder attribute when a department
        /// is held and that attribute exists, otherwise a fixed OID parsed from a constant string.
        /// </summary>
        private OID FolderRootOID
        {
            get
            {
                return _Wizard.Department != null &&
                       _Wizard.Department[Department.Attributes.Folder.Tag].Exists ?
                       _Wizard.Department[Department.Attributes.Folder.Tag].OID :
                       ApplicationServer.Converters.OID.FromString("0000000000000000000000000000000000000000")
                       ;
            }
        }

        /// <summary>
        /// Lets the user pick one folder in a tree browser rooted at FolderRootOID and limited to
        /// the folder category; the chosen folder replaces the wizard's Folder, and every early
        /// return leaves the previous folder in place.
        /// </summary>
        private void _Button_Folder_Click(object sender, EventArgs e)
        {
            using (IObjectHolder folderRoot = _Wizard.JalmeZoSession.OpenObject(FolderRootOID))
            {
                IViewSite2 viewSite = _Wizard.JalmeZoSession.ViewSite as IViewSite2;
                if (viewSite == null)
                    return;
                using (ISelectionHelper helper = viewSite.CreateSelectionHelper())
                {
                    IObjectHolder newRoot = null;
                    try
                    {
                        // The root is cloned and marked as root for the tree, so the holder owned
                        // by the outer using stays separate; the clone is released in finally on
                        // every exit path, including the returns below.
                        if (folderRoot != null)
                        {
                            newRoot = folderRoot.Clone();
                            newRoot.SetRoot();
                            helper.BrowserForm.ObjectsTree.AppendRootObject(newRoot, null);

                        }
                        else
                        {
                            helper.BrowserForm.ObjectsTree.AppendRoot(_Wizard.JalmeZoSession, null);
                        }
                        // Preselects the current folder so reopening the browser shows the earlier
                        // choice.
                        if (_Wizard.Folder != null)
                            helper.SelectedOIDs = new OID[] { _Wizard.Folder.Id };
                        helper.BrowserForm.Text = Resources.ChooseFolder;
                        ICategoryDescriptionHolder folderCategory = null;
                        ICategoryDescriptionHolder[] cats =
                            _Wizard.JalmeZoSession.CategoriesManager.FindCategories
                                (new string[] { "JalmeZo.Business logic.Folder" });
                        // If the folder category cannot be found, the browser is never shown and
                        // nothing changes.
                        if (cats == null || cats.Length == 0 || cats[0] == null)
                            return;
                        else
                            folderCategory = cats[0];

                        helper.SetSelectionRestrictCategory(folderCategory, true);
                        helper.MultiSelect = false;

                        helper.BrowserForm.ShowModal();
                        // Closing the browser without a selection, or with an empty one, keeps the
                        // previous folder.
                        if (!helper.SelectionOccured)
                            return;
                        OID[] oids = helper.SelectedOIDs;
                        if (oids == null || oids.Length < 1)
                            return;
                        if (_Wizard.Folder != null)
                        {
                            _Wizard.Folder.Dispose();
                            _Wizard.Folder = null;
                        }
                        _Wizard.Folder = _Wizard.JalmeZoSession.OpenObject(oids[0]);
                        _Wizard.Folder.ReSetFetchedAttributes(new string[] { "Display name" });
                        _UpdateTextBoxFolder();
                        // Validating here clears any error icon a failed page validation left on
                        // the folder box.
                        _ValidateFolderTextBox();
                    }
                    finally
                    {
                        Dravodor.TemplateLibrary.Disposable.TryDisposeAndClear(ref newRoot);
                    }
                }
            }
        }

        /// <summary>
        /// Runs when the user confirms a row in the nomenclature form. It takes the first selected
        /// row and requires its object to have exactly one category that is or inherits the
        /// Nomenclature category; otherwise it returns with the form still open and nothing
        /// changed.
        /// </summary>
        void selectionProviderNomenklature_SelectedObjectsChoosed(object sender, CancelEventArgs e)
        {
            IWindowForm form = sender as IWindowForm;
            if (form == null)
                return;

            ISelectionProvider departmentSelectionProvider = sender as ISelectionProvider;
            OID selectedNomenklatureOID = ApplicationServer.ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID;

            // A negative index means no row is selected.
            int selectedIndex = departmentSelectionProvider.GetFirstSelectedIndex();

            if (selectedIndex < 0)
                return;

            selectedNomenklatureOID = departmentSelectionProvider.GetObjectOID(selectedIndex);

            OID[] selectedObjectCategories =
                _Wizard.JalmeZoSession.CategoriesManager.GetObjectsCategoryOIDs
                    (new OID[] { selectedNomenklatureOID });

            if (selectedObjectCategories == null ||
                selectedObjectCategories.Length != 1 ||
                !_Wizard.JalmeZoSession.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(selectedObjectCategories[0],
                                                                     Nomenclature.Category.OID)
                )
                return;

            // If the user cancels the close, nothing is changed and the form stays
            // open.
            if (form.QueryShutdown(ShutdownMode.QuerySaveChanges) !=
                ShutdownStatus.UserCancel)
            {
                // The old holder is disposed before being replaced, so the wizard holds at most
                // one open nomenclature holder.
                if (_Wizard.Nomenklature != null)
                {
                    _Wizard.Nomenklature.Dispose();
                    _Wizard.Nomenklature = null;
                }

                _Wizard.Nomenklature = _Wizard.JalmeZoSession.OpenObject(selectedNomenklatureOID);
                _Wizard.Nomenklature.ReSetFetchedAttributes(new string[] { "Display name", "Department" });
                _TextBox_Nomenklature.Text = _Wizard.Nomenklature.DisplayName;
                _ValidateNomenklatureTextBox();

                // When the nomenclature has a department, it replaces the wizard's department and
                // its text box; the folder is not touched on this path.
                IObjectPropertyHolder department = _Wizard.Nomenklature[Nomenclature.Attributes.Department.Tag];
                if (department != null &&
                                        department.Exists)
                {
                    if (_Wizard.Department != null)
                    {
                        _Wizard.Department.Dispose();
                        _Wizard.Department = null;
                    }
                    _Wizard.Department = _Wizard.JalmeZoSession.OpenObject(department.OID);
                    _Wizard.Department.ReSetFetchedAttributes(new string[] { "Display name"});

                    _TextBox_Department.Text = _Wizard.Department.DisplayName;
                    _ValidateDepartmentTextBox();
                }

                // A parent display name that parses as an integer is taken as a year and the range
                // set to that whole year, e.g. "2019" gives 2019-01-01 to 2019-12-31; a number
                // outside 1 to 9999 makes the DateTime constructor throw. Setting From first can
                // briefly flag an error, e.g. old To 2018-12-31, which clears once To is set.
                IObjectHolder nomenclatureACLParent = _Wizard.Nomenklature.ACLParent;
                int year;
                if (nomenclatureACLParent != null &&
                    Int32.TryParse(nomenclatureACLParent.DisplayName, out year))
                {
                    _DateTimePicker_From.Value = new DateTime(year, 1, 1);
                    _DateTimePicker_To.Value = new DateTime(year, 12, 31);
                }

                form.Shutdown();
            }
        }

        /// <summary>
        /// Runs each time the page is shown: caches the wizard from Master, throwing if Master is
        /// not a NomenclatureTransferWizard, then refills the controls from the wizard's stored
        /// state.
        /// </summary>
        private void SelectPage_PageShown(object sender, ShowEventArgs e)
        {
            this._Wizard = this.Master as NomenclatureTransferWizard;
            if (this._Wizard == null)
                throw new NullReferenceException("wizard == null");

            if (_Wizard.Department != null)
                _TextBox_Department.Text = _Wizard.Department.DisplayName;
            if (_Wizard.Nomenklature != null)
                _TextBox_Nomenklature.Text = _Wizard.Nomenklature.DisplayName;
            _UpdateTextBoxFolder();
            // default(DateTime) marks a date never stored, so the picker keeps its own value;
            // assigning a stored value fires ValueChanged, which writes the same value back.
            if (_Wizard.DataTime_From != default(DateTime))
                _DateTimePicker_From.Value = _Wizard.DataTime_From;
            if (_Wizard.DataTime_To != default(DateTime))
                _DateTimePicker_To.Value = _Wizard.DataTime_To;

            // CheckedChanged fires only if the value differs, and then just writes the same value
            // back to the wizard.
            _CheckBox_DoNotMoveDocumentsWhichAreInWork.Checked = _Wizard.DoNotMoveDocumentsWhichAreInWork;
        }

        /// <summary>
        /// Shows the folder's display name, or an empty string when no folder is held or the
        /// attribute is missing; an empty box is what _ValidateFolderTextBox treats as no folder
        /// chosen.
        /// </summary>
        private void _UpdateTextBoxFolder()
        {
            if(_Wizard.Folder != null &&
                 _Wizard.Folder["Display name"].Exists)
            {
                _TextBox_Folder.Text = _Wizard.Folder["Display name"].StringValue;
            }
            else
            {
                _TextBox_Folder.Text = String.Empty;
            }
        }

        /// <summary>
        /// The |= keeps all four checks running after one fails, so every invalid field gets its
        /// error icon at once; any failure cancels leaving the page.
        /// </summary>
        private void SelectPage_ValidatePage(object sender, CancelEventArgs e)
        {
            e.Cancel |= !_ValidateDepartmentTextBox();
            e.Cancel |= !_ValidateFolderTextBox();
            e.Cancel |= !_ValidateNomenklatureTextBox();
            e.Cancel |= !_ValidateDates();
        }

        /// <summary>
        /// The range must be strictly increasing: equal From and To values fail, as does From later
        /// than To. The error is shown on the To picker only.
        /// </summary>
        private bool _ValidateDates()
        {
            if (_DateTimePicker_From.Value >= _DateTimePicker_To.Value)
            {
                this._ErrorProvider.SetError(this._DateTimePicker_To, Resources.DateNotValid);
                this._ErrorProvider.SetIconPadding(this._DateTimePicker_To, -50);
                return false;
            }

            this._ErrorProvider.SetError(this._DateTimePicker_To, String.Empty);
            return true;
        }

        /// <summary>
        /// The text boxes are read-only and filled only from the wizard's held objects, so empty
        /// text means nothing chosen; setting String.Empty as the error clears the icon.
        /// </summary>
        private bool _ValidateNomenklatureTextBox()
        {
            if (String.IsNullOrEmpty(_TextBox_Nomenklature.Text))
            {
                this._ErrorProvider.SetError(this._TextBox_Nomenklature, Resources.ChooseNomenclature);
                this._ErrorProvider.SetIconPadding(this._TextBox_Nomenklature, -17);
                return false;
            }

            this._ErrorProvider.SetError(this._TextBox_Nomenklature, String.Empty);
            return true;
        }

        private bool _ValidateFolderTextBox()
        {
            if (String.IsNullOrEmpty(_TextBox_Folder.Text))
            {
                this._ErrorProvider.SetError(this._TextBox_Folder, Resources.ChooseDocumentType);
                this._ErrorProvider.SetIconPadding(this._TextBox_Folder, -17);
                return false;
            }

            this._ErrorProvider.SetError(this._TextBox_Folder, String.Empty);
            return true;
        }

        private bool _ValidateDepartmentTextBox()
        {
            if (String.IsNullOrEmpty(_TextBox_Department.Text))
            {
                this._ErrorProvider.SetError(this._TextBox_Department, Resources.ChooseDepartment);
                this._ErrorProvider.SetIconPadding(this._TextBox_Department, -17);
                return false;
            }

            this._ErrorProvider.SetError(this._TextBox_Department, String.Empty);
            return true;
        }

        /// <summary>
        /// Validation runs first but does not stop the store, so an invalid range still reaches the
        /// wizard; only SelectPage_ValidatePage blocks moving on.
        /// </summary>
        private void _DateTimePickerFrom_ValueChanged(object sender, EventArgs e)
        {
            _ValidateDates();

            _Wizard.DataTime_From = _DateTimePicker_From.Value;
        }

        private void _DateTimePickerTo_ValueChanged(object sender, EventArgs e)
        {
            _ValidateDates();

            _Wizard.DataTime_To = _DateTimePicker_To.Value;
        }

        /// <summary>
        /// Mirrors the checkbox into the wizard's DoNotMoveDocumentsWhichAreInWork on every change.
        /// </summary>
        private void _CheckBox_TakeIntoAccountRegistrationRecord_CheckedChanged(object sender, EventArgs e)
        {
            _Wizard.DoNotMoveDocumentsWhichAreInWork = _CheckBox_DoNotMoveDocumentsWhichAreInWork.Checked;
        }

        #endregion
    }
}
