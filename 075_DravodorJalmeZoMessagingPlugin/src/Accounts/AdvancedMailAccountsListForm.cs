/*
 * Shows the mail addresses held under the owning object's address hierarchy as a read-only grid
 * ordered by a hidden priority column. It adds toolbar actions to open, delete and move an account
 * up or down, a split button to create new accounts, and a combo box that picks the user's default
 * address. ActivateRoutine wires everything: it builds the columns, binds the grid to the children
 * container, sorts, fills the combo box and hooks events, and ActionPerform sends each named
 * action to its private handler. Moving an account swaps the Priority values of two neighbouring
 * rows, saves both and calls Reload, which re-sorts and restores the selection by OID. The
 * _NeedToReloadAccountList flag is shared between create, delete and the combo box, so the
 * default-account list can be refilled lazily the next time it drops down.
 */
using System;
using System.Windows.Forms;
using System.Linq;

using DS;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.Messaging.Plugin.Accounts;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ObjectModel.Data.Views;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;

using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;
using SortOrder = System.Windows.Forms.SortOrder;
namespace Dravodor.JalmeZo.Messaging.Plugin.Accounts
{
    [System.ComponentModel.ToolboxItem(false)]
    [System.ComponentModel.Browsable(false)]
    public class AdvancedMailAccountsListForm : BasePropertiesControl
    {
        /// <summary>
        /// Returned by FormUniqueName as the key for this form; it holds the full type name.
        /// </summary>
        public static string UniqueName = typeof(AdvancedMailAccountsListForm).FullName;

        public AdvancedMailAccountsListForm()
        {
            InitializeComponent();
        }

        protected override string FormUniqueName
        {
            get
            {
                return AdvancedMailAccountsListForm.UniqueName;
            }
        }
        /// <summary>
        /// Set to true after a create or delete that did not refill the combo box at once. It is
        /// cleared at the start of _FillAccountsCombobox and checked when the combo box drops down.
        /// </summary>
        bool _NeedToReloadAccountList;
        /// <summary>
        /// Cache behind the ContainerAttribute property, filled on first read.
        /// </summary>
        IAttributeDescriptionHolder _ContainerAttribute;
        /// <summary>
        /// Reset to Unspecified before each creation dialog and set by createdObject_AfterSave only
        /// after a successful server save. If the dialog is cancelled it stays Unspecified, and
        /// _CreateAccount then skips selecting a new default.
        /// </summary>
        DS.OID _LastCreatedAddressID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
        /// <summary>
        /// Each read builds a fresh 16-pixel icon from the resource image; the setter ignores the
        /// value.
        /// </summary>
        public override System.Drawing.Icon FormIcon
        {
            get
            {
                return IconManager.MakeIconFromImage(Resource.server_mail_download, 16, true);
            }
            set
            {
            }
        }

        /// <summary>
        /// When called off the UI thread, the method re-enters itself through SynchronizeInvoker
        /// and returns, so the body runs only on the UI thread. It defines five columns in a fixed
        /// order: category, display name, email, address type and priority. _Sort depends on that
        /// order, because it reads the priority column at index 4. Every column is read-only and
        /// not user-sortable, so clicking a header cannot override the priority order.
        /// </summary>
        void _LoadView()
        {
            if (InvokeRequired)
            {
                SynchronizeInvoker.Invoke(this
             , () =>
            {
                _LoadView();
            }
             );
             return;

            }

            // Clearing first keeps repeated calls from stacking duplicate columns.
            _ObjectContainerControl.Columns.Clear();
            IDataGridViewFieldSettings typeCategory = _ObjectContainerControl.Columns.Add(ContainerAttribute.ContainedCategory[PropertyTags.ObjectCategoryOID]);
            typeCategory.DataGridViewColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            typeCategory.DataGridViewColumn.ReadOnly = true;
            typeCategory.Resizable = false;
            IDataGridViewFieldSettings displayName = _ObjectContainerControl.Columns.Add(ContainerAttribute.ContainedCategory[PropertyTags.DisplayName]);
            displayName.DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            displayName.DataGridViewColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            displayName.DataGridViewColumn.ReadOnly = true;
            displayName.Resizable = false;
            IDataGridViewFieldSettings email = _ObjectContainerControl.Columns.Add(ContainerAttribute.ContainedCategory[Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Address.PR_EMAIL_ADDRESS]);
            email.DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            email.DataGridViewColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            email.DataGridViewColumn.ReadOnly = true;
            email.Resizable = false;
            IDataGridViewFieldSettings addrType = _ObjectContainerControl.Columns.Add(ContainerAttribute.ContainedCategory[Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Address.PR_ADDR_TYPE]);
            addrType.DataGridViewColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            addrType.DataGridViewColumn.ReadOnly = true;
            addrType.Resizable = false;
            IDataGridViewFieldSettings addrPriority = _ObjectContainerControl.Columns.Add(ContainerAttribute.ContainedCategory[Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Address.Priority]);
            addrPriority.DataGridViewColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            addrPriority.DataGridViewColumn.ReadOnly = true;
            addrPriority.Resizable = false;
            // The priority column is hidden but still exists, so _Sort can order rows by it.
            addrPriority.Visible = false;
            _ObjectContainerControl.SelectedObjectsChoosed += _ObjectContainerControl_SelectedObjectsChoosed;
        }


        /// <summary>
        /// Choosing an object in the grid runs the same open-account action as the toolbar. It does
        /// nothing when there is no action manager or that action is absent, and the cancel flag in
        /// the event args is left unchanged.
        /// </summary>
        void _ObjectContainerControl_SelectedObjectsChoosed(object sender, System.ComponentModel.CancelEventArgs e)
        {

            FUIS.Action openAccountAction = _FindFUISActionByName(ActionNames.OpenAccount);
            if (openAccountAction != null)
                openAccountAction.Do();

        }




        /// <summary>
        /// Detaches the selection and combo-box handlers that ActivateRoutine attached, then lets
        /// the base class shut down. The null checks cover a shutdown that comes before the
        /// controls exist.
        /// </summary>
        public override void Shutdown()
        {
            if (_ObjectContainerControl != null)
            {
                _ObjectContainerControl.SelectionChanged -= _ObjectContainerControl_SelectionChanged;
            }
            if (_DefaultAccountComboBox != null)
            {
                _DefaultAccountComboBox.SelectedIndexChanged -= _DefaultAccountComboBox_SelectedIndexChanged;
            }
            base.Shutdown();
        }

        /// <summary>
        /// Enables each action according to the neighbours of the single selected row. With three
        /// rows and the first selected, prev is null, so move-up is disabled while move-down, open
        /// and delete are enabled. With no selection, all four are disabled.
        /// </summary>
        protected override void UpdateActionsButtons()
        {
            base.UpdateActionsButtons();
            IObjectHolder prev, selected, next;
            _GetCurrentSelection(out prev, out selected, out next);
            IAction moveAccountDownAction = _FindActionByName(ActionNames.MoveAccountDown);
            if (moveAccountDownAction != null)
            {
                moveAccountDownAction.Enabled = next != null;
            }
            IAction moveAccountUpAction = _FindActionByName(ActionNames.MoveAccountUp);
            if (moveAccountUpAction != null)
            {
                moveAccountUpAction.Enabled = prev != null;
            }
            IAction openAccountAction = _FindActionByName(ActionNames.OpenAccount);
            if (openAccountAction != null)
            {
                openAccountAction.Enabled = selected != null;
            }
            IAction deleteAction = _FindActionByName(ActionNames.DeleteAccount);
            if (deleteAction != null)
            {
                deleteAction.Enabled = selected != null;
            }
        }

        /// <summary>
        /// Returns null when there is no action manager, so the callers' null checks cover both a
        /// missing manager and an unknown action name.
        /// </summary>
        IAction _FindActionByName(string name)
        {
            if (_ActionManager == null)
                return null;

            return _ActionManager.FindAction(name);

        }

        FUIS.Action _FindFUISActionByName(string name)
        {
            if (_ActionManager == null)
                return null;

            return _ActionManager.FindFUISAction(name);

        }

        /// <summary>
        /// The order of these steps matters. MultiSelect is turned off so that a selection is one
        /// row, which the first-selected-index logic elsewhere relies on. Columns are built before
        /// the container is bound and before _Sort, which needs five columns. The combo box is
        /// filled before SelectedIndexChanged is hooked, so setting the initial selection does not
        /// send the default address back to the server.
        /// </summary>
        protected override void ActivateRoutine()
        {
            _ObjectContainerControl.DataGridView.MultiSelect = false;
            // Attaches a handler to the first active inplace view; the handler detaches itself on
            // first run and then sets up the toolbar.
            InplaceFormCollectionContainer.ActiveFormViews[0].OnInplaceFormActivated += myView_OnInplaceFormActivated;
            base.ActivateRoutine();
            _LoadView();
            _ObjectContainerControl.ObjectContainer = ObjectHolder[Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.ObjectWithAddresses.AddressHierarchyTag].OpenChildrenObjectsContainer();
            _ObjectContainerControl.SelectionChanged += _ObjectContainerControl_SelectionChanged;
            _Sort();
            _FillAccountsCombobox();
            _DefaultAccountComboBox.SelectedIndexChanged += _DefaultAccountComboBox_SelectedIndexChanged;
            _DefaultAccountComboBox.DropDown += _DefaultAccountComboBox_DropDown;
        }

        /// <summary>
        /// Refills the list just before it opens, and only when a create or delete has marked it
        /// stale.
        /// </summary>
        void _DefaultAccountComboBox_DropDown(object sender, EventArgs e)
        {
            if (_NeedToReloadAccountList)
            {
                _FillAccountsCombobox();
            }
        }

        /// <summary>
        /// Stores the chosen account as the default address. A null item, as after Items.Clear, is
        /// ignored. IsUserInGroups returns one result per group passed, so [0] is the
        /// administrators check. For administrators, the call first passes ObjectHolder.Id as well;
        /// if that throws anything, the call is retried with only the address OID. Other users
        /// always use the one-argument form.
        /// </summary>
        void _DefaultAccountComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            AddressDescription3 newDefaultAddressDescription = _DefaultAccountComboBox.SelectedItem as AddressDescription3;
            if (newDefaultAddressDescription == null)
                return;

            if (ObjectHolder.Session.IsUserInGroups(new DS.OID[] { Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID })[0])
            {
                try
                {
                    ObjectHolder.Session.MessagingManager.SetCurrentUserDefaultAddressDescription(newDefaultAddressDescription.ObjectOID, ObjectHolder.Id);
                }
                catch // сервер старый
                {
                    ObjectHolder.Session.MessagingManager.SetCurrentUserDefaultAddressDescription(newDefaultAddressDescription.ObjectOID);
                }
            }
            else
                ObjectHolder.Session.MessagingManager.SetCurrentUserDefaultAddressDescription(newDefaultAddressDescription.ObjectOID);
        }

        /// <summary>
        /// For an unsaved holder, the method hides the whole default-account panel and returns
        /// without touching the flag. Otherwise it reloads the accounts of ObjectHolder.Id and
        /// selects the one whose OID matches the current default. For example, with accounts A, B
        /// and C and default B, the items get indexes 0, 1 and 2, and defaultIndex becomes 1. With
        /// no accounts, or no matching default, the box is left with no selection.
        /// </summary>
        void _FillAccountsCombobox()
        {
            if (ObjectHolder.IsNew)
            {
                panel1.Visible = false;
                return;
            }
            try
            {
                // The flag is cleared before the server calls, so it stays false even if they
                // fail.
                _NeedToReloadAccountList = false;
                _DefaultAccountComboBox.Items.Clear();
                AddressDescription3[] accounts = ObjectHolder.Session.MessagingManager.GetUsersAddressDiscriptions3(new DS.OID[] { ObjectHolder.Id });
                if (accounts.Length == 0)
                    return;
                AddressDescription3 currentDefaultAccountDescription = ObjectHolder.Session.MessagingManager.GetUserDefaultAddressDescription(ObjectHolder.Id);
                int defaultIndex = -1;
                foreach (AddressDescription3 accountDescription in accounts)
                {
                    // If the change handler is already attached, as on a drop-down refill,
                    // selecting the default below sends the same address back as the default
                    // again.
                    int index = _DefaultAccountComboBox.Items.Add(accountDescription);
                    if (currentDefaultAccountDescription != null && currentDefaultAccountDescription.ObjectOID.IsEquals(accountDescription.ObjectOID))
                        defaultIndex = index;
                }
                if (defaultIndex == -1)
                    return;
                _DefaultAccountComboBox.SelectedIndex = defaultIndex;
            }
            catch (omg.org.CORBA.BAD_OPERATION)
            {
                panel1.Visible = false;// в клиентском приложении закрыли доступ
            }
        }

        void _ObjectContainerControl_SelectionChanged(object sender, EventArgs e)
        {
            UpdateActionsButtons();
        }

        /// <summary>
        /// Opens the first selected row as a modal form and disposes it afterwards. This needs a
        /// selection, and UpdateActionsButtons keeps the action disabled without one.
        /// </summary>
        void _ActionOpenObject_Perform()
        {
            DS.OID itemOID = _ObjectContainerControl.Selection.GetObjectOID(_ObjectContainerControl.Selection.GetFirstSelectedIndex());
            using (IWindowForm openForm = FormManager.OpenForm(ObjectHolder.Session, ContainerAttribute, itemOID, this, false))
            {
                openForm.ShowModal();
            }
        }
        /// <summary>
        /// After confirmation, the method closes the preview and discards its changes before
        /// removing anything. Removal is allowed for external mail box and external IMAP
        /// categories, or for administrators. Otherwise it throws AccessDenied, which the local
        /// catch shows in a form before returning.
        /// </summary>
        void _ActionDeleteReference_Perform()
        {
            if (MessageBox.Show(Resource.DeleteSelected, MessageBoxCaption
                , MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != System.Windows.Forms.DialogResult.Yes)
                return;
            DS.OID itemOID;
            AddressDescription3 currentDefaultAddressDescription;

            try
            {
                _ObjectContainerControl.FormPreviewQueryShutdown(ShutdownMode.ForgetChanges);
                _ObjectContainerControl.ForceShutdownFormPreview();
                itemOID = _ObjectContainerControl.Selection.GetObjectOID(_ObjectContainerControl.Selection.GetFirstSelectedIndex());
                // Each category check asks the server separately; the administrator check is
                // reached only when neither category matches.
                if (ObjectHolder.Session.CategoriesManager.IsObjectBelongToCategory(itemOID, EXTERNAL_MAIL_BOX_CATEGORY)
                 || ObjectHolder.Session.CategoriesManager.IsObjectBelongToCategory(itemOID, EXTERNAL_IMAP_MAIL_BOX_CATEGORY) 
                 || ObjectHolder.Session.IsUserInGroups(new DS.OID[] { Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID })[0])
                {
                    // Removes the reference from the owner's address hierarchy instead of deleting
                    // the address object.
                    ObjectHolder.Session.ObjectDataManager.RemoveChildren(ObjectHolder.Id, ContainerAttribute.Tag, new DS.OID[] { itemOID });

                    // If the owner's default-address property points at the removed item, that
                    // property is deleted too. Any failure there is swallowed, so the removal
                    // still stands.
                    IObjectPropertyHolder defaultAddressProperty = ObjectHolder[ObjectWithAddresses.DefaultAddressTag];
                    if (defaultAddressProperty != null && defaultAddressProperty.Exists && defaultAddressProperty.OID.IsEquals(itemOID))
                        try
                        {
                            ObjectHolder.Session.ObjectDataManager.DeleteProperties(new DS.OID[] { ObjectHolder.Id }, new TPropertyTag[][] 
                            { 
                                new TPropertyTag[] { ObjectWithAddresses.DefaultAddressTag } 
                            });
                        }
                        catch
                        {
                        }
                }
                else
                {
                    // Thrown here so that the same catch handles it as an AccessDenied raised by
                    // the server during removal.
                    throw new Dravodor.JalmeZo.ApplicationServer.AccessControl.AccessDenied(Resource.AccessDenide);
                }
            }
            catch (Dravodor.JalmeZo.ApplicationServer.AccessControl.AccessDenied exc)
            {
                Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl.AccessDenied.AccessDeniedForm.ShowForm(this, ObjectHolder.Session, exc);
                return;
            }
            catch
            {
                throw;
            }

            // itemOID is always assigned here, because every path out of the try block that skips
            // the assignment either returns or rethrows. If the removed account was the selected
            // default, the combo box is refilled now; otherwise it is only marked for a later
            // refill.
            currentDefaultAddressDescription = _DefaultAccountComboBox.SelectedItem as AddressDescription3;
            if (currentDefaultAddressDescription != null && itemOID.IsEquals(currentDefaultAddressDescription.ObjectOID))
                _FillAccountsCombobox();
            else
                _NeedToReloadAccountList = true;
        }



        /// <summary>
        /// Reads the address-hierarchy attribute from the holder's category on first use and caches
        /// it, so ObjectHolder must already be set by then.
        /// </summary>
        IAttributeDescriptionHolder ContainerAttribute
        {
            get
            {
                if (_ContainerAttribute == null)
                {
                    _ContainerAttribute = ObjectHolder.Category[Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.ObjectWithAddresses.AddressHierarchyTag];
                }
                return _ContainerAttribute;
            }
        }
        /// <summary>
        /// Does nothing until _LoadView has added all five columns, then sorts ascending by the
        /// priority column at index 4.
        /// </summary>
        void _Sort()
        {
            if (_ObjectContainerControl.Columns.Count < 5)
                return;

            IDataGridViewFieldSettings addrPriorityField =   _ObjectContainerControl.Columns[4] as IDataGridViewFieldSettings;
            _ObjectContainerControl.Sort(new IDataGridViewFieldSettings[] { addrPriorityField }, new SortOrder[] { SortOrder.Ascending });

        }
        /// <summary>
        /// Swaps the Priority values of the selected row and the row below it, saves both objects,
        /// then reloads. For example, if the selected row has 5 and the next row has 7, the
        /// selected row gets 7 and the next gets 5, so the ascending sort puts the selected account
        /// one place lower.
        /// </summary>
        void _ActionMoveAccountDown_Perform()
        {
            // Shows a wait cursor while the saves and the reload make server round trips.
            using (new FUIS.SystemWaitCursor())
            {
                IObjectHolder prev, selected, next;
                _GetCurrentSelection(out prev, out selected, out next);
                if (selected == null)
                    return;
                if (next == null)
                    return;
                // Here item is the neighbouring row and parent is the selected row.
                IObjectPropertyHolder itemAddressPriority = next[Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Address.Priority];
                IObjectPropertyHolder parentAddressPriority = selected[Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Address.Priority];
                int currentIndex = _ObjectContainerControl.Selection.GetFirstSelectedIndex();
                // When the selected row has no stored priority it is treated as sitting at its
                // current row index, and the next row as one slot below the current index. For
                // example, with the selection at row 2 and neither priority set, the selected
                // account gets 2 and the next account gets 3, so the swap still moves it down one
                // place.
                int parentAddressPriorityValue = parentAddressPriority.Exists ? parentAddressPriority.IntValue : currentIndex;
                int itemAddressPriorityValue = itemAddressPriority.Exists ? itemAddressPriority.IntValue : currentIndex + 1;
                parentAddressPriority.IntValue = itemAddressPriorityValue;
                itemAddressPriority.IntValue = parentAddressPriorityValue;

                selected.SaveChanges();
                next.SaveChanges();
                // Reload re-sorts by the new priorities and keeps the moved account selected by
                // its OID.
                Reload();
            }
        }

        /// <summary>
        /// Captures the selected row's OID before base.Reload, because row positions can change
        /// once the rows are re-sorted. After sorting, the same object is selected again. With no
        /// selection the OID stays Unspecified and nothing is reselected.
        /// </summary>
        public override void Reload()
        {
            DS.OID selectedOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
            int currentIndex = _ObjectContainerControl.Selection.GetFirstSelectedIndex();
            if (currentIndex >= 0)
                selectedOID = _ObjectContainerControl.Selection.GetObjectOID(currentIndex);

            base.Reload();
            _Sort();
            if (!selectedOID.IsUnspecified())
                _ObjectContainerControl.Selection.SetSelection(new DS.OID[] { selectedOID });
        }


        /// <summary>
        /// For example, if the selected row has 4 and the row above has 2, they swap to 2 and 4,
        /// and the selected account moves up one place.
        /// </summary>
        void _ActionMoveAccountUp_Perform()
        {
            using (new FUIS.SystemWaitCursor())
            {
                IObjectHolder prev, selected, next;
                _GetCurrentSelection(out prev, out selected, out next);
                if (selected == null)
                    return;
                if (prev == null)
                    return;
                IObjectPropertyHolder itemAddressPriority = prev[Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Address.Priority];
                IObjectPropertyHolder parentAddressPriority = selected[Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Address.Priority];

                int currentIndex = _ObjectContainerControl.Selection.GetFirstSelectedIndex();
                // This mirrors the move-down logic. A selected row without a priority counts as
                // sitting at its index, and the previous row counts as one slot above the index.
                // With the selection at row 2, the selected account gets 2 and the previous one
                // gets 1.
                int parentAddressPriorityValue = parentAddressPriority.Exists ? parentAddressPriority.IntValue : currentIndex;
                int itemAddressPriorityValue = itemAddressPriority.Exists ? itemAddressPriority.IntValue : currentIndex - 1;
                parentAddressPriority.IntValue = itemAddressPriorityValue;
                itemAddressPriority.IntValue = parentAddressPriorityValue;

                selected.SaveChanges();
                prev.SaveChanges();
                Reload();
            }
        }

        /// <summary>
        /// Fetches the holders at the selected row and at its neighbours by moving the container's
        /// Position cursor to each row in turn. The original position is restored in finally, even
        /// if a query throws. This assumes that grid row indexes match container positions. For
        /// example, with Count 3 and row 2 selected, next is skipped because 2 &lt; 2 is false, and
        /// prev is read from row 1. With no selection, all three stay null.
        /// </summary>
        void _GetCurrentSelection(out IObjectHolder prevObject, out IObjectHolder selectedObject, out IObjectHolder nextObject)
        {
            prevObject = null;
            selectedObject = null;
            nextObject = null;

            int currenPos = _ObjectContainerControl.Selection.GetFirstSelectedIndex();
            if (currenPos < 0)
                return;
            int initialPosition = _ObjectContainerControl.ObjectContainer.Position;
            try
            {
                _ObjectContainerControl.ObjectContainer.Position = currenPos;
                _QueryCurrentObject(ref selectedObject);
                if (currenPos < (_ObjectContainerControl.ObjectContainer.Count - 1))
                {
                    _ObjectContainerControl.ObjectContainer.Position = currenPos + 1;
                    _QueryCurrentObject(ref nextObject);
                }
                if (currenPos > 0)
                {
                    _ObjectContainerControl.ObjectContainer.Position = currenPos - 1;
                    _QueryCurrentObject(ref prevObject);
                }
            }
            finally
            {
                _ObjectContainerControl.ObjectContainer.Position = initialPosition;
            }
        }
        /// <summary>
        /// Queries one object at the current container position. When nothing comes back, obj keeps
        /// its earlier value, which the caller has preset to null.
        /// </summary>
        void _QueryCurrentObject(ref IObjectHolder obj)
        {
            IObjectHolder[] selected = _ObjectContainerControl.ObjectContainer.QueryObjects(1, false);
            if (selected != null && selected.Length != 0)
                obj = selected[0];
        }
        /// <summary>
        /// False when there is no ObjectHolder; otherwise the result is the administrators-group
        /// membership check.
        /// </summary>
        bool CurrentUserIsAdmin
        {
            get
            {
                if (ObjectHolder == null)
                    return false;
                return ObjectHolder.Session.IsUserInGroups(new DS.OID[] { Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID })[0];
            }
        }


        private System.ComponentModel.IContainer components;
        ObjectContainerControl _ObjectContainerControl;
        private Panel panel1;
        private ComboBox _DefaultAccountComboBox;
        private Label label1;
        /// <summary>
        /// Category identifiers compared in the delete-permission check, the toolbar setup and the
        /// creation-text lookup.
        /// </summary>
        static DS.OID EXTERNAL_MAIL_BOX_CATEGORY = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000041F8B40B939C14098B3AFFA8FBDD89F3D");
        static DS.OID INTERNAL_MAIL_BOX_CATEGORY = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004047D4C98FF7F4786A0768EE80EE14317");
        static DS.OID EXTERNAL_IMAP_MAIL_BOX_CATEGORY = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000458CE1D0B16C1411FAC84A9BE42238B44");
        /// <summary>
        /// Detaches itself first so it runs only once. It hides the main menu, the status strip and
        /// every toolbar item except the four account actions, then adds a create split button
        /// built from the child categories of the user account address.
        /// </summary>
        void myView_OnInplaceFormActivated()
        {
            InplaceFormCollectionContainer.ActiveFormViews[0].OnInplaceFormActivated -= myView_OnInplaceFormActivated;
            if (ToolStripProvider != null)
            {
                ToolStripProvider.MainMenu.Visible = false;
                ToolStripProvider.MainStatusStrip.Visible = false;
                if (ToolStripProvider.MainToolStrip != null && ToolStripProvider.MainToolStrip.Items != null)
                {
                    for (int i = 0; i < ToolStripProvider.MainToolStrip.Items.Count; i++)
                    {
                        if (ToolStripProvider.MainToolStrip.Items[i].Name != ActionNames.OpenAccount 
                         && ToolStripProvider.MainToolStrip.Items[i].Name != ActionNames.DeleteAccount
                         && ToolStripProvider.MainToolStrip.Items[i].Name != ActionNames.MoveAccountDown
                         && ToolStripProvider.MainToolStrip.Items[i].Name != ActionNames.MoveAccountUp)
                             ToolStripProvider.MainToolStrip.Items[i].Visible = false;
                    }
                }
                string[] menuTexts;
                // menuTexts[j] is null for any category other than the three known ones, and the
                // text is then built from CreateBoxPattern and the display name.
                ICategoryDescriptionHolder[] cats = GetCategoryes(out menuTexts);
                // With no creatable categories, no create button is added.
                if (cats.Length == 0)
                    return;
                ToolStripSplitButton createAccountButton = new ToolStripSplitButton();
                // The button starts with the same Enabled state as this control.
                createAccountButton.Enabled = Enabled;
                createAccountButton.ButtonClick += createAccountButton_Click;
                // Administrators get the first category as the button face and every category in
                // the drop-down. Other users see only the external mail box and external IMAP
                // entries, and the face is set only from the external mail box category. Without
                // that category the face has no Tag, so clicking it does nothing.
                if (CurrentUserIsAdmin)
                {
                    createAccountButton.Image = IconManager.LoadIcon(cats[0]);
                    createAccountButton.Text = menuTexts[0] == null ? string.Format(Resource.CreateBoxPattern, cats[0].DisplayName) : menuTexts[0];
                    createAccountButton.Tag = cats[0];
                    for (int j = 0; j < cats.Length; j++)
                    {
                        ICategoryDescriptionHolder cat = cats[j];
                        ToolStripMenuItem item = new ToolStripMenuItem();
                        item.Image = IconManager.LoadIcon(cat);
                        item.Text = menuTexts[j] == null ? string.Format(Resource.CreateBoxPattern, cat.DisplayName) : menuTexts[j];
                        item.Tag = cat;
                        item.Click += createAccountButton_Click;
                        createAccountButton.DropDownItems.Add(item);
                    }
                }
                else
                {
                    for (int j = 0; j < cats.Length; j++)
                    {
                        ICategoryDescriptionHolder cat = cats[j];
                        if (cat.Category.CategoryOID.IsEquals(EXTERNAL_MAIL_BOX_CATEGORY))
                        {
                            createAccountButton.Image = IconManager.LoadIcon(cat);
                            createAccountButton.Text = menuTexts[j] == null ? string.Format(Resource.CreateBoxPattern, cat.DisplayName) : menuTexts[j];
                            createAccountButton.Tag = cat;
                            ToolStripMenuItem item = new ToolStripMenuItem();
                            item.Image = IconManager.LoadIcon(cat);
                            item.Text = menuTexts[j] == null ? string.Format(Resource.CreateBoxPattern, cat.DisplayName) : menuTexts[j];
                            item.Tag = cat;
                            item.Click += createAccountButton_Click;
                            createAccountButton.DropDownItems.Add(item);
                        }
                        else
                            if (cat.Category.CategoryOID.IsEquals(EXTERNAL_IMAP_MAIL_BOX_CATEGORY))
                            {
                                ToolStripMenuItem item = new ToolStripMenuItem();
                                item.Image = IconManager.LoadIcon(cat);
                                item.Text = menuTexts[j] == null ? string.Format(Resource.CreateBoxPattern, cat.DisplayName) : menuTexts[j];
                                item.Tag = cat;
                                item.Click += createAccountButton_Click;
                                createAccountButton.DropDownItems.Add(item);

                            }
                    }

                }
                // The button goes in at index 1, right after the first existing item, or becomes
                // the only item.
                if (ToolStripProvider.MainToolStrip.Items.Count > 0)
                    ToolStripProvider.MainToolStrip.Items.Insert(1, createAccountButton);
                else
                    ToolStripProvider.MainToolStrip.Items.Add(createAccountButton);


                bool createExternalAccountVisible = true;
                // When the setting is "true", the button is hidden for every user, administrators
                // included. bool.Parse throws if the setting is not "true" or "false".
                string setting = System.Configuration.ConfigurationManager.AppSettings["DisableClientCreateExternalAccount"];
                if (setting != null)
                {
                    if (bool.Parse(setting))
                        createExternalAccountVisible = false;
                }
                createAccountButton.Visible = createExternalAccountVisible;
            }

        }

        /// <summary>
        /// Builds creation texts at the same indexes as the category OIDs. Categories other than
        /// the three known ones keep a null text.
        /// </summary>
        ICategoryDescriptionHolder[] GetCategoryes(out string[] creationTexts)
        {
            DS.OID[] catOids = ObjectHolder.Session.ObjectDataCategoriesManager.GetChildCategories(UserAccountAddress.Category.OID, false);
            ICategoryDescriptionHolder[] cats = ObjectHolder.Session.CategoriesManager.GetCategories(catOids);
            creationTexts = new string[catOids.Length];
            for (int j = 0; j < catOids.Length; j++)
            {
                if (catOids[j].IsEquals(EXTERNAL_MAIL_BOX_CATEGORY))
                    creationTexts[j] = Resource.CreateExternalBox;
                if (catOids[j].IsEquals(INTERNAL_MAIL_BOX_CATEGORY))
                    creationTexts[j] = Resource.CreateInternalBox;
                if (catOids[j].IsEquals(EXTERNAL_IMAP_MAIL_BOX_CATEGORY))
                    creationTexts[j] = Resource.CreateExternalBoxIMAP;

            }
            return cats;
        }

        /// <summary>
        /// The split button face and its menu items share this handler; each carries its category
        /// in Tag. A sender or Tag of another type is ignored.
        /// </summary>
        void createAccountButton_Click(object sender, EventArgs e)
        {
            ToolStripItem tsItem = sender as ToolStripItem;
            if (tsItem == null)
                return;
            ICategoryDescriptionHolder cat = tsItem.Tag as ICategoryDescriptionHolder;
            if (cat == null)
                return;
            _CreateAccount(cat);
        }

        /// <summary>
        /// While the dialog is open, FormManager uses a new site that wraps the current one, and
        /// finally restores the real site. AfterSave records the new address's Id. Afterwards, if
        /// no default was selected and an address was saved, the combo box is refilled and the new
        /// address selected, so the change handler makes it the default. For example, a user with
        /// no accounts who creates one sees it become the default.
        /// </summary>
        void _CreateAccount(ICategoryDescriptionHolder categoryDescriptionHolder)
        {  
            FormManagerSite currentFormManagerSite = new FormManagerSite(FormManager.FormManagerSite);
            IObjectHolder createdObject = null;
            try
            {
                FormManager.FormManagerSite = currentFormManagerSite;
                using (IWindowForm newEditForm = FormManager.CreateNewForm(ObjectHolder, ContextContainerAttribute, categoryDescriptionHolder, this, false, out createdObject))
                {
                    createdObject.AfterSave += createdObject_AfterSave;
                    // Reset before the dialog opens, so an Id left from an earlier creation cannot
                    // be selected.
                    _LastCreatedAddressID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
                    newEditForm.ShowModal(this);
                }
            }
            finally
            {
                FormManager.FormManagerSite = currentFormManagerSite.RealFormManagerSite;
                // Set even when the dialog is cancelled, so the next drop-down refills the list.
                _NeedToReloadAccountList = true;
                if (_DefaultAccountComboBox.SelectedIndex < 0 && !_LastCreatedAddressID.IsEmptyOrUnspecified())
                {
                    _FillAccountsCombobox();
                    for (int i = 0; i < _DefaultAccountComboBox.Items.Count; i++)
                    {
                        if (((AddressDescription3)_DefaultAccountComboBox.Items[i]).ObjectOID.IsEquals(_LastCreatedAddressID))
                        {
                            _DefaultAccountComboBox.SelectedIndex = i;
                            break;
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Records the Id only for saves that reached the server and succeeded.
        /// </summary>
        void createdObject_AfterSave(object sender, AfterSaveObjectHolderEventArgs e)
        {
            if (e.SavingToServer && e.Succeeded)
            {
                IObjectHolder newMailBoxHolder = (IObjectHolder)sender;
                _LastCreatedAddressID = newMailBoxHolder.Id;
            }

        }
      

        /// <summary>
        /// The base class handles each name first; names other than the four account actions go
        /// only to the base class.
        /// </summary>
        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);
            if (actionUniqueName == ActionNames.MoveAccountUp)
            {
                _ActionMoveAccountUp_Perform();
                return;
            }
            if (actionUniqueName == ActionNames.MoveAccountDown)
            {
                _ActionMoveAccountDown_Perform();
                return;
            }
            if (actionUniqueName == ActionNames.OpenAccount)
            {
                _ActionOpenObject_Perform();
                return;
            }
            if (actionUniqueName == ActionNames.DeleteAccount)
            {
                _ActionDeleteReference_Perform();
                return;
            }

        }

        /// <summary>
        /// Disposes the designer component container before the base class disposes the control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the grid and the default-account panel. Layout comes from resources, and the
        /// combo box is a DropDownList, so only listed accounts can be chosen.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdvancedMailAccountsListForm));
            this._ObjectContainerControl = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerControl();
            this.panel1 = new System.Windows.Forms.Panel();
            this._DefaultAccountComboBox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _ObjectContainerControl
            // 
            resources.ApplyResources(this._ObjectContainerControl, "_ObjectContainerControl");
            this._ObjectContainerControl.IsHorizontalSplitterMoved = false;
            this._ObjectContainerControl.IsVerticalSplitterMoved = false;
            this._ObjectContainerControl.LinkedDocumentParentOID = ((DS.OID)(resources.GetObject("_ObjectContainerControl.LinkedDocumentParentOID")));
            this._ObjectContainerControl.Name = "_ObjectContainerControl";
            this._ObjectContainerControl.ObjectContainerInplaceFormSizeWithPreview = new System.Drawing.Size(0, 0);
            this._ObjectContainerControl.SaveSettings = false;
            this._ObjectContainerControl.ShowLinkedDocument = false;
            this._ObjectContainerControl.ViewSite = null;
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this._DefaultAccountComboBox);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Name = "panel1";
            // 
            // _DefaultAccountComboBox
            // 
            resources.ApplyResources(this._DefaultAccountComboBox, "_DefaultAccountComboBox");
            this._DefaultAccountComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._DefaultAccountComboBox.FormattingEnabled = true;
            this._DefaultAccountComboBox.Name = "_DefaultAccountComboBox";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // AdvancedMailAccountsListForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._ObjectContainerControl);
            this.Controls.Add(this.panel1);
            this.Name = "AdvancedMailAccountsListForm";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }

    }
}
