/*
 * Provides a hidden inplace companion to the registration folder's "Documents" page that adds two
 * commands to that page's toolbar and File menu. After installation it finds the Documents form
 * view and subscribes to its activation events. On activation it finds or creates a load button, a
 * load menu item and an import button, and makes them visible. Deactivation only hides them.
 * ActionPerform routes the two action names either to running the document load task or to
 * importing user-chosen XML files one by one. Shutdown removes the toolbar buttons and
 * unsubscribes before the base shutdown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using FUIS = Dravodor.FUIS;
using FOM_COMMANDS = Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using FOM = Dravodor.JalmeZo.ObjectModel;
using FOM_DATA = Dravodor.JalmeZo.ObjectModel.Data;
using FOM_PLUGINFORMS = Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using FDVOC = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using FDVOCI = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.InplaceForm;
using FDM_EXTMODULESCHEMA = BrimeTro.ExternalModule.Schema;

using BrimeTro.Plugin.XML;

namespace BrimeTro.Plugin
{
    /// <summary>
    /// Контейнер для списка документов
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.ToolboxItem(false)]
    public class RegFolderPhantomForm : FOM.DataRepresentation.View.BasePropertiesControl
    {        
        /// <summary>
        /// идентификатор предка формы (страницы в RegDoc), на которую добавляются actions
        /// </summary>
        public const string DOCUMENTS_FORM_UNIQ_NAME =
            "JalmeZo.System.Object.ObjectContainerInplaceForm\\JalmeZo.EDMS.For registration.Folder\\Documents";

        /// <summary>
        /// These names are the keys used to look up the actions, to find existing tool strip items,
        /// and to dispatch in ActionPerform. They must match the names used in
        /// RegFolderPhantomFormInfo.ActionInfos.
        /// </summary>
        public static string ActionLoadDocumentsName = "BrimeTro force documents loading from OBTELIX portal";
        public static string ActionImportDocumentFromXMLName = "BrimeTro import document from XML file";

        /// <summary>
        /// The item fields stay null until the first activation installs them, and they are reused
        /// on later activations.
        /// </summary>
        private ToolStripButton _ActionLoadDocumentsFromOBTELIXButton;
        private ToolStripMenuItem _ActionLoadDocumentsFromOBTELIXMenu;

        private ToolStripButton _ActionImportFromXMLButton;

        private FOM_PLUGINFORMS.IInplaceFormView _DocumentsFormView;
        private FOM.DataRepresentation.Plugins.IToolStripProvider _Provider;

        #region BasePropertiesControl Members
        /// <summary>
        /// The form has no visible control of its own; it only contributes commands to the
        /// container.
        /// </summary>
        public override Control Control => null;

        protected override string FormUniqueName => RegFolderPhantomFormInfo.UniqueName;
        #endregion

        #region ObjectContainerInplaceForm Members

        public override void InstallInContainerComplete(FOM_PLUGINFORMS.IInplaceFormView inplaceFormView)
        {
            base.InstallInContainerComplete(inplaceFormView);

            // If the Documents page is not found, no handlers are attached and the commands never
            // appear.
            var curForms = InplaceFormCollectionContainer.FindFormView(RegFolderPhantomForm.DOCUMENTS_FORM_UNIQ_NAME);
            if (curForms != null && curForms.Length > 0 && curForms[0] != null) {
                _DocumentsFormView = curForms[0];
                // The provider is taken from the same container and is used by both the install
                // and the uninstall steps.
                _Provider = InplaceFormCollectionContainer as FOM.DataRepresentation.Plugins.IToolStripProvider;

                _DocumentsFormView.OnInplaceFormActivated += new FOM_PLUGINFORMS.InplaceFormActivationChanged(_DocumentsForm_Activated);
                _DocumentsFormView.OnInplaceFormDeactivated += new FOM_PLUGINFORMS.InplaceFormActivationChanged(_DocumentsForm_Deactivated);
            }
        } // InstallInContainerComplete(..)

        /// <summary>
        /// Items are hidden rather than removed, so the next activation finds them again by key and
        /// shows them.
        /// </summary>
        private void _DocumentsForm_Deactivated()
        {
            if (_ActionLoadDocumentsFromOBTELIXButton != null) _ActionLoadDocumentsFromOBTELIXButton.Visible = false;
            if (_ActionLoadDocumentsFromOBTELIXMenu != null) _ActionLoadDocumentsFromOBTELIXMenu.Visible = false;

            if (_ActionImportFromXMLButton != null) _ActionImportFromXMLButton.Visible = false;
        } // _DocumentsFormView_Deactivated(..)

        private FUIS.Action _FindFUISActionByName(string name)
        {
            // Without an action manager the lookup yields null, which makes _InstallCommand return
            // before touching any UI.
            if (_ActionManager == null) { return null; } // if

            return _ActionManager.FindFUISAction(name);
        } // _FindFUISActionByName(..)

        private void _DocumentsForm_Activated()
        {
            _InstallCommand();
        } // _DocumentsFormView_Activated(..)

        private void _InstallCommand()
        {
            // Nothing is installed for a missing or unsaved folder.
            if (ObjectHolder == null || ObjectHolder.IsNew) { return; }

            FUIS.Action act = _FindFUISActionByName(ActionLoadDocumentsName);
            // The import button depends on this check too, because _InstallCommand_Import is only
            // reached once the load action is found.
            if (act == null) { return; } // if

            _InstallCommand_Import();

            // Reusing an existing item found by key prevents duplicate buttons on repeated
            // activations.
            if (_Provider.MainToolStrip.Items.ContainsKey(ActionLoadDocumentsName)) {
                _ActionLoadDocumentsFromOBTELIXButton = (ToolStripButton)_Provider.MainToolStrip.Items[ActionLoadDocumentsName];
            }
            else if (act.VisibleInToolbar) {
                _ActionLoadDocumentsFromOBTELIXButton = act.CreateToolStripButton();

                // A MergeIndex of -1, or one past the item count, falls back to inserting before
                // the AppendReferences button, or to the end if that button is absent. For
                // example, MergeIndex 9 with 5 items goes before AppendReferences, while
                // MergeIndex 2 inserts at position 2.
                if (act.MergeIndex == -1 || act.MergeIndex > _Provider.MainToolStrip.Items.Count) {
                    int appRefIndex = _Provider.MainToolStrip.Items.IndexOfKey(FDVOCI.Actions.AppendReferences);

                    if (appRefIndex >= 0) {
                        _Provider.MainToolStrip.Items.Insert(appRefIndex, _ActionLoadDocumentsFromOBTELIXButton);
                    }
                    else {
                        _Provider.MainToolStrip.Items.Add(_ActionLoadDocumentsFromOBTELIXButton);
                    }
                }
                else {
                    _Provider.MainToolStrip.Items.Insert(act.MergeIndex, _ActionLoadDocumentsFromOBTELIXButton);
                } // if
            } // if 

            if (act.MenuPath != null && _Provider != null && _Provider.MainMenu != null && _Provider.MainMenu.Items != null) {
                // Searches the whole menu tree, not only the top level, and takes the first match
                // as the parent menu.
                ToolStripItem[] found = _Provider.MainMenu.Items.Find(act.MenuPath.Name, true);
                ToolStripMenuItem actPath = found.Length > 0 ? (ToolStripMenuItem)found[0] : null;

                if (actPath != null) {
                    if (actPath.DropDownItems.ContainsKey(ActionLoadDocumentsName)) {
                        _ActionLoadDocumentsFromOBTELIXMenu = (ToolStripMenuItem)actPath.DropDownItems[ActionLoadDocumentsName];
                    }
                    else {
                        _ActionLoadDocumentsFromOBTELIXMenu = act.CreateToolStripMenuItem();
                        // Same index rule as the toolbar, but without an anchor item: an
                        // out-of-range index simply appends to the end.
                        if (act.MenuMergeIndex == -1 || act.MenuMergeIndex > actPath.DropDownItems.Count) {
                            actPath.DropDownItems.Add(_ActionLoadDocumentsFromOBTELIXMenu);
                        }
                        else {
                            actPath.DropDownItems.Insert(act.MenuMergeIndex, _ActionLoadDocumentsFromOBTELIXMenu);
                        } // if
                    } // if
                } // if
            } // if     
            
            // Runs for both reused and newly created items, undoing the hiding done by the
            // deactivation handler.
            if (_ActionLoadDocumentsFromOBTELIXButton != null) _ActionLoadDocumentsFromOBTELIXButton.Visible = true;            
            if (_ActionLoadDocumentsFromOBTELIXMenu != null) _ActionLoadDocumentsFromOBTELIXMenu.Visible = true;
        } // _InstallCommand(..)

        /// <summary>
        /// Same placement rules as the load button, but with no menu item; the button hidden by
        /// the deactivation handler is shown again here.
        /// </summary>
        private void _InstallCommand_Import()
        {
            FUIS.Action act = _FindFUISActionByName(ActionImportDocumentFromXMLName);
            if (act == null) { return; } 

            if (_Provider.MainToolStrip.Items.ContainsKey(ActionImportDocumentFromXMLName)) {
                _ActionImportFromXMLButton = (ToolStripButton)_Provider.MainToolStrip.Items[ActionImportDocumentFromXMLName];
            }
            else if (act.VisibleInToolbar) {
                _ActionImportFromXMLButton = act.CreateToolStripButton();

                if (act.MergeIndex == -1 || act.MergeIndex > _Provider.MainToolStrip.Items.Count) {
                    int appRefIndex = _Provider.MainToolStrip.Items.IndexOfKey(FDVOCI.Actions.AppendReferences);

                    if (appRefIndex >= 0) {
                        _Provider.MainToolStrip.Items.Insert(appRefIndex, _ActionImportFromXMLButton);
                    }
                    else {
                        _Provider.MainToolStrip.Items.Add(_ActionImportFromXMLButton);
                    }
                }
                else {
                    _Provider.MainToolStrip.Items.Insert(act.MergeIndex, _ActionImportFromXMLButton);
                } // if
            } // if             
            if (_ActionImportFromXMLButton != null) _ActionImportFromXMLButton.Visible = true;
        }

        /// <summary>
        /// Only the toolbar buttons are removed. Clearing the fields makes a later install create
        /// new buttons.
        /// </summary>
        private void _UnInstallCommand()
        {                        
            if (_ActionLoadDocumentsFromOBTELIXButton != null) {
                _Provider.MainToolStrip.Items.Remove(_ActionLoadDocumentsFromOBTELIXButton);
                _ActionLoadDocumentsFromOBTELIXButton = null;
            } // if

            if (_ActionImportFromXMLButton != null) {
                _Provider.MainToolStrip.Items.Remove(_ActionImportFromXMLButton);
                _ActionImportFromXMLButton = null;
            } // if
        } // _UninstallCommand()

        private void _ActionLoadDocumentsFromOBTELIX_Perform()
        {
            try {
                // Runs the task named in the external module schema; any failure is shown under
                // the load command's title.
                Session.Session.TaskManager.ExecuteTask(FDM_EXTMODULESCHEMA.Tasks.DocumentLoadTask);
            }
            catch (Exception excp) {
                FUIS.ErrorUI.ExceptionForm.ShowException(excp, Resource.ForceLoadOBTELIXPortalDocuments);
            }
        }

        private void _ActionImportDocumentFromXMLFile_Perform()
        {
            try {
                using (var openDlg = new OpenFileDialog() 
                { 
                    Filter = Resource.OpenXMLDialogFilter, 
                    Title = Resource.OpenXMLDialogTitle, 
                    Multiselect = true,
                    InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal)
                })
                {

                // Cancelling the dialog ends the import quietly.
                if (openDlg.ShowDialog() != DialogResult.OK) return;                

                var files = openDlg.FileNames;
                if (files == null || files.Length == 0) return;

                // One importer instance serves all selected files.
                var importer = new XMLImporter(Session.Session);

                foreach (var xmlPath in files) {
                    // Each file has its own try, so one bad file reports its name and message
                    // while the rest still import. For example, with a.xml, b.xml and c.xml where
                    // b.xml fails, one error names b.xml and c.xml is still imported.
                    try {
                        importer.ImportFromFile(xmlPath);
                    }
                    catch (Exception importExcp) {
                        FUIS.ErrorUI.ExceptionForm.ShowException(
                                string.Format(Resource.XMLImportError, Path.GetFileName(xmlPath), importExcp.Message), 
                                importExcp.ToString(), 
                                Resource.ImportFromXML);
                    }
                } // foreach 
                }
            }
            catch (Exception excp) {
                // The outer catch covers failures outside the per-file loop, such as the dialog or
                // creating the importer.
                FUIS.ErrorUI.ExceptionForm.ShowException(excp, Resource.ImportFromXML);
            }
        }        

        public override void Shutdown()
        {
            // Buttons are removed while _Provider is still set, since it is cleared below.
            _UnInstallCommand();

            if (_DocumentsFormView != null) {
                _DocumentsFormView.OnInplaceFormActivated -= _DocumentsForm_Activated;
                _DocumentsFormView.OnInplaceFormDeactivated -= _DocumentsForm_Deactivated;

                _DocumentsFormView = null;
                _Provider = null;
            }

            base.Shutdown();
        } // Shutdown(..)
        #endregion

        #region BasePropertiesControlActionPropertiesProvider Members
        public override void ActionPerform(string actionUniqueName)
        {
            // The base class handles the standard actions first; names other than the two here are
            // ignored by this override.
            base.ActionPerform(actionUniqueName);

            if (actionUniqueName == ActionLoadDocumentsName) {
                _ActionLoadDocumentsFromOBTELIX_Perform();
            }
            else if (actionUniqueName == ActionImportDocumentFromXMLName) {
                _ActionImportDocumentFromXMLFile_Perform();
            }
        } // ActionPerform(..)
        #endregion
    } // RegFolderPhantomForm
}
