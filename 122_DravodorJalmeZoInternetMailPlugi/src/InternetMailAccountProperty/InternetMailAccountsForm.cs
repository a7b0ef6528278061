/*
 * A properties page that lists the mail account addresses attached to the edited object in a grid
 * and lets the user pick one of them as the default account in a combobox. ActivateRoutine builds
 * the grid columns, binds the grid to the object's address children, sorts by a hidden priority
 * column and fills the combobox. ActionPerform sends create, edit, delete and move up or down
 * requests to private handlers. Move up and move down swap priority values between two
 * neighbouring rows. Changes that can alter the account list set _NeedToReloadAccountList, so the
 * combobox is refilled the next time its dropdown opens.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Action = Dravodor.FUIS.Action;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.FUIS;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;
using SortOrder = System.Windows.Forms.SortOrder;
using AccessDenied = Dravodor.JalmeZo.ApplicationServer.AccessControl.AccessDenied;

namespace Dravodor.JalmeZo.InternetMail.Plugin.InternetMailAccountProperty
{    
    /// <summary>
    /// Browsable(false) and ToolboxItem(false) keep this control out of the designer property grid
    /// and the toolbox.
    /// </summary>
    [Browsable(false), ToolboxItem(false)]
    public class InternetMailAccountsForm : BasePropertiesControl
    {        
        /// <summary>
        /// ActionPerform and UpdateActionsButtons match actions against these values, so each value
        /// must equal the unique name under which the action manager registers the action.
        /// </summary>
        public static String ActionCreatePOP3Account = "InternetMailAccountsForm.ActionCreatePOP3Account";
        public static String ActionCreateIMAPAccount = "InternetMailAccountsForm.ActionCreateIMAPAccount";
        public static String ActionCreateInternalAccount = "InternetMailAccountsForm.ActionCreateInternalAccount";
        public static String ActionEditAccount = "InternetMailAccountsForm.ActionEditAccount";
        public static String ActionDeleteAccount = "InternetMailAccountsForm.ActionDeleteAccount";         
        public static String ActionUpAccount = "InternetMailAccountsForm.ActionUpAccount"; 
        public static String ActionDownAccount = "InternetMailAccountsForm.ActionDownAccount";         

        /// <summary>
        /// The full type name, returned through FormUniqueName as this page's identity.
        /// </summary>
        public static String UniqueName = typeof(InternetMailAccountsForm).FullName;

        /// <summary>
        /// Set after any change that may alter the account list or its order, and cleared by
        /// _FillAccountsCombobox; the combobox's DropDown handler refills the list only while this
        /// is true.
        /// </summary>
        bool _NeedToReloadAccountList = false; 

        public InternetMailAccountsForm()
        {            
            InitializeComponent();
            FontApplier.ApplyFont(this);
        }

        protected override String FormUniqueName
        {
            get
            {
                return UniqueName;
            }
        }
        /// <summary>
        /// Each read builds a new 16-pixel icon from the resource image; the setter ignores the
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
        /// The order matters: _LoadView must add the columns before _Sort, which needs at least
        /// five of them. The combobox handlers are attached only after _FillAccountsCombobox, so
        /// the initial selection of the stored default is not written back to the server.
        /// </summary>
        protected override void ActivateRoutine()
        {
            // Move, edit and delete act only on the first selected row, so single selection keeps
            // the buttons consistent with what those actions touch.
            _ObjectContainerControl.DataGridView.MultiSelect = false;

            base.ActivateRoutine();
            _LoadView();
            // The grid shows the children of the object's address-hierarchy property, which are
            // the account addresses.
            _ObjectContainerControl.ObjectContainer = ObjectHolder[ObjectWithAddresses.AddressHierarchyTag].OpenChildrenObjectsContainer();
            _ObjectContainerControl.SelectionChanged += new EventHandler(_ObjectContainerControl_SelectionChanged);
            _Sort();
            _FillAccountsCombobox();
            _DefaultAccountComboBox.SelectedIndexChanged += new EventHandler(_DefaultAccountComboBox_SelectedIndexChanged);
            _DefaultAccountComboBox.DropDown += new EventHandler(_DefaultAccountComboBox_DropDown);

        }

        /// <summary>
        /// Writes the chosen account to the server as the default. IsUserInGroups returns one flag
        /// per group passed, so [0] is the administrators-group answer. An administrator first
        /// tries the overload that names the edited object; if it throws for any reason, the call
        /// falls back to the current-user overload. Other users only ever set their own default.
        /// </summary>
        void _DefaultAccountComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            AddressDescription3 address = _DefaultAccountComboBox.SelectedItem as AddressDescription3;
            if (address == null)
                return;

            bool isAdmin = ObjectHolder.Session.IsUserInGroups(new DS.OID[] { Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID })[0];
            if (isAdmin)
            {                         
                try
                {
                    ObjectHolder.Session.MessagingManager.SetCurrentUserDefaultAddressDescription(address.ObjectOID, ObjectHolder.Id);
                }

                catch
                {
                    ObjectHolder.Session.MessagingManager.SetCurrentUserDefaultAddressDescription(address.ObjectOID);
                }
            }                
            else
            {
                ObjectHolder.Session.MessagingManager.SetCurrentUserDefaultAddressDescription(address.ObjectOID);
            }                
        }
     

        /// <summary>
        /// New, unsaved objects have no stored addresses, so the default-account panel is hidden.
        /// Items.Clear also clears the selection, so if there are no addresses or the stored
        /// default matches none of them, the combobox is left with nothing selected.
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
                _NeedToReloadAccountList = false;
                _DefaultAccountComboBox.Items.Clear();

                // The returned order sets the order of the combobox items, and the priority swaps
                // in the move actions change that order.
                AddressDescription3[] addressesOrderByPriority = ObjectHolder.Session.MessagingManager.GetUsersAddressDiscriptions3(new OID[] { ObjectHolder.Id });            
                if (addressesOrderByPriority.Length == 0)
                    return;

                AddressDescription3 defaultAccountAddress = ObjectHolder.Session.MessagingManager.GetUserDefaultAddressDescription(ObjectHolder.Id);
                int indexToSelect = -1;
                foreach (AddressDescription3 accountAddress in addressesOrderByPriority)
                {
                    int index = _DefaultAccountComboBox.Items.Add(accountAddress);

                    // The default is matched by object OID rather than by reference, because the
                    // default and the list come from separate server calls.
                    if (defaultAccountAddress != null && defaultAccountAddress.ObjectOID.IsEquals(accountAddress.ObjectOID))
                    {
                        indexToSelect = index;
                    }                
                }

                if (indexToSelect == -1)
                    return;

                // Once the SelectedIndexChanged handler is attached, this assignment raises it, so
                // a refill writes the same default back to the server.
                _DefaultAccountComboBox.SelectedIndex = indexToSelect;
            }

            catch (omg.org.CORBA.BAD_OPERATION)
            {
                // A CORBA BAD_OPERATION from the messaging manager hides the panel rather than
                // letting the page fail.
                panel1.Visible = false;
            }                            
        }
        /// <summary>
        /// Defers the server round trip until the user actually opens the list.
        /// </summary>
        void _DefaultAccountComboBox_DropDown(object sender, EventArgs e)
        {
            if (_NeedToReloadAccountList)
                _FillAccountsCombobox();
        }

        /// <summary>
        /// Column 4 is the hidden priority column, the fifth one added by _LoadView. The guard
        /// skips sorting if fewer columns exist. Ascending order puts the lowest priority value at
        /// the top, which the move actions rely on.
        /// </summary>
        void _Sort()
        {
            if (_ObjectContainerControl.Columns.Count < 5)
                return;

            IDataGridViewFieldSettings priorityColumn = _ObjectContainerControl.Columns[4] as IDataGridViewFieldSettings;
            _ObjectContainerControl.Sort(new IDataGridViewFieldSettings[] { priorityColumn }, new SortOrder[] { SortOrder.Ascending });
        }

        void _ObjectContainerControl_SelectionChanged(object sender, EventArgs e)
        {
            UpdateActionsButtons();            
        }

        /// <summary>
        /// Down needs a row below the selection and Up a row above it. Edit and Delete need any
        /// selected row. Actions the manager does not know are skipped.
        /// </summary>
        protected override void UpdateActionsButtons()
        {            
            base.UpdateActionsButtons();

            IObjectHolder prevObject;
            IObjectHolder selectedObject;
            IObjectHolder nextObject;

            _GetCurrentSelection(out prevObject, out selectedObject, out nextObject);

            {
                IAction action = _FindActionByName(ActionDownAccount);
                if (action != null)
                    action.Enabled = nextObject != null;
            }
            {
                IAction action = _FindActionByName(ActionUpAccount);
                if (action != null)
                    action.Enabled = prevObject != null;
            }
            {
                IAction action = _FindActionByName(ActionEditAccount);
                if (action != null)
                    action.Enabled = selectedObject != null;
            }
            {
                IAction action = _FindActionByName(ActionDeleteAccount);
                if (action != null)
                    action.Enabled = selectedObject != null;
            }
        }

        /// <summary>
        /// Reads the single object at the container's current Position. If nothing comes back, obj
        /// is left unchanged, so callers must set it to null first.
        /// </summary>
        void _QueryCurrentObject(ref IObjectHolder obj)
        {
            IObjectHolder[] objs = _ObjectContainerControl.ObjectContainer.QueryObjects(1, false);
            if (objs != null && objs.Length > 0)
            {
                obj = objs[0];
            }
        }

        /// <summary>
        /// Moves the shared container Position to the selected row, then to the row after it, then
        /// to the row before it, and reads each one. The finally block restores the old Position
        /// even if a query throws. Example with three rows and index 2: selected is row 2, next
        /// stays null because 2 &lt; 3 - 1 is false, and prev is row 1. With index 0, prev stays
        /// null.
        /// </summary>
        void _GetCurrentSelection(out IObjectHolder prevObject, out IObjectHolder selectedObject, out IObjectHolder nextObject)
        {
            prevObject = null;
            selectedObject = null;
            nextObject = null;
            int index = _ObjectContainerControl.Selection.GetFirstSelectedIndex();
            if (index < 0)
                return;
            int oldPos = _ObjectContainerControl.ObjectContainer.Position;
            try
            {
                _ObjectContainerControl.ObjectContainer.Position = index;
                _QueryCurrentObject(ref selectedObject);
                if (index < _ObjectContainerControl.ObjectContainer.Count - 1)
                {
                    _ObjectContainerControl.ObjectContainer.Position = index + 1;
                    _QueryCurrentObject(ref nextObject);
                }
                if (index > 0)
                {
                    _ObjectContainerControl.ObjectContainer.Position = index - 1;
                    _QueryCurrentObject(ref prevObject);
                }                
            }
            finally
            {
                _ObjectContainerControl.ObjectContainer.Position = oldPos;
            }
        }

        void _LoadView()
        {
            // Column setup must run on the UI thread, so a call from another thread is marshalled
            // through SynchronizeInvoker and the original call returns without doing the work
            // itself.
            if (InvokeRequired)
            {
                SynchronizeInvoker.Invoke(this, delegate()
                {
                    _LoadView();
                });
                return;
            }

            // Columns are cleared first, so a repeat call rebuilds the same five columns instead
            // of adding duplicates. All five are read-only, cannot be sorted by the user and
            // cannot be resized.
            _ObjectContainerControl.Columns.Clear();
            {
                IDataGridViewFieldSettings fieldSettings = _ObjectContainerControl.Columns.Add(ContainerAttribute.ContainedCategory[PropertyTags.ObjectCategoryOID]);
                fieldSettings.DataGridViewColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
                fieldSettings.DataGridViewColumn.ReadOnly = true;
                fieldSettings.Resizable = false;
            }

            {
                IDataGridViewFieldSettings fieldSettings = _ObjectContainerControl.Columns.Add(ContainerAttribute.ContainedCategory[PropertyTags.DisplayName]);
                fieldSettings.DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;                
                fieldSettings.DataGridViewColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
                fieldSettings.DataGridViewColumn.ReadOnly = true;
                fieldSettings.Resizable = false;
            }
            {
                IDataGridViewFieldSettings fieldSettings = _ObjectContainerControl.Columns.Add(ContainerAttribute.ContainedCategory[ApplicationServer.Messaging.Schema.Address.PR_EMAIL_ADDRESS]);
                fieldSettings.DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;                
                fieldSettings.DataGridViewColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
                fieldSettings.DataGridViewColumn.ReadOnly = true;
                fieldSettings.Resizable = false;
            }

            {
                IDataGridViewFieldSettings fieldSettings = _ObjectContainerControl.Columns.Add(ContainerAttribute.ContainedCategory[ApplicationServer.Messaging.Schema.Address.PR_ADDR_TYPE]);                        
                fieldSettings.DataGridViewColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
                fieldSettings.DataGridViewColumn.ReadOnly = true;
                fieldSettings.Resizable = false;
            }

            {
                IDataGridViewFieldSettings fieldSettings = _ObjectContainerControl.Columns.Add(ContainerAttribute.ContainedCategory[ApplicationServer.Messaging.Schema.Address.Priority]);                        
                fieldSettings.DataGridViewColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
                fieldSettings.DataGridViewColumn.ReadOnly = true;
                fieldSettings.Resizable = false;
                // The priority column stays in the grid but hidden, so _Sort can order by it at
                // index 4 without showing raw numbers.
                fieldSettings.Visible = false;
            }

            // Choosing rows in the grid runs the Edit action, as if the user had pressed that
            // button.
            _ObjectContainerControl.SelectedObjectsChoosed += new System.ComponentModel.CancelEventHandler(_ObjectContainerControl_SelectedObjectsChoosed);
        }

        void _ObjectContainerControl_SelectedObjectsChoosed(object sender, CancelEventArgs e)
        {
            Action action = _FindFUISActionByName(ActionEditAccount);
            if (action != null)
                action.Do();
        }

        /// <summary>
        /// Cached description of the address-hierarchy attribute. It supplies the grid columns, the
        /// form context for edit and create, and the tag passed to RemoveChildren.
        /// </summary>
        IAttributeDescriptionHolder _ContainerAttribute = null;
        IAttributeDescriptionHolder ContainerAttribute
        {
            get
            {
                if (_ContainerAttribute == null)
                {
                    _ContainerAttribute = ObjectHolder.Category[ObjectWithAddresses.AddressHierarchyTag];
                }
                return _ContainerAttribute;
            }
        }
      
        /// <summary>
        /// Returns null when there is no action manager, and every caller checks for null before
        /// use.
        /// </summary>
        IAction _FindActionByName(string name)
        {
            if(_ActionManager==null)
                return null;
            return _ActionManager.FindAction(name);
        }

        Action _FindFUISActionByName(string name)
        {
            if (_ActionManager == null)
                return null;
            return _ActionManager.FindFUISAction(name);
        }


        /// <summary>
        /// Swaps the priorities of the selected row and the row below it. The variable names are
        /// crossed: selectedObjectPriority holds the next object's property and nextObjectPriority
        /// holds the selected object's. The net effect is still a swap. With priorities 5
        /// (selected) and 7 (next), the selected row ends up with 7 and the next row with 5. A
        /// missing priority falls back to the row position: at index 1 with no priorities, the
        /// selected row gets 2 and the next row gets 1, so the ascending sort moves the selected
        /// row down.
        /// </summary>
        void _ActionMoveAccountDown_Perform()
        {
            using (SystemWaitCursor form = new SystemWaitCursor())
            {
                
                IObjectHolder prevObject;
                IObjectHolder selectedObject;
                IObjectHolder nextObject;


                _GetCurrentSelection(out prevObject, out selectedObject, out nextObject);
                if (selectedObject == null)
                    return;
                if (nextObject == null)
                    return;

                IObjectPropertyHolder selectedObjectPriority = nextObject[ApplicationServer.Messaging.Schema.Address.Priority];
                IObjectPropertyHolder nextObjectPriority = selectedObject[ApplicationServer.Messaging.Schema.Address.Priority];

                // This is the same first selected index that _GetCurrentSelection used, and it
                // serves only as the fallback priority.
                int index = _ObjectContainerControl.Selection.GetFirstSelectedIndex();

                int swapSelectedObjectPriority = selectedObjectPriority.Exists ? selectedObjectPriority.IntValue : index + 1;
                int swapNextObjectPriority = nextObjectPriority.Exists ? nextObjectPriority.IntValue : index;


                selectedObjectPriority.IntValue = swapNextObjectPriority;
                nextObjectPriority.IntValue = swapSelectedObjectPriority;

                // The two saves are separate calls; if the second one throws, the first save
                // remains in place and the reload below is skipped.
                selectedObject.SaveChanges();
                nextObject.SaveChanges();

                // The combobox order comes from the same priorities, so it is marked stale rather
                // than refilled at once.
                Reload();
                _NeedToReloadAccountList = true;
            }
        }
        
        /// <summary>
        /// Swaps the priorities of the selected row and the row above it. With priorities 3 (prev)
        /// and 4 (selected), prev gets 4 and the selected row gets 3. If neither row has a priority
        /// and index is 2, prev gets 2 and the selected row gets 1, so the selected row sorts above
        /// prev.
        /// </summary>
        void _ActionMoveAccountUp_Perform()
        {
            using (SystemWaitCursor form = new SystemWaitCursor())
            {
                

                IObjectHolder prevObject;
                IObjectHolder selectedObject;
                IObjectHolder nextObject;

                _GetCurrentSelection(out prevObject, out selectedObject, out nextObject);
                if (selectedObject == null)
                    return;
                if (prevObject == null)
                    return;

                IObjectPropertyHolder prevObjectPriority = prevObject[ApplicationServer.Messaging.Schema.Address.Priority];
                IObjectPropertyHolder selectedObjectPriority = selectedObject[ApplicationServer.Messaging.Schema.Address.Priority];

                int index = _ObjectContainerControl.Selection.GetFirstSelectedIndex();

                int swapPrevObjectPriority = prevObjectPriority.Exists ? prevObjectPriority.IntValue : index - 1;
                int swapSelectedObjectPriority = selectedObjectPriority.Exists ? selectedObjectPriority.IntValue : index;


                prevObjectPriority.IntValue = swapSelectedObjectPriority;
                selectedObjectPriority.IntValue = swapPrevObjectPriority;

                selectedObject.SaveChanges();
                prevObject.SaveChanges();

                Reload();
                _NeedToReloadAccountList = true;
            }
        }
        
        /// <summary>
        /// Opens the edit form for the first selected account and shows it modally; the using block
        /// disposes the form once it closes. UpdateActionsButtons disables Edit when nothing is
        /// selected.
        /// </summary>
        void _ActionEdit_Perform()
        {
            OID accountObjectID = _ObjectContainerControl.Selection.GetObjectOID(_ObjectContainerControl.Selection.GetFirstSelectedIndex());
            using (IWindowForm form = FormManager.OpenForm(ObjectHolder.Session, ContainerAttribute, accountObjectID, this, false))
            {                                                
                form.ShowModal();
            }
        }
        
        /// <summary>
        /// After a Yes/No confirmation, any open preview is closed with its changes discarded
        /// before the row is removed. Only administrators may remove; other users get an
        /// AccessDenied, which is shown in the access-denied form. Any other exception is rethrown
        /// unchanged.
        /// </summary>
        void _ActionDeleteReference_Perform()
        {
            if (MessageBox.Show(Resource.DeleteSelected, MessageBoxCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning)
                != DialogResult.Yes)
                return;            

            OID accountAddressOID;
            try
            {
                _ObjectContainerControl.FormPreviewQueryShutdown(ShutdownMode.ForgetChanges);
                _ObjectContainerControl.ForceShutdownFormPreview();

                accountAddressOID = _ObjectContainerControl.Selection.GetObjectOID(_ObjectContainerControl.Selection.GetFirstSelectedIndex());

                bool isAdmin = ObjectHolder.Session.IsUserInGroups(new DS.OID[] { Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID })[0];
                if (isAdmin)
                {
                    // Unlinks the address from the object's address hierarchy.
                    ObjectHolder.Session.ObjectDataManager.RemoveChildren(ObjectHolder.Id, ContainerAttribute.Tag, new DS.OID[] { accountAddressOID });
                    IObjectPropertyHolder prop = ObjectHolder[ObjectWithAddresses.DefaultAddressTag];

                    // If the removed address was the object's stored default, that property is
                    // deleted too, so it does not point at a removed child. Any failure in that
                    // cleanup is ignored.
                    if (prop != null && prop.Exists && prop.OID.IsEquals(accountAddressOID))
                    {
                        try
                        {
                            ObjectHolder.Session.ObjectDataManager.DeleteProperties(new DS.OID[] { ObjectHolder.Id }, new TPropertyTag[][] { new TPropertyTag[] { ObjectWithAddresses.DefaultAddressTag } });
                        }
                        catch
                        {
                        } 
                    }
                }
                else
                {
                    throw new AccessDenied(Resource.AccessDenide);
                }
            }
            catch (AccessDenied ex)
            {
                Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl.AccessDenied.AccessDeniedForm.ShowForm(this, ObjectHolder.Session, ex);
                return;
            }
            catch
            {
                throw;
            }                    

            // If the removed account was the one shown as default, the combobox is refilled at
            // once so it does not keep showing a removed entry; otherwise the refill waits for the
            // next dropdown.
            AddressDescription3 accountAddress = _DefaultAccountComboBox.SelectedItem as AddressDescription3;
            if (accountAddress!= null && accountAddressOID.IsEquals(accountAddress.ObjectOID))
            {
                _FillAccountsCombobox();
                return;
            }

            _NeedToReloadAccountList = true;
        }    

        /// <summary>
        /// Each account category description is fetched once from the categories manager with a
        /// single OID, so element [0] is that category, and it is then cached.
        /// </summary>
        ICategoryDescriptionHolder _ExternalPOP3AccountCategory;
        ICategoryDescriptionHolder ExternalPOP3AccountCategory
        {
            get
            {
                if (_ExternalPOP3AccountCategory == null)
                {
                    _ExternalPOP3AccountCategory = ObjectHolder.Session.CategoriesManager.GetCategories(new OID[] { Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.Addreess.ExternalPop3Account.Category.OID })[0];
                }
                return _ExternalPOP3AccountCategory;
            }
        }

        ICategoryDescriptionHolder _ExternalIMAPAccountCategory;
        ICategoryDescriptionHolder ExternalIMAPAccountCategory
        {
            get
            {
                if (_ExternalIMAPAccountCategory == null)
                {
                    _ExternalIMAPAccountCategory = ObjectHolder.Session.CategoriesManager.GetCategories(new OID[] { Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.Addreess.ExternalIMAPAccount.Category.OID })[0];
                }
                return _ExternalIMAPAccountCategory;
            }
        }

        ICategoryDescriptionHolder _InternalAccountCategory;
        ICategoryDescriptionHolder InternalAccountCategory
        {
            get
            {
                if (_InternalAccountCategory == null)
                {
                    _InternalAccountCategory = ObjectHolder.Session.CategoriesManager.GetCategories(new OID[] { Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.Addreess.InternalAccount.Category.OID })[0];
                }
                return _InternalAccountCategory;
            }
        }


        /// <summary>
        /// Holds the id of the account most recently saved through a create form. It is Unspecified
        /// until createdObject_AfterSave records a successful server save.
        /// </summary>
        OID _LastCreatedAddressID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;

        /// <summary>
        /// The form manager's site is replaced with a wrapping FormManagerSite for the time of the
        /// modal form, and the finally block puts the real site back even if creation throws.
        /// _LastCreatedAddressID is reset after AfterSave is hooked and before the modal form
        /// opens, so only a save made in this form is recorded. When no default was selected and a
        /// new account was saved, the refilled combobox selects it. That selection raises
        /// SelectedIndexChanged, so the first account created becomes the default on the server.
        /// </summary>
        void _CreateAccount(ICategoryDescriptionHolder categoryDescriptionHolder)
        {                        
            FormManagerSite formManagerSite = new FormManagerSite(FormManager.FormManagerSite);
            IObjectHolder newObject = null;
            try
            {
                FormManager.FormManagerSite = formManagerSite;

                using (IWindowForm form = FormManager.CreateNewForm(ObjectHolder, ContainerAttribute, categoryDescriptionHolder, this, false, out newObject))
                {
                    newObject.AfterSave += new AfterSaveObjectHolderEventHandler(createdObject_AfterSave);                    
                    _LastCreatedAddressID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
                    form.ShowModal(this);
                }
            }
            finally
            {
                FormManager.FormManagerSite = formManagerSite.RealFormManagerSite;
                _NeedToReloadAccountList = true;

                if (_DefaultAccountComboBox.SelectedIndex < 0 && !_LastCreatedAddressID.IsEmptyOrUnspecified())
                {
                    _FillAccountsCombobox();
                    // If _FillAccountsCombobox returned early, for example for a new object or an
                    // empty list, nothing matches and no selection is made.
                    for (int i = 0; i < _DefaultAccountComboBox.Items.Count; i++)
                    {
                        AddressDescription3 ad = (AddressDescription3)_DefaultAccountComboBox.Items[i];
                        if (ad.ObjectOID.IsEquals(_LastCreatedAddressID))
                        {
                            _DefaultAccountComboBox.SelectedIndex = i;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Records the id only for a successful save to the server; other saves leave the value as
        /// it was.
        /// </summary>
        void createdObject_AfterSave(object sender, AfterSaveObjectHolderEventArgs e)
        {
            if (e.SavingToServer && e.Succeeded)
            {
                IObjectHolder saved = (IObjectHolder)sender;
                _LastCreatedAddressID = saved.Id;                
            }
        }

        /// <summary>
        /// The base class handles the action first. A name that matches none of the checks below is
        /// handled only by the base class.
        /// </summary>
        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);

            if(actionUniqueName == ActionDownAccount)
            {
                _ActionMoveAccountDown_Perform();
                return;
            }

            if (actionUniqueName == ActionUpAccount)
            {
                _ActionMoveAccountUp_Perform();
                return;
            }
            if (actionUniqueName == ActionEditAccount)
            {
                _ActionEdit_Perform();
                return;
            }            

            if (actionUniqueName == ActionDeleteAccount)
            {
                _ActionDeleteReference_Perform();
                return;
            }
            if (actionUniqueName == ActionCreatePOP3Account)
            {
                _CreateAccount(ExternalPOP3AccountCategory);
                return;
            }
            if (actionUniqueName == ActionCreateIMAPAccount)
            {
                _CreateAccount(ExternalIMAPAccountCategory);
                return;
            }
            if (actionUniqueName == ActionCreateInternalAccount)
            {
                _CreateAccount(InternalAccountCategory);
                return;
            }
        }

        /// <summary>
        /// Designer-managed container of components, disposed with the control.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the panel holds the label and the default-account combobox, and sizes
        /// and positions come from the resource file. The combobox is a drop-down list, so only
        /// existing accounts can be picked. The grid does not save its settings and does not show
        /// linked documents.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InternetMailAccountsForm));
            this.panel1 = new System.Windows.Forms.Panel();
            this._DefaultAccountComboBox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this._ObjectContainerControl = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerControl();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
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
            // InternetMailAccountsForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._ObjectContainerControl);
            this.Controls.Add(this.panel1);
            this.Name = "InternetMailAccountsForm";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Controls created in InitializeComponent; panel1 is hidden by _FillAccountsCombobox when
        /// no default account can be chosen.
        /// </summary>
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox _DefaultAccountComboBox;
        private Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerControl _ObjectContainerControl;
    }
}
