/*
 * Shows the documents library storage object as the root of an object tree, with an in-place form
 * for the selected object in the right pane of the split container. The constructor first
 * registers create, remove-reference and refresh actions with the shared action manager and links
 * them to the tree's context menu; only when a session is given does it load the tree, hook the
 * tree's events and build the commands support. Selection, choose, before-select and context
 * events of the tree are re-raised with this control as sender, and the selection-context members
 * delegate to the tree control. Removing a reference tries library, dictionary, user or group, and
 * plain child removal in a fixed order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Library;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Tree;
using Dravodor.FUIS;
using Dravodor.FUIS.HelpLink;
using OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using System.Drawing;

using ObjectCategories = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.Categories;
using AccessControlCategories = Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Categories;
using DocumentCategory = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Document.Category;
using DictionaryCategory = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Dictionary.Category;
using DocumentsLibraryCategory = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentsLibrary.Category;
using DocumentsLibraryStorageObjects = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentsLibraryStorage.Objects;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;

namespace Dravodor.AdministratorWizard.UI.DocumentsLibrary
{
    public partial class DocumentLibraryControl :  UserControl, 
        ISelectionContext2, 
        ISelectionContext,
        IHelpLink,
        IObjectChooser
    {
        #region Constructors

        /// <summary>
        /// InitializeComponent must run before _InitializeToolStripItems, because the actions are
        /// linked to the context menu items that the designer code creates.
        /// </summary>
        public DocumentLibraryControl(
            IDravodorAdministrativeSession dravodorAdministrativeSession,
            IToolStripProvider provider,
            ActionManager actionManager
            )
        {
            InitializeComponent();

            _ToolStripProvider = provider;
            _ActionManager = actionManager;
            
            // The actions are registered with the action manager even when no session is given, so
            // they exist before the early return below.
            _InitializeToolStripItems();

            _DravodorAdministrativeSession = dravodorAdministrativeSession;
            // With a null session the tree stays empty, no tree events are hooked, and
            // _CommandsSupport, _FormsSupport and _ViewSite remain unset.
            if (_DravodorAdministrativeSession == null)
            {
                return;
            }

            // The tree is loaded before any handlers are attached, so a selection event raised
            // while the root node is selected during loading is not forwarded and does not update
            // the action states.
            LoadDocumentsLibrary();



            // events
            this._ObjectsTreeViewControl.OnObjectChoosed += new EventHandler(objectsTreeViewChooser_OnObjectChoosed);

            // The same CancelEventArgs object is passed on, so an outside subscriber that sets
            // Cancel affects the tree's own selection.
            this._ObjectsTreeViewControl.BeforeSelect += new CancelEventHandler(_ObjectsTreeViewControl_BeforeSelect);
            this._ObjectsTreeViewControl.AfterSelect += new EventHandler(ObjectsTreeView_AfterSelect);
            this._ObjectsTreeViewControl.ContextChanged += new ContextEventHandler(_ObjectsTreeViewControl_ContextChanged);

            // The commands support gets the session's view site, not the one built in
            // LoadDocumentsLibrary, and is created only after the tree has been loaded.
            this._CommandsSupport = new CommandsExtSupport(
               this,
                provider,
                ViewContext.ObjectBrowser,
                _DravodorAdministrativeSession.JalmeZoSession.ViewSite
            );
        }

        #endregion Constructors

        #region Event Handling

        /// <summary>
        /// Re-raises the tree's choose event with this control as the sender and the original event
        /// arguments.
        /// </summary>
        private void objectsTreeViewChooser_OnObjectChoosed(object sender, EventArgs e)
        {
            RaiseOnObjectChoosed(e);
        }

        private void _ObjectsTreeViewControl_BeforeSelect(object sender, CancelEventArgs e)
        {
            this.RaiseBeforeSelect(e);
        }

        /// <summary>
        /// The action states are updated before outside subscribers are notified, so a handler of
        /// AfterSelect already sees the new enabled states.
        /// </summary>
        private void ObjectsTreeView_AfterSelect(object sender, EventArgs e)
        {
            this._UpdateButtonsState();
            this.RaiseAfterSelect(e);
        }

        /// <summary>
        /// Recomputes the enabled state of the three actions from the current tree selection. A
        /// single try covers all three steps, so an exception in one step leaves that step and the
        /// later ones with their previous state.
        /// </summary>
        private void _UpdateButtonsState()
        {
            try
            {
                this._UpdateActionRemoveObjectReference();
                // Refresh needs any selected node, including a container node, while removing a
                // reference needs a selected object.
                this._ActionRefreshData.Enabled = this._ObjectsTreeViewControl.SelectedNode != null;
                this._ActionCreateNewObject.Enabled = this.CreateNewObjectEnabled;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Enabled for any selected object; the remove handler decides afterwards which kind of
        /// removal applies, if any.
        /// </summary>
        private void _UpdateActionRemoveObjectReference()
        {
            this._ActionRemoveObjectReference.Enabled = this._ObjectsTreeViewControl.SelectedObject != null;
        }

        #endregion Event Handling

        #region Properties
        
        /// <summary>
        /// The getter first requires the selected container attribute to be of ObjectContainer
        /// format; only then does an explicitly set value win over the default rule. For example,
        /// after setting true, a selection with no container attribute still yields false. The
        /// setter takes a plain bool, so once set, the default rule is never used again.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool CreateNewObjectEnabled
        {
            get
            {
                IAttributeDescriptionHolder attribute = this._ObjectsTreeViewControl.SelectedObjectContainerAttribute;
                if (attribute == null || attribute.Format != Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeFormat.ObjectContainer)
                {
                    return false;
                }

                // Because this check comes after the format check, setting true cannot enable
                // creation for a selection that is not an object container.
                if (this._CreateNewObjectEnabled != null)
                {
                    return this._CreateNewObjectEnabled.Value;
                }

                // Default rule: creation is refused when the contained category is unknown, or is
                // the generic object category or the document category.
                if (attribute == null || attribute.Format != Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeFormat.ObjectContainer ||
                    attribute.ContainedCategory == null ||
                    OID.Equals(attribute.ContainedCategory.Id, ObjectCategories.CategoryObjectOID) ||
                    OID.Equals(attribute.ContainedCategory.Id, DocumentCategory.OID))
                {
                    return false;
                }

                return true;
            }
            set
            {
                this._CreateNewObjectEnabled = value;
            }
        }

        #endregion Properties


        #region CreationDeletion
        /// <summary>
        /// Registers the separator, create, remove and refresh actions with the action manager in
        /// this order and links the last three to their context menu items. The separator gets the
        /// standard name so other code can look it up by that name.
        /// </summary>
        private void _InitializeToolStripItems()
        {
            this._ActionSeparatorAfterCreateRemoveObject.Name = StandardSeparatorNames.SeparatorAfterCreateRemoveObject;
            this._ActionManager.AppendAction(this._ActionSeparatorAfterCreateRemoveObject);

            this._ActionCreateNewObject.Attach(this._CreateObjectToolStripContextMenuItem);
            this._ActionCreateNewObject.Perform += new EventHandler(_ActionCreateNewObject_Perform);
            this._ActionManager.AppendAction(this._ActionCreateNewObject);

            this._ActionRemoveObjectReference.Attach(this._RemoveObjectReferenceToolStripContextMenuItem);
            this._ActionRemoveObjectReference.Perform += new EventHandler(_ActionRemoveObjectReference_Perform);
            this._ActionManager.AppendAction(this._ActionRemoveObjectReference);

            // The refresh action itself uses image-only display, while its menu item is set to
            // image and text after Attach.
            this._ActionRefreshData.DisplayStyle = ToolStripItemDisplayStyle.Image;
            // F5 is bound to refresh.
            this._ActionRefreshData.Shortcut = Shortcut.F5;
            this._ActionRefreshData.Attach(this._RefreshDataToolStripContextMenuItem);
            this._RefreshDataToolStripContextMenuItem.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            this._ActionRefreshData.Perform += new EventHandler(_ActionRefreshData_Perform);
            this._ActionManager.AppendAction(this._ActionRefreshData);
        }

        /// <summary>
        /// Re-reads the selected part of the tree while a wait cursor is shown for the length of
        /// the using block.
        /// </summary>
        private void _ActionRefreshData_Perform(object sender, EventArgs e)
        {
            using (new SystemWaitCursor())
            {
                this._ObjectsTreeViewControl.RefreshSelection();
            }
        }

        /// <summary>
        /// Tries the removal kinds in a fixed order. A library is removed at once, with no
        /// confirmation. The dictionary step returns false to stop; returning true lets the handler
        /// go on. Then the user confirms, and a user or group is handled by access control; any
        /// other object is removed from its parent's container attribute.
        /// </summary>
        private void _ActionRemoveObjectReference_Perform(object sender, EventArgs e)
        {
            BasicTreeNode selectedTreeNode = this._ObjectsTreeViewControl.SelectedNode as BasicTreeNode;
            if (selectedTreeNode == null)
            {
                return;
            }
            ObjectTreeNode selectedObjectTreeNode = selectedTreeNode as ObjectTreeNode;
            if (selectedObjectTreeNode == null || selectedObjectTreeNode.Object == null)
            {
                return;
            }
            try
            {
                // True only when the object was a library in the storage object and has been
                // removed, so nothing further is done.
                if (this._RemoveLibrary(selectedObjectTreeNode.Object))
                {
                    return;
                }
                if (!this._RemoveDictionary(selectedObjectTreeNode.Object))
                {
                    return; 
                }

                // The node's display text is formatted into the confirmation message; any answer
                // other than Yes aborts.
                if (MessageBox.Show(
                    string.Format(Resources.ConfirmObjectReferenceRemoving, selectedObjectTreeNode.Text),
                    Resources.ObjectRemoving,
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Warning
                    ) != DialogResult.Yes)
                {
                    return;
                }

                // True means access control has removed or deleted the user or group, so the
                // generic removal must not run as well.
                if (this._RemoveUserOrGroup(selectedObjectTreeNode.Object))
                {
                    return;
                }

                // Generic case: removes the child reference identified by its id from the parent's
                // container attribute, named by the attribute's tag.
                selectedObjectTreeNode.Object.Session.ObjectDataManager.RemoveChild(
                    selectedObjectTreeNode.Object.Parent.Id,
                    selectedObjectTreeNode.Object.ParentContainerAttribute.Tag,
                    selectedObjectTreeNode.Object.Id
                    );
            }
            catch (DS.AccessDenied ex)
            {
                // This kind of access denial shows a resource message with the stack trace, using
                // the control's text as caption.
                Dravodor.FUIS.ErrorUI.ExceptionForm.ShowException(Resources.AccessDenied,
                    ex.StackTrace, this.Text);
            }
            catch (Dravodor.JalmeZo.ApplicationServer.AccessControl.AccessDenied ex)
            {
                // Access control denials get their own form, which is given the object's session
                // together with the exception.
                Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl.AccessDenied.AccessDeniedForm.ShowForm(this, selectedObjectTreeNode.Object.Session, ex);
            }
            catch (Exception ex)
            {
                // Any other failure is shown in the general exception form.
                Dravodor.FUIS.ErrorUI.ExceptionForm.ShowException(ex, this.Text);
            }
        }

        /// <summary>
        /// Returns true when no dictionary removal applies, that is, when the parent is not a
        /// documents library or the object is not a dictionary, so that the caller goes on.
        /// Otherwise it returns the result of the library helper. For example, a dictionary under
        /// some other parent yields true.
        /// </summary>
        private bool _RemoveDictionary(IObjectHolder objectHolder)
        {
            IObjectHolder parent = objectHolder.Parent;
            if (!parent.Category.IsOrInheritedFrom(DocumentsLibraryCategory.OID))
            {
                return true; // удаление не требуется
            }
            if (!objectHolder.Category.IsOrInheritedFrom(DictionaryCategory.OID))
            {
                return true; // удаление не требуется
            }
            return LibraryHelper.RemoveDictionaries(parent, new DS.OID[] { objectHolder.Id });
        }

        /// <summary>
        /// Applies only to direct children of the documents library storage object whose category
        /// is or inherits from the documents library category. In that case it removes the library
        /// through the helper and returns true; otherwise it returns false without side effects.
        /// </summary>
        private bool _RemoveLibrary(IObjectHolder objectHolder)
        {
            if (!DS.OIDExtensions.IsEquals(objectHolder.Parent.Id, DocumentsLibraryStorageObjects.OID))
            {
                return false;
            }
            if (!objectHolder.Category.IsOrInheritedFrom(DocumentsLibraryCategory.OID))
            {
                return false;
            }
            LibraryHelper.RemoveLibraries(objectHolder.Session, new DS.OID[] { objectHolder.Id });
            return true;
        }

        /// <summary>
        /// Handles users and groups under an actors dictionary or a group, held in a user or group
        /// container attribute. A user under the dictionary is deleted outright. A user under a
        /// group is only taken out of that one group. A group under the dictionary is deleted.
        /// Every other combination, such as a group inside a group, returns false and falls through
        /// to the generic child removal.
        /// </summary>
        private bool _RemoveUserOrGroup(IObjectHolder objectHolder)
        {
            IObjectHolder parent = objectHolder.Parent;
            DS.TPropertyTag tag = objectHolder.ParentContainerAttribute.Tag;
            IJalmeZoSession session = objectHolder.Session;
            DS.OID id = objectHolder.Id;

            bool parentCategoryIsActorsDictionary = false;
            bool parentCategoryIsGroup = false;

            bool parentValid = false;
            bool tagIsUserContainer = false;
            bool containerCategoryValid = false;
            bool categoryObjectIsUser = false;
            bool categoryObjectIsGroup = false;

            // The parent is tested as a group only when it is not an actors dictionary, so at most
            // one of the two flags is true; the same holds for user and group below.
            parentCategoryIsActorsDictionary = parent.Category.IsOrInheritedFrom(AccessControlCategories.CategoryActorsDictionaryOID);
            if (!parentCategoryIsActorsDictionary)
            {
                parentCategoryIsGroup = parent.Category.IsOrInheritedFrom(AccessControlCategories.CategoryGroupOID);
            }

            parentValid = parentCategoryIsActorsDictionary || parentCategoryIsGroup;
            // Either container tag is accepted, whatever the category of the object held in it.
            tagIsUserContainer = DS.TPropertyTagExtensions.IsEquals(tag, PropertyTags.UserContainer) || DS.TPropertyTagExtensions.IsEquals(tag, PropertyTags.GroupContainer);
            categoryObjectIsUser = objectHolder.Category.IsOrInheritedFrom(AccessControlCategories.CategoryUserOID);
            if (!categoryObjectIsUser)
            {
                categoryObjectIsGroup = objectHolder.Category.IsOrInheritedFrom(AccessControlCategories.CategoryGroupOID);
            }
            containerCategoryValid = categoryObjectIsUser || categoryObjectIsGroup;

            // All three conditions must hold before any of the cases below is tried.
            if (!parentValid)
            {
                return false;
            }

            if (!tagIsUserContainer)
            {
                return false;
            }

            if (!containerCategoryValid)
            {
                return false;
            }

            if (categoryObjectIsUser && parentCategoryIsActorsDictionary)
            {
                session.AccessControlManager.UserManagment.Delete(objectHolder.Id);
                return true;
            }

            if (categoryObjectIsUser && parentCategoryIsGroup)
            {
                // Only the membership in this parent group is removed; the user object itself is
                // kept.
                session.AccessControlManager.UserManagment.RemoveFromGroups(objectHolder.Id, new DS.OID[] {parent.Id});
                return true;
            }
            
            if (categoryObjectIsGroup && parentCategoryIsActorsDictionary)
            {
                session.AccessControlManager.GroupManagment.Delete(id);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Finds the parent object and container attribute for the new object. For a selected
        /// container node it uses that node's attribute and its parent object node. For a selected
        /// object node, the object must have exactly one multi-container attribute among those the
        /// node shows. The form manager then opens a creation form for that object and attribute.
        /// </summary>
        private void _ActionCreateNewObject_Perform(object sender, EventArgs e)
        {
            using (new SystemWaitCursor())
            {
                IAttributeDescriptionHolder attr;
                BasicTreeNode selectedTreeNode = this._ObjectsTreeViewControl.SelectedNode as BasicTreeNode;
                ObjectTreeNode selectedObjectTreeNode = selectedTreeNode as ObjectTreeNode;
                if (selectedObjectTreeNode == null)
                {
                    // A selected node that is neither an object node nor a container node makes
                    // this cast throw.
                    ObjectsContainerTreeNode selectedContainerTreeNode = (ObjectsContainerTreeNode)selectedTreeNode;
                    attr = selectedContainerTreeNode.ContainerAttribute;
                    selectedObjectTreeNode = selectedContainerTreeNode.Parent as ObjectTreeNode;
                }
                else
                {
                    IAttributeDescriptionHolder[] attributes = selectedObjectTreeNode.Object.Category.GetMultiContainerAttributes(AttributesQueryContext.Hierarchy, selectedObjectTreeNode.CategoryAttributesToShow);
                    // Zero or several candidate attributes are refused with an exception, since it
                    // would be unclear which container should receive the new object.
                    if (attributes.Length != 1)
                    {
                        throw new Exception();
                    }
                    attr = attributes[0];
                }
                // Reached when a container node's parent is not an object node.
                if (selectedObjectTreeNode == null)
                {
                    throw new ApplicationException();
                }

                IObjectHolder newHolder = null;
                this._DravodorAdministrativeSession.FormManager.CreateNewForm(selectedObjectTreeNode.Object, attr, null, null, out newHolder);
            }
        }

        #endregion CreationDeletion

        #region Data

        /// <summary>
        /// Set only by LoadDocumentsLibrary, so it stays null when the control was built without a
        /// session.
        /// </summary>
        public IViewSite ViewSite
        {
            get
            {
                return this._ViewSite;
            }
        }

        /// <summary>
        /// Clears the tree and adds the storage object as its only root. It builds a view site
        /// carrying the server culture. When the tree then has a node, it expands and selects the
        /// root, gives the tree the view site, and docks the current in-place form in the right
        /// pane. With no node, the forms support is never created.
        /// </summary>
        private void LoadDocumentsLibrary()
        {
            this._ObjectsTreeViewControl.Clear();
            // The property call opens the storage object on first access, before it is marked as
            // root and appended.
            DocumentLibraryStorage.SetRoot();
            this._ObjectsTreeViewControl.AppendRootObject(this.DocumentLibraryStorage, null);

            Dravodor.JalmeZo.ObjectModel.DataRepresentation.ViewSite viewSite = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.ViewSite();
            viewSite.ServerCultureInfo = this._DravodorAdministrativeSession.JalmeZoSession.ServerCultureInfo;
            this._ViewSite = viewSite;

            if (this._ObjectsTreeViewControl.TreeView.Nodes.Count > 0)
            {
                this._ObjectsTreeViewControl.TreeView.Nodes[0].Expand();
                this._ObjectsTreeViewControl.TreeView.SelectedNode = this._ObjectsTreeViewControl.TreeView.Nodes[0];
                this._ObjectsTreeViewControl.SetSite(this._ViewSite);

                // The forms support is bound to the tree control and follows its selection for the
                // in-place form shown in the right pane.
                this._FormsSupport = new CustomFormsSupport(this._ObjectsTreeViewControl, this._ViewSite, null, null);
                this._FormsSupport.CurrentInplaceForm.Control.Dock = DockStyle.Fill;
                splitContainer1.Panel2.Controls.Add(this._FormsSupport.CurrentInplaceForm.Control);
            }
        }

        /// <summary>
        /// Opens the documents library storage object by its fixed id on first access and caches it
        /// for the life of the control.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        protected IObjectHolder DocumentLibraryStorage
        {
            get
            {
                if (this._DocumentLibraryStorage == null)
                {
                    this._DocumentLibraryStorage = this._DravodorAdministrativeSession.JalmeZoSession.OpenObject(DocumentsLibraryStorageObjects.OID);
                }
                return this._DocumentLibraryStorage;
            }
        }

        #endregion Data

        /// <summary>
        /// Commands are installed each time the menu opens and removed again when it closes, so
        /// they are not stacked up across openings.
        /// </summary>
        private void _ContextMenuStripObjectsTreeView_Opening(object sender, CancelEventArgs e)
        {
            ContextMenuStrip contextMenuStrip = sender as ContextMenuStrip;
            if (contextMenuStrip != null)
            {
                this.InstallCommandsToContextMenu(contextMenuStrip);
            }
        }

        private void _ContextMenuStripObjectsTreeView_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            ContextMenuStrip contextMenuStrip = sender as ContextMenuStrip;
            if (contextMenuStrip != null)
            {
                this.UnInstallCommandsFromContextMenu(contextMenuStrip);
            }
        }

        #region ISelectionContext2 Members

        /// <summary>
        /// Extensions are registered with the commands support, which is created only when a
        /// session was given.
        /// </summary>
        public void Append(ICommandsExtension commandsExtension)
        {
            this._CommandsSupport.Append(commandsExtension);
        }

        public void Remove(ICommandsExtension commandsExtension)
        {
            this._CommandsSupport.Remove(commandsExtension);
        }

        public void InstallCommandsToContextMenu(ContextMenuStrip contextMenuStrip)
        {
            this._CommandsSupport.InstallCommandsToContextMenu(contextMenuStrip);
        }

        public void UnInstallCommandsFromContextMenu(ContextMenuStrip contextMenuStrip)
        {
            this._CommandsSupport.UnInstallCommandsFromContextMenu(contextMenuStrip);
        }

        #endregion ISelectionContext2 Members

        #region Uses Contexted Commands

        /// <summary>
        /// Routed through the shared handler below, which decides whether the change is passed on.
        /// </summary>
        private void _ObjectsTreeViewControl_ContextChanged(object sender, ContextEventArgs e)
        {
            this.currentInplaceFormChooser_ContextChanged(sender, e);
        }

        /// <summary>
        /// Служит для передачи события внутреннего объекта наружу
        /// </summary>
        private void currentInplaceFormChooser_ContextChanged(object sender, ContextEventArgs e)
        {
            // The change is passed on only when the sender is a selection context that is
            // currently active; here the sender is the tree control.
            ISelectionContext context = sender as ISelectionContext;
            if (context == null)
            {
                return;
            }
            if (!context.IsContextActive)
            {
                return;
            }
            this.RaiseContextChanged(e);
        }

        #endregion Uses Contexted Commands

        #region ISelectionContext Members

        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public ISelectionContext ActiveSelectionContext
        {
            // The tree control is always the active selection context.
            get
            {
                return this._ObjectsTreeViewControl;
            }
        }

        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public ISelectionProvider ActiveSelectionProvider
        {
            // Taken from the current in-place form; null when there is none.
            get
            {
                if (this.CurrentViewForm != null)
                {
                    return this.CurrentViewForm.ActiveSelectionProvider;
                }
                return null;
            }
        }

        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public IInplaceFormCollectionContainer CurrentViewForm
        {
            // Depends on _FormsSupport, which is set only when LoadDocumentsLibrary found a root
            // node.
            get
            {
                return this._FormsSupport.CurrentInplaceForm;
            }
        }

        #endregion ISelectionContext Members

        #region UnContexted ISelectionContext Members

        public event EventHandler OnObjectChoosed;

        protected virtual void RaiseOnObjectChoosed(EventArgs e)
        {
            if (OnObjectChoosed != null) OnObjectChoosed(this, e);
        }

        /// <summary>
        /// Delegates to the tree control when it is present.
        /// </summary>
        public void Reload()
        {
            ISelectionContext context = this.ActiveSelectionContext;
            if (context != null)
            {
                context.Reload();
            }
        }

        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool IsContextActive
        {
            // True whenever the tree control exists, which holds from InitializeComponent on.
            get
            {
                if (this.ActiveSelectionContext != null)
                {
                    return true;
                }
                return false;
            }
        }

        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public int Count
        {
            // Falls back to 0 when there is no active context.
            get
            {
                ISelectionContext context = this.ActiveSelectionContext;
                if (context != null)
                {
                    return context.Count;
                }
                return 0;
            }
        }

        public ISelectedItem this[int index]
        {
            // Without an active context there is nothing to index, so an InvalidOperationException
            // is thrown instead of returning null.
            get
            {
                ISelectionContext context = this.ActiveSelectionContext;
                if (context != null)
                {
                    return context[index];
                }
                throw new InvalidOperationException();
            }  
        }

        /// <summary>
        /// The items are passed on to the tree control; without an active context an
        /// InvalidOperationException is thrown.
        /// </summary>
        public void SelectItems(params ISelectedItem[] items)
        {
            ISelectionContext context = this.ActiveSelectionContext;
            if (context == null)
            {
                throw new InvalidOperationException();
            }
            context.SelectItems(items);
        }

        public void SelectAll()
        {
            ISelectionContext context = this.ActiveSelectionContext;
            if (context == null)
            {
                throw new InvalidOperationException();
            }
            context.SelectAll();
        }

        public event EventHandler AfterSelect;

        protected virtual void RaiseAfterSelect(EventArgs e)
        {
            if (AfterSelect != null) AfterSelect(this, e);
        }

        public event CancelEventHandler BeforeSelect;

        protected virtual void RaiseBeforeSelect(CancelEventArgs e)
        {
            if (BeforeSelect != null) BeforeSelect(this, e);
        }

        /// <summary>
        /// Raised only for context changes coming from an active selection context; see the shared
        /// handler above.
        /// </summary>
        [Browsable(true)]
        [Category("ViewForm")]
        public event ContextEventHandler ContextChanged;

        protected virtual void RaiseContextChanged(ContextEventArgs e)
        {
            if (this.ContextChanged != null) this.ContextChanged(this, e);
        }

        #endregion UnContexted ISelectionContext Members


        /// <summary>
        /// Ссылка, по которой нужно переходить при нажатии на кнопку Справка на этой 
        /// вкладке мастера
        /// </summary>
        public string Url
        {
            // Returns a fixed help link value for this wizard page.
            get 
            {
                return (@"00000004C5A925B6FDA94753834B3032EAF0B4DD");
            } 
        }


        #region Fields
        private IDravodorAdministrativeSession _DravodorAdministrativeSession;
        private CustomFormsSupport _FormsSupport;
        private CommandsExtSupport _CommandsSupport;
        private ActionManager _ActionManager;
        private IToolStripProvider _ToolStripProvider;
        /// <summary>
        /// Null means the default rule in CreateNewObjectEnabled decides.
        /// </summary>
        private bool? _CreateNewObjectEnabled = null;
        private IViewSite _ViewSite;
        /// <summary>
        /// Cache for the lazily opened storage object; see DocumentLibraryStorage.
        /// </summary>
        private IObjectHolder _DocumentLibraryStorage;
        #endregion Fields

    }
}
