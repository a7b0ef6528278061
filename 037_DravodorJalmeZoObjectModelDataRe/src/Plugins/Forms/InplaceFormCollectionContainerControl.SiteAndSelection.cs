#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.Resources;
using System.Diagnostics.CodeAnalysis;
using System.Configuration;

using Dravodor.FUIS;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectBrowser;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Tree;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.HierarchicalObjectChooser;

#endregion

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms
{
	public partial class InplaceFormCollectionContainerControl : System.Windows.Forms.UserControl, IInplaceFormCollectionContainer, IInplaceForm, IForm, IDisposable, IEnumerable, IPersistObjectReadonly, IPersistObject, IObjectSite4, IObjectSite3, IObjectSite2, IObjectSite, ICommandsExtSupport, ISelectionContext2, ISelectionContext, ISelectionProvider2, ISelectionProvider, ISelectionProviderFilterByUserGroup, IViewSite, IToolStripProvider, IForm2, IPersistComponentSettings, IFormDesignSupport
	{
	    #region IInplaceFormCollection Members

        /// <summary>
        /// Occurs when the value of the ActiveForm property changes.
        /// </summary>
        public event System.EventHandler ActiveFormChanged;

        /// <summary>
        /// Called when the ActiveFormChanged event is occurs.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// A <see cref="System.EventArgs"/> that contains the event data.
        /// </param>
        protected virtual void OnActiveFormChanged(object sender,  System.EventArgs e)
        {
            // The handler is raised with this container as sender, whatever sender was passed in.
            if (ActiveFormChanged != null)
                ActiveFormChanged(this, e);
        }
        #endregion

        #region Private implementation
	    private void _DeactivateActiveInplaceFormHolder()
        {
            if (_ActiveInplaceFormHolder == null)
                return;

            // Settings are saved while the form is still the active one; a failure here is
            // swallowed so a broken settings store never blocks switching tabs.
            IPersistComponentSettings cd = _ActiveInplaceFormHolder.InplaceForm as IPersistComponentSettings;

            try
            {
                if (cd != null)
                    cd.SaveComponentSettings();
            }
            catch {}

            // Unsubscribes from the provider of the form being left; this must run before
            // _ActiveInplaceFormHolder is cleared, because ActiveSelectionProvider reads that
            // field and would return null afterwards.
            ISelectionProvider selectionProvider = ActiveSelectionProvider;
            if (selectionProvider != null)
                selectionProvider.SelectedObjectsChoosed -= new CancelEventHandler(selectionProvider_SelectedObjectsChoosed);

            // Cleared before Deactivate runs so that anything reacting to the deactivation already
            // sees no active form; the local copy keeps the holder reachable for the two calls
            // that follow.
            InplaceFormHolder inplaceFormHolder = _ActiveInplaceFormHolder;

            _ActiveInplaceFormHolder = null;

            inplaceFormHolder.Deactivate();
            inplaceFormHolder.RaiseOnInplaceFormDeactivated();
        }

        private void PreActivateInplaceFormHolder(InplaceFormHolder inplaceFormHolder)
        {
            _DeactivateActiveInplaceFormHolder();

            if (inplaceFormHolder == null)
                return;

            _ActiveInplaceFormHolder = inplaceFormHolder;
        }

        private void ActivateInplaceFormHolder(InplaceFormHolder inplaceFormHolder, bool postActivate)
        {
            try
            {
                // With postActivate the holder may already have been made active by an earlier
                // PreActivateInplaceFormHolder call, so the deactivate/assign step runs again only
                // if nothing is active yet.
                if (!postActivate || _ActiveInplaceFormHolder == null)
                    PreActivateInplaceFormHolder(inplaceFormHolder);

                // A null argument means "deactivate only": the previous form has been shut off
                // above and nothing new is activated.
                if (inplaceFormHolder == null || _ActiveInplaceFormHolder == null)
                    return;

                // Read before Activate, which may change WasActivated; the value decides below
                // whether settings still have to be loaded for a form shown for the first time.
                bool wasActivated = _ActiveInplaceFormHolder.WasActivated;

                ISelectionProvider selectionProvider = ActiveSelectionProvider;
                if (selectionProvider != null)
                    selectionProvider.SelectedObjectsChoosed += new CancelEventHandler(selectionProvider_SelectedObjectsChoosed);

                // SelectionMode and ContentsRestriction set while no form was active were only
                // stored; re-assigning them here pushes the pending values into the newly active
                // provider.
                if (_SelectionModeChanged)
                    SelectionMode = _SelectionMode;
                if (_ContentsRestrictionChanged)
                    ContentsRestriction = _ContentsRestriction;

                // Forms are loaded lazily on first activation, so a tab that is never opened never
                // loads the object.
                if (!_ActiveInplaceFormHolder.Loaded)
                    if (IsNewObject)
                        _ActiveInplaceFormHolder.InitNewObject(CurrentObject, _ContextContainerAttribute, this);
                    else
                        _ActiveInplaceFormHolder.LoadObject(CurrentObject, _ContextContainerAttribute, this);

                _ActiveInplaceFormHolder.Activate();

                bool loadSettingsDone = false;
                IFormSettingsLoaded fsl = _ActiveInplaceFormHolder.InplaceForm as IFormSettingsLoaded;
                if (fsl != null)
                    loadSettingsDone = fsl.LoadSettingsDone;
                
                //load settings for new form
                if (!wasActivated || !loadSettingsDone)
                    if (_ActiveInplaceFormHolder != null)
                    {
                        _ApplyPersistReadonlyState(_ActiveInplaceFormHolder);
                        
                        IPersistComponentSettings pcs = _ActiveInplaceFormHolder.InplaceForm as IPersistComponentSettings;
                        if (pcs != null)
                        {
                            // The settings key is copied to the form before loading so that the
                            // form reads its settings under this container's key.
                            pcs.SettingsKey = SettingsKey;
                            pcs.LoadComponentSettings();
                        }
                    }

                // Raised after the form is loaded and activated so that listeners see the new
                // active form's selection context.
                _ContextChanged();

                inplaceFormHolder.RaiseOnInplaceFormActivated();
                OnActiveFormChanged(this, EventArgs.Empty);
            }
            catch
            {
                // On any failure the half-activated form is shut down; an error from the shutdown
                // itself is only traced, so the original exception is rethrown unchanged.
                try { _ActiveInplaceFormHolder.Shutdown(); }
                catch (Exception ex) { Trace.WriteLine(ex.ToString()); }
                throw;
            }
        }

        /// <summary>
        /// Gets the ISelectionProvider of ActiveInplaceFormHolder.
        /// </summary>
        public ISelectionProvider ActiveSelectionProvider{
            get
            {
                if (_ActiveInplaceFormHolder == null)
                    return null;
                return _ActiveInplaceFormHolder.InplaceForm as ISelectionProvider;
            }
        }

        /// <summary>
        /// Re-raises a choice made in the active form as coming from this container; the same
        /// CancelEventArgs is passed on, so a cancel by an outside handler reaches the form.
        /// </summary>
        private void selectionProvider_SelectedObjectsChoosed(object sender, CancelEventArgs e)
        {
            if (SelectedObjectsChoosed != null)
                SelectedObjectsChoosed(this, e);
        }
        #endregion

        #region IInplaceFormCollectionContainer Members

        private void _ContextChanged()
        {
            RaiseContextChanged(new ContextEventArgs(_ViewContext, this));
        }

        /// <summary>
        /// Called when the current object was deleted.
        /// </summary>
        public void DeleteCompleted()
        {
            // Only enabled forms are told about the deletion; disabled ones are skipped in every
            // save and delete pass.
            foreach (InplaceFormHolder holderListElem in FormsByPriority)
            {
                if (holderListElem.Enabled)
                    holderListElem.PersistObject.DeleteCompleted();
            }
        }

        #region Delete

        /// <summary>
        /// Deletes the current object.
        /// </summary>
        public ActionStatus Delete()
        {
            IObjectHolder currentObject = CurrentObject;

            // Without a loaded or new object there is nothing to delete, and this counts as
            // success.
            if (currentObject == null)
                return ActionStatus.Ignored;

            ActionStatus ret = ActionStatus.Ignored;

            List<InplaceFormHolder> formsByPriority = FormsByPriority;

            // Forms are grouped by priority in a SortedDictionary so that deletion runs in
            // ascending FormPriority order, while within one priority the FormsByPriority order is
            // kept.
            SortedDictionary<FormPriority, List<InplaceFormHolder>> formByPriority = new SortedDictionary<FormPriority, List<InplaceFormHolder>>();
            foreach (InplaceFormHolder formElem in formsByPriority)
            {
                FormPriority priority = formElem.FormInfo.Priority;
                List<InplaceFormHolder> l;
                if (!formByPriority.TryGetValue(priority, out l))
                {
                    l = new List<InplaceFormHolder>();
                    formByPriority[priority] = l;
                }

                l.Add(formElem);
            }

            // Completed is sticky: once a form reports it, the overall result stays Completed. A
            // veto stops further deletion and is reported as Completed; a failure stops at once
            // and is returned as Failed.
            foreach (KeyValuePair<FormPriority, List<InplaceFormHolder>> kvPair in formByPriority)
            {
                foreach (InplaceFormHolder holderListElem in kvPair.Value)
                {
                    if (holderListElem.Enabled && holderListElem.PersistObject.DeleteAllowed)
                    {
                        ActionStatus deleteStatus = holderListElem.PersistObject.Delete();
                        switch(deleteStatus)
                        {
                            case ActionStatus.Ignored:
                                break;
                            case ActionStatus.Done:
                                ret = ActionStatus.Done;
                                break;
                            case ActionStatus.DoneAndIgnoreOthers:
                                return ActionStatus.Done;
                            case ActionStatus.Failed:
                                return ActionStatus.Failed;
                        }
                    }
                }
            }

            return ret;
        }
        #endregion // Delete

        #region CanSave
        /// <summary>
        /// Checks, if all forms can save current object.
        /// <para>Called by toolbar.Save</para>
        /// </summary>
        public bool CanSave
        {
            // This getter is not side-effect free: it switches the tab control to the first
            // enabled form that cannot save, so the user sees where the problem is.
            get
            {
                foreach (InplaceFormHolder holderListElem in FormsByPriority)
                {
                    if (holderListElem.Enabled && !holderListElem.PersistObject.CanSave)
                    {
                        _InplaceFormsTabControl.SelectedTab = holderListElem.FormPage;
                        return false;
                    }
                }
                return true;
            }
        }
        #endregion // CanSave

        #region Save

        /// <summary>
        /// Saves the current object.
        /// </summary>
        public ActionStatus Save()
        {
            // nothing to save
            if (CurrentObject == null)
                return ActionStatus.Ignored;

            ActionStatus ret = ActionStatus.Ignored;

            foreach (InplaceFormHolder holderListElem in FormsByPriority)
            {
                if (holderListElem.Enabled)
                {
                    ActionStatus saveStatus = holderListElem.PersistObject.Save();
                    switch(saveStatus)
                    {
                        case ActionStatus.Ignored:
                            break;
                        case ActionStatus.Done:
                            ret = ActionStatus.Done;
                            break;
                        case ActionStatus.DoneAndIgnoreOthers:
                            ret = ActionStatus.Done;
                            break;
                        case ActionStatus.Failed:
                            return ActionStatus.Failed;
                    }
                }
            }

            return ret;
        }
        #endregion // Save

        /// <summary>
        /// Advises on modification event host object.
        /// </summary>
        private void _AdviseOnObjectHolderEvents()
        {
            IObjectHolder oh = CurrentObject;
            if (oh != null)
            {
                // A new handler is created on each advise; _UnAdviseFromObjectHolderEvents removes
                // it from the same CurrentObject, so the object must not change in between.
                _ObjectHolderEventsHandler = new ObjectHolderEventsHandler(_StatusStrip, this);
                oh.AdviseOnObjectHolderEvents(_ObjectHolderEventsHandler);
            }
        }

        /// <summary>
        /// Unadvises from handling object modification evens
        /// </summary>
        private void _UnAdviseFromObjectHolderEvents()
        {
            IObjectHolder oh = CurrentObject;
            // Does nothing when no handler is registered, so calling this twice has no effect.
            if (oh != null && _ObjectHolderEventsHandler != null)
            {
                oh.UnadviseFromObjectHolderEvents(_ObjectHolderEventsHandler);
                _ObjectHolderEventsHandler = null;
            }
        }
        
        /// <summary>
        /// Called when the current object was saved.
        /// </summary>
        public void SaveCompleted()
        {
            foreach (InplaceFormHolder holderListElem in FormsByPriority)
            {
                if (holderListElem.Enabled)
                    holderListElem.PersistObject.SaveCompleted();
            }
            // The object counts as stored from here on, so CurrentObject-dependent state such as
            // DeleteAllowed now treats it as existing.
            _IsNew = false;
			
			// The first selected attachment index is kept across the layout refresh below so that
			// it can be restored.
			if (_AttachmentsListView.SelectedIndices.Count != 0)
				_StoredSelectedIndex = _AttachmentsListView.SelectedIndices[0];
			_UpdateChildControlsPositions(false);
            
			_AssignIconAndText();
            
            // Buttons are refreshed before ContextChanged and AfterSaveCompleted so that listeners
            // see the updated Dirty and delete state.
            UpdateButtonsState();

            _ContextChanged();

            if (AfterSaveCompleted != null)
                AfterSaveCompleted(this, EventArgs.Empty);
        }

        internal void UpdateButtonsState()
        {
            // The toolbar is hidden only when it is this control's own toolbar and it has no
            // visible action or item; a toolbar supplied from outside is left alone, and a hidden
            // one is never shown again here.
            if(MainToolStrip == _MainToolStrip && _MainToolStrip.Visible)
                _MainToolStrip.Visible = _HasVisibleActions(_MainToolStrip);

            Dravodor.FUIS.Action delAction = _FindFUISActionByName(StandardActionNames.ActionDeleteObject);
            if (delAction != null)  
                delAction.Enabled = DeleteAllowed;

            Dravodor.FUIS.Action saveAction = _FindFUISActionByName(StandardActionNames.ActionSaveObject);
            Dravodor.FUIS.Action saveAndCloseFormAction = _FindFUISActionByName(StandardActionNames.ActionSaveObjectAndCloseForm);

            // Save and save-and-close are enabled together and only when there are unsaved
            // changes; both actions must exist for either to be updated.
            if(saveAndCloseFormAction != null && saveAction != null)
                saveAndCloseFormAction.Enabled = saveAction.Enabled = Dirty;

            Dravodor.FUIS.Action additionAction = _FindFUISActionByName(StandardActionNames.ActionPersonalDesignMode);
            if(additionAction != null)
            {
                additionAction.Visible = true;

                // The personal design-mode actions are shown only when a main menu exists.
                if(MainMenu == null)
                    additionAction.Visible = false;
            }

            additionAction = _FindFUISActionByName(StandardActionNames.ActionPersonalDesignModeItem);
            if(additionAction != null)
            {
                additionAction.Visible = true;

                if(MainMenu == null)
                    additionAction.Visible = false;
            }
        }

        /// <summary>
        /// Returns true if the toolstrip has at least one visible item
        /// </summary>
        private bool _HasVisibleActions(ToolStrip toolStrip)
        {
            // Any visible action in the manager counts, even if it is not on this toolbar; only
            // when none is visible are the toolbar's own items checked.
            foreach (IAction act in _ActionManager.Actions)
            {
                if (act.Visible)
                    return true;
            }
            
            for(int i = 0; i < toolStrip.Items.Count; i++)
            {
                if (toolStrip.Items[i].Visible)
                    return true;
            }
            
            return false;
        }
        #endregion // IInplaceFormCollection Members

        #region IObjectSite Members
        /// <summary>
        /// Occurs when Dirty state changed.
        /// </summary>
        public event EventHandler DirtyChanged;

        /// <summary>
        /// Raises the DirtyChanged event.
        /// </summary>
        public void RaiseDirtyChanged(EventArgs e)
        {
            if (DirtyChanged != null)
                DirtyChanged(this, e);
        }

        private void _CheckObjectSite()
        {
            // Load or InitNew must have set both the object site and an object before saving or
            // deleting through the site.
            if (_ObjectSite == null || CurrentObject == null)
                throw new InvalidOperationException("Load or InitNew must were called");
        }

        /// <summary>
        /// Called to check, if save of persist object is allowed.
        /// </summary>
        public ActionStatus SaveObject()
        {
            _CheckObjectSite();

            if (_ObjectSite == null)
                return ActionStatus.Ignored;

            return _ObjectSite.SaveObject();
        }

        /// <summary>
        /// Checks, if delete of persist object is allowed.
        /// </summary>
        public bool DeleteAllowed
        {
            get
            {
                // Delete is allowed when at least one known form allows it, but never for an
                // object that has not been stored yet.
                foreach(KeyValuePair<string, InplaceFormHolder> kvp in _KnownFormInfos)
                    if (kvp.Value != null &&
                        kvp.Value.PersistObject != null &&
                        kvp.Value.PersistObject.DeleteAllowed)
                        return !IsNewObject;

                return false;
            }
        }

        /// <summary>
        /// Called to delete current persist object.
        /// </summary>
        public ActionStatus DeleteObject()
        {
            _CheckObjectSite();

            if (CurrentObject == null)
                return ActionStatus.Ignored;

            return _ObjectSite.DeleteObject();
        }
        #endregion // IObjectSite Members

        #region _InplaceFormsTabControl Event Handlers

        private void _InplaceFormsTabControl_Selecting(object sender, System.Windows.Forms.TabControlCancelEventArgs e)
        {
            // In form design mode, clicking a tab toggles whether that form is hidden at runtime.
            // Tabs whose form does not support design are refused; plain pages without a holder
            // are selected normally.
            if(FormDesignMode)
            {
                TabPageEx tabPageEx = e.TabPage as TabPageEx;
                if(tabPageEx == null || tabPageEx.InplaceFormHolder == null)
                    return;

                if(!(tabPageEx.InplaceFormHolder.InplaceForm is IFormDesignSupport))
                {
                    e.Cancel = true;
                    return;
                }
                tabPageEx.InplaceFormHolder.HiddenAtRuntime = !tabPageEx.InplaceFormHolder.HiddenAtRuntime;
            }
        }

        private void _InplaceFormsTabControl_Selected(object sender, System.Windows.Forms.TabControlEventArgs e)
        {
            _InitializeSelectedTab();
        }

        #endregion // _InplaceFormsTabControl Event Handlers

        #region ICommandsExtSupport Members

        /// <summary>
        /// Gets the selection context object.
        /// </summary>
        public ISelectionContext ActiveSelectionContext
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// Appends an ICommandsExtension to ISelectionContext.
        /// </summary>
        /// <param name="commandsExtension">The added ICommandsExtension.</param>
        public void Append(ICommandsExtension commandsExtension)
        {
            _CommandsExtSupport.Append(commandsExtension);
        }

        /// <summary>
        /// Removes an ICommandsExtension from ISelectionContext.
        /// </summary>
        /// <param name="commandsExtension">The removed ICommandsExtension.</param>
        public void Remove(ICommandsExtension commandsExtension)
        {
            _CommandsExtSupport.Remove(commandsExtension);
        }

        /// <summary>
        /// Installs the Commands into the context menu strip.
        /// </summary>
        /// <param name="contextMenuStrip">Context menu strip to install the commands.</param>
        public void InstallCommandsToContextMenu(ContextMenuStrip contextMenuStrip)
        {
            _CommandsExtSupport.InstallCommandsToContextMenu(contextMenuStrip);
        }

        /// <summary>
        /// Removes the Commands from the context menu strip.
        /// </summary>
        /// <param name="contextMenuStrip">Context menu strip to remove the commands from.</param>
        public void UnInstallCommandsFromContextMenu(ContextMenuStrip contextMenuStrip)
        {
            _CommandsExtSupport.UnInstallCommandsFromContextMenu(contextMenuStrip);
        }
        #endregion

        #region ISelectionContext Members

        /// <summary>
        /// Reload selection
        /// </summary>
        public void Reload()
        {}

        /// <summary>
        /// Gets the value indicating if context contains any items.
        /// </summary>
        public bool IsContextActive
        {
            get
            {
                // The context holds exactly one item, the current object, or none at all.
                if (CurrentObject != null)
                    return true;
                return false;
            }
        }

        /// <summary>
        /// Gets the count of selected items.
        /// </summary>
        public int Count
        {
            get
            {
                if (CurrentObject != null)
                    return 1;
                return 0; 
            }
        }

        /// <summary>
        /// Gets the selected item at the specified index.
        /// </summary>
        public ISelectedItem this[int index]
        {
            get
            {
                // The index is ignored; any index returns the current object.
                if (CurrentObject != null)
                    return new SelectedItem(CurrentObject, _ContextContainerAttribute);
                return null;
            }
        }

        private IObjectHolder CurrentObject
        {
            get
            {
                // A new object being created takes precedence over the loaded one.
                return _NewObject != null ? _NewObject : _LoadedObject;
            }
        }

        /// <summary>
        /// Does nothing.
        /// </summary>
        public void SelectItems(params ISelectedItem[] items)
        {}

        /// <summary>
        /// Does nothing.
        /// </summary>
        public void SelectAll()
        {}

        #region AfterSelect event
        /// <summary>
        /// Occurs when the object selection has been commited.
        /// </summary>
        public event EventHandler AfterSelect;

        /// <summary>
        /// Raises the AfterSelect event.
        /// </summary>
        /// <param name="e">Provides data for window event messages.</param>
        protected virtual void RaiseAfterSelect(EventArgs e)
        {
            if (AfterSelect != null)
                AfterSelect(this, e);
        }
        #endregion

        #region BeforeSelect event

        /// <summary>
        /// Occurs when an attempt is made to change the object selection.
        /// </summary>
        public event CancelEventHandler BeforeSelect;

        /// <summary>
        /// Raises the BeforeSelect event.
        /// </summary>
        /// <param name="e">Provides data for window event messages.</param>
        protected virtual void RaiseBeforeSelect(CancelEventArgs e)
        {
            if (BeforeSelect != null)
                BeforeSelect(this, e);
        }

        #endregion

        #region ContextChanged event

        /// <summary>
        /// Occurs when the object selection has been changed.
        /// </summary>
        public event ContextEventHandler ContextChanged;

        /// <summary>
        /// Raises the ContextChanged event.
        /// </summary>
        /// <param name="e">Provides data for the event.</param>
        protected virtual void RaiseContextChanged(ContextEventArgs e)
        {
            if (ContextChanged != null)
                ContextChanged(this, e);
        }

        #endregion

        #endregion // ISelectionContext members

        #region IViewSite Members

        /// <summary>
        /// Gets the view's <see cref="IBusinessLogicViewSite"/> object.
        /// </summary>
        public IBusinessLogicViewSite BusinessLogic
        {
            get
            {
                // Created on first use and reused afterwards.
                if (_BusinessLogicViewSite == null)
                    _BusinessLogicViewSite = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.ViewSite();

                return _BusinessLogicViewSite;
            }
        }

        /// <summary>
        /// Gets the active form
        /// </summary>
        public IForm ContextForm
        {
            get
            {
                _CheckViewSite();

                return this;
            }
        }

        /// <summary>
        /// Creates a new IInplaceFormCollectionContainer.
        /// </summary>
        /// <param name="viewContext">
        /// The context of the object container.
        /// </param>
        /// <returns>
        /// A new IInplaceFormCollectionContainer.
        /// </returns>
        public IInplaceFormCollectionContainer CreateInplaceFormCollectionContainer(ViewContext viewContext)
        {
            _CheckViewSite();
            return _ViewSite.CreateInplaceFormCollectionContainer(viewContext);
        }

        /// <summary>
        /// Creates a new IBrowserForm.
        /// </summary>
        /// <returns>
        /// A new IBrowserForm.
        /// </returns>
        public IBrowserForm CreateBrowserForm()
        {
            _CheckViewSite();
            return _ViewSite.CreateBrowserForm();
        }

        /// <summary>
        /// Creates a new IFormManager.
        /// </summary>
        /// <returns>
        /// A new IFormManager.
        /// </returns>
        public IFormManager CreateFormManager()
        {
            _CheckViewSite();
            return _ViewSite.CreateFormManager();
        }

        /// <summary>
        /// Creates a new ISetupObjectACLForm.
        /// </summary>
        /// <returns>
        /// A new ISetupObjectACLForm.
        /// </returns>
        public ISetupObjectACLForm CreateSetupObjectACLForm()
        {
            _CheckViewSite();
            return _ViewSite.CreateSetupObjectACLForm();
        }

        /// <summary>
        /// Create new object tree control.
        /// </summary>
        /// <returns>
        /// IObjectsTree new object tree control.
        /// </returns>
        public IObjectsTree CreateObjectsTreeControl()
        {
            _CheckViewSite();
            return _ViewSite.CreateObjectsTreeControl();
        }

        /// <summary>
        /// Gets the object site.
        /// </summary>
        /// <param name="persistObject">The IPersistObject.</param>
        /// <param name="actualObject">The IObjectHolder.</param>
        /// <param name="newObjectSite">The new IObjectSite.</param>
        public void GetObjectSite(IPersistObject persistObject, IObjectHolder actualObject, out IObjectSite newObjectSite)
        {
            _CheckViewSite();
            _ViewSite.GetObjectSite(persistObject, actualObject, out newObjectSite);
        }

        /// <summary>
        /// Gets new object and new object site.
        /// </summary>
        /// <param name="persistObject">The IPersistObject.</param>
        /// <param name="parentObject">The parent IObjectHolder.</param>
        /// <param name="containerAttribute">The container attribute of the new object.</param>
        /// <param name="newObject">The new IObjectHolder.</param>
        /// <param name="newObjectSite">The new IObjectSite.</param>
        public void GetNewObjectSite(IPersistObject persistObject, IObjectHolder parentObject, IAttributeDescriptionHolder containerAttribute, out IObjectHolder newObject, out IObjectSite newObjectSite)
        {
            _CheckViewSite();
            _ViewSite.GetNewObjectSite(persistObject, parentObject, containerAttribute, out newObject, out newObjectSite);
        }

        /// <summary>
        /// Creates object dialog.
        /// </summary>
        /// <returns>
        /// IChooseObjectDialog new object dialog.
        /// </returns>
        public IChooseObjectDialog CreateHierarchicalChooseObjectDialog()
        {
            _CheckViewSite();
            return _ViewSite.CreateHierarchicalChooseObjectDialog();
        }

        /// <summary>
        /// Every IViewSite call is forwarded to the site given by SetSite, so all of them fail
        /// until it has been set.
        /// </summary>
        private void _CheckViewSite()
        {
            if (_ViewSite == null)
                throw new InvalidOperationException("SetSite didn't call");
        }
        #endregion // IViewSite Members

        /// <summary>
        /// Creates a new IDeleterForm.
        /// </summary>
        /// <returns>
        /// A new IDeleterForm.
        /// </returns>
        public IDeleterForm CreateDeleterForm()
        {
            _CheckViewSite();
            return _ViewSite.CreateDeleterForm();
        }

        /// <summary>
        /// Gets the main menu.
        /// </summary>
        public MenuStrip MainMenu
        {
            get { return _MenuStrip; }
        }

        /// <summary>
        /// Gets the toolbar.
        /// </summary>
        public ToolStrip MainToolStrip { get; private set; }

        /// <summary>
        /// Gets the status bar.
        /// </summary>
        public StatusStrip MainStatusStrip
        {
            get { return _StatusStrip; }
        }

        /// <summary>
        /// Gets the IToolStripContainer.
        /// </summary>
        public ToolStripContainer ToolStripContainer
        {
            get { return null; }
        }

        /// <summary>
        /// Gets the actions.
        /// </summary>
        public IActionManager ActionManager
        {
            get { return _ActionManager; }
        }

        #region FindForm members

        /// <summary>
        /// Find form with give name.
        /// </summary>
        public IInplaceFormView GetFormView(string formUniqueName)
        {
            InplaceFormHolder holder;
            if (!_KnownFormInfos.TryGetValue(formUniqueName, out holder))
                return null;

            return holder;
        }

        /// <summary>
        /// Find all forms whose unique name contains the given text. Can return 0 items.
        /// </summary>
        public IInplaceFormView[] FindFormView(string formUniqueNamePrefix)
        {
            List<IInplaceFormView> retval = new List<IInplaceFormView>();
            // Matches the text anywhere in the unique name, not only at the start; the match is
            // case-sensitive.
            foreach (KeyValuePair<string, InplaceFormHolder> kvp in _KnownFormInfos)
                if (kvp.Key.Contains(formUniqueNamePrefix))
                    retval.Add(kvp.Value);

            return retval.ToArray();
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return FormsByPriority.GetEnumerator();
        }
        #endregion

        #region ISelectionProvider Members

        #region AreAllSelected
        /// <summary>
        /// Gets a value indicating whether all objects are selected.
        /// </summary>
        public bool AreAllSelected
        {
            get
            {
                if (ActiveSelectionProvider == null)
                    return false;
                return ActiveSelectionProvider.AreAllSelected;
            }
        }
        #endregion

        #region GetSelectedRowCount
        /// <summary>
        /// Gets the selected index count.
        /// </summary>
        public int GetSelectedRowCount()
        {
            // Like the other members here, this returns an empty result when no form is active.
            if (ActiveSelectionProvider == null)
                return 0;
            return ActiveSelectionProvider.GetSelectedRowCount();
        }
        #endregion

        #region GetFirstSelectedIndex
        /// <summary>
        /// Gets the first selected index.
        /// </summary>
        public int GetFirstSelectedIndex()
        {
            if (ActiveSelectionProvider == null)
                return -1;
            return ActiveSelectionProvider.GetFirstSelectedIndex();
        }
        #endregion
        #region GetNextSelectedIndex
        /// <summary>
        /// Gets the first selected index equal or greater as startIndex.
        /// </summary>
        /// <param name="startIndex">The start index to search.</param>
        public int GetNextSelectedIndex(int startIndex)
        {
            if (ActiveSelectionProvider == null)
                return -1;
            return ActiveSelectionProvider.GetNextSelectedIndex(startIndex);
        }
        #endregion

        #region GetObjectOID
        /// <summary>
        /// Returns the OID of the object at the selectedIndex position.
        /// </summary>
        public DS.OID GetObjectOID(int selectedIndex)
        {
            // Asking for an object id with no active form is treated as an invalid argument;
            // setting or resetting the selection throws InvalidOperationException instead.
            if (ActiveSelectionProvider == null)
                throw new ArgumentException();

            return ActiveSelectionProvider.GetObjectOID(selectedIndex);
        }
        #endregion

        #region SetSelection
        /// <summary>
        /// Sets the selection to the objects with the given object ids.
        /// </summary>
        public void SetSelection(DS.OID[] objectOIDs)
        {
            if(ActiveSelectionProvider == null)
                throw new InvalidOperationException();

            ActiveSelectionProvider.SetSelection(objectOIDs);
        }
        #endregion
        #region ResetSelection
        /// <summary>
        /// Resets the selection.
        /// </summary>
        public void ResetSelection()
        {
            if(ActiveSelectionProvider == null)
                throw new InvalidOperationException();

            ActiveSelectionProvider.ResetSelection();
        }
        #endregion
        #region SelectedObjectsChoosed
        /// <summary>
        /// Occurs when the selected items have been chosen.
        /// <para>Invoke any event handler to cancel the default behavior of the selection provider.</para>
        /// </summary>
        public event CancelEventHandler SelectedObjectsChoosed;
        #endregion
        #endregion

        #region IForm Members

        public IForm ParentForm
        {
            get
            {
                // Falls back to the view site's context form only while no parent form has been
                // set explicitly.
                if (_ParentForm == null && _ViewSite != null)
                    return _ViewSite.ContextForm;
                return _ParentForm;
            }
            set
            {
                _ParentForm = value;
            }
        }
        #endregion

        #region IObjectSite2

        public event System.EventHandler BeforeSave
        {
            add
            {
                // Subscriptions made before an object site exists are silently dropped rather than
                // kept for later.
                if (_ObjectSite == null)
                    return;

                IObjectSite2 objectSignal = _ObjectSite as IObjectSite2;
                if (objectSignal == null)
                    throw new NotSupportedException();

                objectSignal.BeforeSave += value;
            }
            remove
            {
                if (_ObjectSite == null)
                    return;

                IObjectSite2 objectSignal = _ObjectSite as IObjectSite2;
                if (objectSignal == null)
                    throw new NotSupportedException();

                objectSignal.BeforeSave -= value;
            }
        }
        
        public event System.EventHandler AfterSave
        {
            add
            {
                if (_ObjectSite == null)
                    return;

                IObjectSite2 objectSignal = _ObjectSite as IObjectSite2;
                if (objectSignal == null)
                    throw new NotSupportedException();

                objectSignal.AfterSave += value;
            }
            remove
            {
                if (_ObjectSite == null)
                    return;

                IObjectSite2 objectSignal = _ObjectSite as IObjectSite2;
                if (objectSignal == null)
                    throw new NotSupportedException();

                objectSignal.AfterSave -= value;
            }
        }

        /// <summary>
        /// Event raises when object has saved.
        /// </summary>
        public event EventHandler AfterSaveCompleted;
        #endregion

        #region LoadSettings

        private void _LoadComponentSettings()
        {
        }

        /// <summary>
        /// Loads the previously saved settings.
        /// <remarks>
        /// Loads the previously saved settings.
        /// </remarks>
        /// </summary>
        public void LoadComponentSettings()
        {
            _LoadComponentSettings();
         
            foreach (KeyValuePair<string, InplaceFormHolder> kvp in _KnownFormInfos)
            {
                // Settings are loaded or reset only for forms that have been activated; the others
                // get theirs when they are first activated.
                if (kvp.Value.WasActivated)
                {
                    IPersistComponentSettings cd = kvp.Value.InplaceForm as IPersistComponentSettings;
                    if (cd != null)
                    {
                        cd.LoadComponentSettings();
                    }
                }
            }
        }

        /// <summary>
        /// Erases the previously saved settings.
        /// </summary>
        public void ResetComponentSettings()
        {
            foreach (KeyValuePair<string, InplaceFormHolder> kvp in _KnownFormInfos)
            {
                if (kvp.Value.WasActivated)
                {
                    IPersistComponentSettings cd = kvp.Value.InplaceForm as IPersistComponentSettings;
                    if (cd != null)
                        cd.ResetComponentSettings();
                }
            }
        }

        /// <summary>
        /// Saves the settings of the component.
        /// <remarks>
        /// Save the settings of the control.
        /// </remarks>
        /// </summary>
        public void SaveComponentSettings()
        {
        }
        #endregion

        #region IFUISControl Members

        /// <summary>
        /// Gets or sets if the settings should be saved when the container control get a   
        /// form designer created control.
        /// </summary>
        public bool SaveSettings
        {
            get
            {
                return _SaveSettings;
            }
            set
            {
                _SaveSettings = value;
            }
        }

        /// <summary>
        /// Gets or sets the settings key.
        /// </summary>
        public string SettingsKey
        {
            get
            {
                return _SettingsKey;
            } 
            set
            {
                _SettingsKey = value;
            }
        }
        #endregion // IFUISControl Members

        #region IDataGridControl Members

        /// <summary>
        /// Gets or sets the selection mode.
        /// </summary>
        public SelectionModeEnum SelectionMode
        {
            get
            {
                ISelectionProvider2 selectionProvider2 = ActiveSelectionProvider as ISelectionProvider2;
                if (selectionProvider2 != null)
                    return selectionProvider2.SelectionMode;
                return _SelectionMode;
            }
            set
            {
                // The flag marks the value as set by the caller, so that it is pushed again into
                // each form activated later.
                _SelectionModeChanged = true;
                _SelectionMode = value;

                ISelectionProvider2 selectionProvider2 = ActiveSelectionProvider as ISelectionProvider2;
                if (selectionProvider2 != null)
                    selectionProvider2.SelectionMode = value;
            }
        }

        /// <summary>
        /// Gets or sets the contents restriction.
        /// </summary>
        public DS.TableRestriction? ContentsRestriction
        {
            get
            {
                ISelectionProvider2 selectionProvider2 = ActiveSelectionProvider as ISelectionProvider2;
                if (selectionProvider2 != null)
                    return selectionProvider2.ContentsRestriction;
                return _ContentsRestriction;
            }
            set
            {
                _ContentsRestrictionChanged = true;
                _ContentsRestriction = value;

                ISelectionProvider2 selectionProvider2 = ActiveSelectionProvider as ISelectionProvider2;
                if (selectionProvider2 != null)
                    selectionProvider2.ContentsRestriction = value;
            }
        }

        /// <summary>
        /// Gets or sets the user group, which is to filter by.
        /// <para>If a user group is set to OID.CreateEmptyOID("UserGroup"), the filter will filter by current user.</para>
        /// <para>Set OID.CreateEmptyOID to reset the filter.</para>
        /// <remarks>
        /// Only allowed, if the DataGridControl must display only items with special user group.
        /// </remarks>
        /// </summary>
        public DS.OID UserGroupFilter
        {
            get
            {
                ISelectionProviderFilterByUserGroup filteredGrid = ActiveSelectionProvider as ISelectionProviderFilterByUserGroup;
                if (filteredGrid != null)
                    return filteredGrid.UserGroupFilter;
                return _UserGroupFilter;
            }
            set
            {
                // The value is stored even when a provider takes it, so that the getter can fall
                // back to it once no filtering form is active.
                ISelectionProviderFilterByUserGroup filteredGrid = ActiveSelectionProvider as ISelectionProviderFilterByUserGroup;
                if (filteredGrid != null)
                    filteredGrid.UserGroupFilter = value;

                _UserGroupFilter = value;
            }
        }

        #endregion // IDataGridControl Members

        /// <summary>
        /// Loads the holder outside activation, following the same new-or-existing rule as
        /// ActivateInplaceFormHolder.
        /// </summary>
        private void DelayInitializeForm(InplaceFormHolder inplaceFormHolder)
        {
            if(IsNewObject)
                inplaceFormHolder.InitNewObject(CurrentObject, _ContextContainerAttribute, this);
            else
                inplaceFormHolder.LoadObject(CurrentObject, _ContextContainerAttribute, this);
        }
    }
}
