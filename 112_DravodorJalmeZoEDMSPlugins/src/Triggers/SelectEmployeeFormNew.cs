/*
 * Manages the list of employees for whom the XML exchange trigger is active. On load it fills the
 * list with the owners of the XML trigger's event sources, then builds a context menu that mirrors
 * the Add and Delete buttons. Adding opens the employee dictionary in multi-select mode, and each
 * newly chosen employee gets the trigger applied through the EDMS export/import module and is
 * appended to the list. Deleting cancels the trigger for each selected item before removing it.
 * Each list item carries the employee OID in its Tag, and the duplicate check and deletion both
 * rely on that.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic;
using Dravodor.JalmeZo.ExternalModules.EDMS.ExportImportDocumentXML;
using Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces.ExportImportDocumentXML;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.SEV;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ApplicationServer.AsyncTrigger.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ObjectModel.Data.Exceptions;
using System.Configuration;

namespace Dravodor.JalmeZo.EDMS.Plugins.Triggers
{

    public partial class SelectEmployeeFormNew : Form
    {
        /// <summary>
        /// Session passed to the constructor. Every data, form and module call in this class goes
        /// through it.
        /// </summary>
        IJalmeZoSession _Session;
        /// <summary>
        /// Holds a single icon, so every list item uses image index 0.
        /// </summary>
        ImageList _ImageList;
        ContextMenu _ContextMenu;
        MenuItem _AddMenuItem;
        MenuItem _DeleteMenuItem;

        public SelectEmployeeFormNew(IJalmeZoSession jalmeZoSession)
        {
            this.InitializeComponent();
            FontApplier.ApplyFont(this);
            _Session = jalmeZoSession;
        }

        #region Обработчики событий

        private void SelectEmployeeFormNew_Load(object sender, EventArgs e)
        {
            _ImageList = new ImageList();
            _ImageList.Images.Add(Resource.icon_user1);
            this._EmployeesListView.SmallImageList = _ImageList;

            // Reads the event sources stored under the XML trigger object and lists the owner of
            // each one as an already configured employee. A null or empty result leaves the list
            // empty.
            DS.OID[] eventsSourceOIDs = _Session.ObjectDataManager.GetChildren(XMLTrigger.ID, Trigger.Attributes.EventsSource.Tag);
            if (eventsSourceOIDs != null && eventsSourceOIDs.Length > 0)
            {
                for (int i = 0; i < eventsSourceOIDs.Length; i++)
                {
                    DS.OID userOID = _Session.ObjectDataManager.AccessControlManager.GetOwner(eventsSourceOIDs[i]);
                    ListViewItem item = new ListViewItem(_Session.ObjectDataManager.GetObjectDisplayName(userOID));
                    item.ImageIndex = 0;
                    item.Tag = userOID;
                    this._EmployeesListView.Items.Add(item);
                }
            }

            #region Create _ContextMenu
            // Reuses an existing menu and clears its old items, so running Load again does not add
            // a second Add/Delete pair.
            if (this._ContextMenu == null)
            {
                this._ContextMenu = new ContextMenu();
            }
            if (this._ContextMenu.MenuItems != null && this._ContextMenu.MenuItems.Count > 0)
            {
                this._ContextMenu.MenuItems.Clear();
            }

            this._AddMenuItem = new MenuItem(Resource.AddText);
            this._ContextMenu.MenuItems.Add(this._AddMenuItem);

            this._DeleteMenuItem = new MenuItem(Resource.DeleteText);
            this._ContextMenu.MenuItems.Add(this._DeleteMenuItem);

            this._EmployeesListView.ContextMenu = this._ContextMenu;
            #endregion Create _ContextMenu

            // Delete starts disabled because nothing is selected yet. The SelectedIndexChanged
            // handler later enables or disables the button and the menu item together.
            this._DeleteButton.Enabled = this._DeleteMenuItem.Enabled = false;

            #region Advice events
            this._AddMenuItem.Click += this._AddMenuItem_Click;
            this._DeleteMenuItem.Click += this._DeleteMenuItem_Click;
            #endregion Advice events
        }

        private void _DeleteMenuItem_Click(object sender, EventArgs e)
        {
            this._Delete();
        }

        private void _AddMenuItem_Click(object sender, EventArgs e)
        {
            this._Add();
        }

        private void _AddButton_Click(object sender, EventArgs e)
        {
            this._Add();
        }

        private void _DeleteButton_Click(object sender, EventArgs e)
        {
            this._Delete();
        }

        /// <summary>
        /// Opens the dictionary form modally. The chosen employees arrive through the
        /// SelectedObjectsChoosed event rather than a return value, and that handler is what shuts
        /// the form down.
        /// </summary>
        private void _Add()
        {
            IWindowForm employeeForm = this._Session.ViewSite.CreateFormManager().OpenForm(this._Session,
                null,
                EmployeeDictionary.ID,
                null,
                false);
            ISelectionProvider2 provider = employeeForm as ISelectionProvider2;
            provider.SelectionMode = SelectionModeEnum.MultiSelect;
            provider.SelectedObjectsChoosed += this.selectionProvider2_SelectedObjectsChoosed;
            employeeForm.ShowModal();
        }

        /// <summary>
        /// Each chosen employee gets the exchange trigger applied at once and is appended to the
        /// list. An employee already shown in the list is skipped.
        /// </summary>
        private void selectionProvider2_SelectedObjectsChoosed(object sender, CancelEventArgs e)
        {
            // Walks the selected indexes from the first to each next one, until a negative index
            // ends the sequence. Example: with rows 2 and 5 selected, the calls yield 2, then 5,
            // then a negative value that stops the loop.
            List<DS.OID> selectedObjectsOIDs = new List<DS.OID>();
            ISelectionProvider2 provider = sender as ISelectionProvider2;
            IPersistComponentSettings settingsPersist = sender as IPersistComponentSettings;
            int selectedIndex = provider.GetFirstSelectedIndex();
            while (selectedIndex >= 0)
            {
                selectedObjectsOIDs.Add(provider.GetObjectOID(selectedIndex));
                selectedIndex = provider.GetNextSelectedIndex(selectedIndex);
            }

            // The module interface is disposed when the loop ends. The trigger is applied before
            // the item is added, so if applying throws, that employee is not listed.
            using (IExportImportDocumentXML exportImportXML = (IExportImportDocumentXML)this._Session.ExternalModuleManager.GetExternalModuleInterface("EDMS", typeof(IExportImportDocumentXML).ToString()))
            {
                for (int i = 0; i < selectedObjectsOIDs.Count; i++)
                {
                    // The check runs against the current list, including items added earlier in
                    // this same pass.
                    if (this._IsListed(selectedObjectsOIDs[i]))
                    {
                        continue;
                    }
                    string name = this._Session.GetObjectDisplayName(selectedObjectsOIDs[i]);
                    exportImportXML.ApplyXMLExchangeTriggerForUser(selectedObjectsOIDs[i]);

                    ListViewItem item = new ListViewItem(name);
                    item.ImageIndex = 0;
                    item.Tag = selectedObjectsOIDs[i];

                    this._EmployeesListView.Items.Add(item);
                }
            }
            IWindowForm currentForm = sender as IWindowForm;
            // Component settings are saved only when the query reports Done. The form is shut down
            // either way.
            if (currentForm.QueryShutdown(ShutdownMode.QuerySaveChanges) == ShutdownStatus.Done)
            {
                settingsPersist.SaveComponentSettings();
            }
            currentForm.Shutdown();
        }

        /// <summary>
        /// Returns at once when nothing is selected. Selected items are copied first and removed in
        /// a second loop, because removing an item changes the SelectedItems collection being
        /// indexed.
        /// </summary>
        private void _Delete()
        {
            if (this._EmployeesListView.SelectedItems == null ||
                this._EmployeesListView.SelectedItems.Count < 1)
            {
                return;
            }

            List<ListViewItem> itemsForRemove = new List<ListViewItem>();
            using (IExportImportDocumentXML exportImportXML = (IExportImportDocumentXML)this._Session.ExternalModuleManager.GetExternalModuleInterface("EDMS", typeof(IExportImportDocumentXML).ToString()))
            {
                for (int i = 0; i < this._EmployeesListView.SelectedItems.Count; i++)
                {
                    itemsForRemove.Add(this._EmployeesListView.SelectedItems[i]);
                    // The Tag holds the OID stored when the item was added, whether on load or
                    // through the dictionary.
                    exportImportXML.CancelXMLExchangeTriggerForUser((DS.OID)this._EmployeesListView.SelectedItems[i].Tag);
                }
            }

            for (int k = 0; k < itemsForRemove.Count; k++)
            {
                this._EmployeesListView.Items.Remove(itemsForRemove[k]);
            }
        }

        /// <summary>
        /// Resets both to disabled, then enables them together when at least one item is selected,
        /// keeping the button and the menu item in step.
        /// </summary>
        private void _EmployeesListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            this._DeleteButton.Enabled = this._DeleteMenuItem.Enabled = false;
            if (this._EmployeesListView.SelectedItems != null && this._EmployeesListView.SelectedItems.Count > 0)
            {
                this._DeleteButton.Enabled = this._DeleteMenuItem.Enabled = true;
            }
        }

        /// <summary>
        /// Linear scan that compares the OID with each item's Tag using Equals. Returns false on an
        /// empty list.
        /// </summary>
        private bool _IsListed(DS.OID oid)
        {
            foreach (ListViewItem listed in this._EmployeesListView.Items)
            {
                if (oid.Equals(listed.Tag))
                {
                    return true;
                }
            }
            return false;
        }
        #endregion Обработчики событий

    }
}
