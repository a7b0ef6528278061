/*
 * Hosts one in-place form inside a container control and keeps it in step with a selection
 * context. Before the selection changes, it asks the current form to shut down and can cancel the
 * change. After exactly one item is selected, it opens that item's object or its linked document,
 * filters the form infos that apply, fills the form, installs its actions and loads the object.
 * Calls that touch controls are marshalled through SynchronizeInvoke to whichever created control
 * is available. The current form and current object are shared state used by the save, delete and
 * shutdown paths, and the shutdown path also marks the collected objects as read.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Diagnostics;
using System.Configuration;
using System.Windows.Forms;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectBrowser;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.WorkStatistics;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl.AccessDenied;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Exceptions;
using Dravodor.FUIS;
using Dravodor.FUIS.ErrorUI;
using Dravodor.JalmeZo.ThreadManagement;
using Action = Dravodor.FUIS.Action;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms
{
    //--------------------------------------------------------------------------------
    public class FormsSupport : IFormsSupport, IObjectSite3, IObjectSite2, IObjectSite, IDisposable
    {
        /// <summary>
        /// The object site handed to the form when an object is loaded. When none is supplied it is
        /// this instance, and SaveObject then shows save errors itself instead of rethrowing them.
        /// </summary>
        private readonly IObjectSite _ObjectSite;
        private readonly ISelectionContext _SelectionContext;
        private readonly IViewSite _CurrentViewSite;

        /// <summary>
        /// Optional parent control that receives the in-place form, docked to fill. When it is null
        /// the form is never added to or removed from any container, and SynchronizeInvoke falls
        /// back to other controls.
        /// </summary>
        private readonly Control _FormContainer;
        /// <summary>
        /// The selection context itself when it happens to be a Control, kept as the last-resort
        /// target for marshalling calls to the UI thread.
        /// </summary>
        private readonly Control _OptionalSynchronizationControl;

        /// <summary>
        /// The lazily created form container. It is read and swapped under lock(this) and survives
        /// from one selection to the next until DeactivateCurrentInplaceForm or Dispose clears it.
        /// </summary>
        private IInplaceFormCollectionContainer _CurrentInplaceForm;
        /// <summary>
        /// Mode passed to QueryShutdown when the selection is about to change; it starts as
        /// QuerySaveChanges.
        /// </summary>
        private ShutdownMode _InplaceFromShutdownMode;
        private Dictionary<string, object> _VisibleFormsUniqueNames;
        /// <summary>
        /// Reentrancy guard shared by both selection handlers, so a selection event raised while
        /// either handler is running is ignored.
        /// </summary>
        private bool _InSelectionContextEvent;
        private IWorkStatisticsCollector _WorkStatisticsCollector;
        /// <summary>
        /// Static, so one queue worker is shared by every instance; BeforeSelect waits on its
        /// running flag before shutting the form down.
        /// </summary>
        private static readonly ThreadPoolQueueWorker _ThreadPoolQueueWorker = new ThreadPoolQueueWorker();

        //--------------------------------------------------------------------
        protected IObjectHolder _CurrentObject
        {
            get;
            set;
        }
        //--------------------------------------------------------------------
        private void _DisposeCurrentObject()
        {
            // Clearing the read-flag set together with the object drops any OIDs collected for the
            // previous object unless ShutdownInplaceForm has already flagged them.
            Disposable.TryDispose(_CurrentObject);
            _CurrentObject = null;
            _CurrentObjectOIDsToSetReadFlags.Clear();
        }
        //--------------------------------------------------------------------
        protected Dictionary<DS.OID, object>
            _CurrentObjectOIDsToSetReadFlags = new Dictionary<DS.OID, object>(OID.EqualityComparer.Instance);

        //--------------------------------------------------------------------
        public FormsSupport(ISelectionContext selectionContext, IViewSite viewSite,
            IObjectSite objectSite, Control formContainer)
        {
            // FormContext starts as Inplace. _ActivateInplaceForm switches to InplaceContainer for
            // a single activation when the selected item has a container attribute, without
            // changing this property.
            FormContext = FormContext.Inplace;

            if (selectionContext == null)
                throw new ArgumentNullException("selectionContext");

            if (viewSite == null)
                throw new ArgumentNullException("viewSite");

            // The as-cast yields null when the selection context is not a control, which only
            // narrows the choices in SynchronizeInvoke.
            _OptionalSynchronizationControl = selectionContext as Control;
            _InplaceFromShutdownMode = ShutdownMode.QuerySaveChanges;

            _FormContainer = formContainer;
            _SelectionContext = selectionContext;
            _CurrentViewSite = viewSite;
            _ObjectSite = objectSite;

            // Without an external object site, this instance acts as its own site, since it
            // implements IObjectSite. This also makes SaveObject report errors in dialogs.
            if (_ObjectSite == null)
            {
                _ObjectSite = this;
            }

            // These two subscriptions are what drive activation; Dispose(true) removes them again.
            _SelectionContext.BeforeSelect += _SelectionContext_BeforeSelect;
            _SelectionContext.AfterSelect += _SelectionContext_AfterSelect;
        }

        //--------------------------------------------------------------------
        public FormContext FormContext
        {
            get;
            set;
        }

        //--------------------------------------------------------------------
        public Dictionary<string, object> VisibleFormsUniqueNames
        {
            get
            {
                return _VisibleFormsUniqueNames;
            }
            set
            {
                _VisibleFormsUniqueNames = value;
            }
        }

        //--------------------------------------------------------------------
        private void _SelectionContext_BeforeSelect(object sender, CancelEventArgs e)
        {
            if (_InSelectionContextEvent == true)
                return;

            // Waits up to 388 tries, each sleeping 1 ms and pumping messages with
            // Application.DoEvents, for the shared queue worker to stop. After the last try the
            // shutdown goes ahead even if the worker is still running.
            var tryCount = 0;
            while (_ThreadPoolQueueWorker.ActionQueueThreadIsRunning)
            {
                tryCount++;
                if (tryCount > 388)
                    break;

                System.Threading.Thread.Sleep(1);
                Application.DoEvents();
            }

            _InSelectionContextEvent = true;
            try
            {
                // Only a UserCancel answer from QueryShutdown cancels the selection change; Done,
                // which is also returned when no form exists, or any other status lets it proceed.
                if (ShutdownInplaceForm(_InplaceFromShutdownMode) == ShutdownStatus.UserCancel)
                    e.Cancel = true;
            }

            finally
            {
                // Reset in finally so that an exception from the shutdown does not leave both
                // handlers permanently disabled.
                _InSelectionContextEvent = false;
            }
        }

        //--------------------------------------------------------------------
        private void _SelectionContext_AfterSelect(object sender, EventArgs e)
        {
            if (_InSelectionContextEvent == true)
                return;

            _InSelectionContextEvent = true;

            try
            {
                // The form is shown only for exactly one selected item; a count of zero or of two
                // or more deactivates it.
                if (_SelectionContext.Count != 1)
                {
                    DeactivateCurrentInplaceForm();
                    return;
                }

                var selectedItem = this._SelectionContext[0];
                if (selectedItem == null)
                {
                    DeactivateCurrentInplaceForm();
                    return;
                }
                ActivateCurrentInplaceForm(selectedItem);
            }
            finally
            {
                _InSelectionContextEvent = false;
            }
        }

        //--------------------------------------------------------------------
        private void SynchronizeInvoke(SynchronizeInvoker.VoidInvoker invoker)
        {
            // Picks the marshalling target in order: the form container if its handle exists, then
            // the current in-place form's control if it is created, then the selection context
            // control. The choice is made under lock(this), but the delegate itself runs outside
            // the lock.
            ISynchronizeInvoke synchronizeInvoke = null;
            lock (this)
            {
                if (_FormContainer?.Created == true)
                {
                    synchronizeInvoke = _FormContainer;
                }
                if (synchronizeInvoke == null
                    && _CurrentInplaceForm != null
                    && _CurrentInplaceForm.Control.Created)
                {
                    synchronizeInvoke = _CurrentInplaceForm.Control;
                }
                if (synchronizeInvoke == null)
                {
                    synchronizeInvoke = _OptionalSynchronizationControl;
                }
            }
            // The delegate runs inline when no control is available or the caller is already on
            // that control's thread; otherwise it goes through SynchronizeInvoker.Invoke.
            if (synchronizeInvoke == null
                || !synchronizeInvoke.InvokeRequired
                )
            {
                invoker.Invoke();
                return;
            }

            SynchronizeInvoker.Invoke(synchronizeInvoke, invoker);
        }

        //--------------------------------------------------------------------
        protected void ActivateCurrentInplaceForm(ISelectedItem selectedItem)
        {
            // ok turns false only when an exception escapes. The finally block then tears the
            // half-built form down on the UI thread before the exception continues, and a failure
            // of that teardown is only traced, so the original exception is not replaced.
            var ok = true;
            try
            {
                // A false result means the item had no object and the form was already
                // deactivated, so there is nothing to load.
                if (!_ActivateInplaceForm(selectedItem))
                    return;

                // Loading comes after the form infos and actions are installed, and runs on the UI
                // thread.
                SynchronizeInvoke(
                    delegate
                    {
                        _LoadInplaceForm(selectedItem);
                    });
            }
            catch
            {
                ok = false;
                throw;
            }
            finally
            {
                if (ok == false)
                {
                    try
                    {
                        SynchronizeInvoke(
                            delegate
                            {
                                DeactivateCurrentInplaceForm();
                            });
                    }
                    catch (Exception exception)
                    {
                        Trace.WriteLine(exception.ToString());
                    }
                }
            }
        }

        //--------------------------------------------------------------------
        private bool _ActivateInplaceForm(ISelectedItem selectedItem)
        {
            if (selectedItem == null || selectedItem.Object == null)
            {
                DeactivateCurrentInplaceForm();
                return false;
            }

            var context = FormContext;

            // A container attribute on the selected item switches this activation to
            // InplaceContainer forms and is later used to filter them.
            var containerAttribute = selectedItem.ContainerAttribute;
            if (containerAttribute != null)
            {
                context = FormContext.InplaceContainer;
            }

            // Stays null unless a linked document is opened in place of the selected object. It
            // then holds the OID of the object the document was reached from and is handed to the
            // form as EmbbededLinkObjectOID.
            DS.OID? originalEmbeddedObjectOID = null;
            // The previous object and its pending read flags are discarded before the new object
            // is chosen.
            _DisposeCurrentObject();

            // With ShowLinkedDocument set, an object whose category derives from
            // ObjectWithLinkedDocument and that has a LinkedDocument value is replaced by its
            // document. For example, if selected A links to D and D links to P,
            // originalEmbeddedObjectOID becomes D and P is opened; if D has no link, it stays A
            // and D is opened.
            if (ShowLinkedDocument == true)
            {
                IObjectHolder selectedObject = selectedItem.Object;

                var linkedDocumentHolder = selectedObject[RoutePoint.Attributes.LinkedDocument.Tag];
                // The selected object is queued for read flags even when no document ends up being
                // opened.
                _CurrentObjectOIDsToSetReadFlags[selectedObject.Id] = null;

                var categoriesManager = selectedItem.Object.Session.CategoriesManager;
                var isWithLinkedDocument = categoriesManager.IsOrInheritedFrom(selectedObject.CategoryId, ObjectWithLinkedDocument.Category.OID);

                if (linkedDocumentHolder.Exists & isWithLinkedDocument)
                {
                    originalEmbeddedObjectOID = selectedObject.Id;
                    var linkedDocumentOID = linkedDocumentHolder.OID;
                    // When the document equals LinkedDocumentParentOID nothing is opened here.
                    // _CurrentObject stays null, so the selected object itself is opened below,
                    // while originalEmbeddedObjectOID keeps the selected object's OID.
                    if (!OID.Equals(LinkedDocumentParentOID, linkedDocumentOID))
                    {
                        var objectProperties = selectedItem.Object.Session.GetObjectsProperties(
                            new[] { linkedDocumentOID }, new[] { RoutePoint.Attributes.LinkedDocument.Tag });

                        // One OID and one attribute were requested, so the single row and column
                        // hold the document's own LinkedDocument value.
                        var parentLinkedDocumentHolder = objectProperties[0][0];

                        if (parentLinkedDocumentHolder.Exists)
                        {
                            originalEmbeddedObjectOID = linkedDocumentOID;
                            linkedDocumentOID = parentLinkedDocumentHolder.Property.GetoidVal();
                        }
                        // The finally opened document is queued for read flags alongside the
                        // selected object.
                        _CurrentObjectOIDsToSetReadFlags[linkedDocumentOID] = null;

                        _CurrentObject = OpenCurrentObject(selectedItem.Object.Session, linkedDocumentOID);
                    }
                }
            }

            // Fallback when no linked document was opened: a new object is cloned from the
            // selected holder, and a stored one is opened again by its OID.
            if (_CurrentObject == null)
            {
                if (selectedItem.Object.IsNew)
                {
                    _CurrentObject = selectedItem.Object.Clone();
                }
                else
                {
                    _CurrentObject = OpenCurrentObject(selectedItem.Object.Session, selectedItem.Object.Id);
                }
                // Copies the selection's fetched attribute list to the new holder so that both
                // expose the same attributes.
                _CurrentObject.ReSetFetchedAttributes(selectedItem.Object.FetchedAttributes.ToArray());
                _CurrentObjectOIDsToSetReadFlags[_CurrentObject.Id] = null;
            }

            // Form infos come from the opened object's category, which for a linked document is
            // the document's category, not the selected object's. Parent categories are included.
            var inplaceFormCategory = _CurrentObject.Category;
            var formInfos = inplaceFormCategory.FormInfoManager.GetFormInfos(context, includeParentCategories: true);

            // In InplaceContainer context, forms tied to containers are filtered by attribute, and
            // every kept form must also pass CanInstallForm. In any other context the list is used
            // as it is, and CanInstallForm is not consulted.
            if ((context & FormContext.InplaceContainer) == FormContext.InplaceContainer)
            {
                var objectInfos = new List<IFormInfo>(formInfos.Length);

                for (var index = 0; index < formInfos.Length; index++)
                {
                    if ((formInfos[index].Context & FormContext.InplaceContainer) == FormContext.InplaceContainer)
                    {
                        var inplaceContainerInfo = formInfos[index] as IInplaceContainerInfo;

                        // A container form is kept when either side lacks a container attribute or
                        // both names match. For example, with selection attribute Items, a form
                        // bound to Items passes and a form bound to Notes is dropped.
                        if (inplaceContainerInfo == null
                            || inplaceContainerInfo.ContainerAttribute == null
                            || containerAttribute == null
                            || inplaceContainerInfo.ContainerAttribute.Name.Equals(containerAttribute.Name)
                            )
                        {
                            if (containerAttribute != null)
                            {
                                // A form that lists attribute names for this category must include
                                // the container attribute; a null or empty list sets no limit. For
                                // example, the list [Items, Notes] keeps the form for Items, while
                                // [Notes] skips it.
                                var attributes = formInfos[index].GetCategoryAttributeNames(inplaceFormCategory.Name);
                                if (attributes != null
                                    && attributes.Length > 0
                                    && Array.IndexOf(attributes, containerAttribute.Name) < 0
                                    )
                                {
                                    continue;
                                }
                            }

                            if (CanInstallForm(formInfos[index]))
                            {
                                objectInfos.Add(formInfos[index]);
                            }
                        }
                    }
                    else
                    {
                        if (CanInstallForm(formInfos[index]))
                        {
                            objectInfos.Add(formInfos[index]);
                        }
                    }
                }
                formInfos = objectInfos.ToArray();
            }

            // The form is built on the UI thread. Returning true tells ActivateCurrentInplaceForm
            // to load the object next.
            SynchronizeInvoke(
                delegate
                {
                    _ActivateInplaceFormInternal(context, originalEmbeddedObjectOID, inplaceFormCategory, formInfos);
                });
            return true;
        }

        //--------------------------------------------------------------------
        protected static IObjectHolder OpenCurrentObject(IJalmeZoSession session, DS.OID objectOID)
        {
            // When the session's context form is a browser form, the object is opened through that
            // form's manager site; otherwise it is opened directly through the session.
            IBrowserForm browserForm = session.ViewSite.ContextForm as IBrowserForm;

            if (browserForm == null)
            {
                return session.OpenObject(objectOID);
            }
            else
            {
                return browserForm.FormManager.FormManagerSite.OpenObject(session, objectOID);
            }
        }

        //--------------------------------------------------------------------
        private void _ActivateInplaceFormInternal(FormContext context, DS.OID? originalEmbeddedObjectOID,
                                                  ICategoryDescriptionHolder inplaceFormCategory, IFormInfo[] formInfos)
        {
            // An empty filtered list removes the current form instead of showing an empty one.
            if (formInfos.Length == 0)
            {
                DeactivateCurrentInplaceForm();
                return;
            }

            // Reading CurrentInplaceForm creates the form container on first use. Only the keys of
            // VisibleFormsUniqueNames are passed on.
            if (VisibleFormsUniqueNames != null
                )
            {
                this.CurrentInplaceForm.AppendVisibleFromUniqueName(
                    VisibleFormsUniqueNames.GetKeyArray());
            }

            if (originalEmbeddedObjectOID != null)
            {
                CurrentInplaceForm.EmbbededLinkObjectOID = originalEmbeddedObjectOID.Value;
            }

            // Settings are keyed by category name, so forms for objects of the same category share
            // saved settings. Only a form that implements both IPersistObject and
            // IPersistComponentSettings gets a key.
            if (CurrentInplaceForm is IPersistObject)
            {
                var persistableObject = CurrentInplaceForm as IPersistComponentSettings;
                if (persistableObject != null)
                {
                    persistableObject.SettingsKey = inplaceFormCategory.Name;
                }
            }

            // The control is placed into the container before it is filled. Layout stays suspended
            // while forms and actions are installed and the view site is set, and it is resumed in
            // finally even on failure.
            _PutCurrentInplaceFormToContainer();

            CurrentInplaceForm.Control.SuspendLayout();
            try
            {
                CurrentInplaceForm.Control.Visible = true;

                OnInstallFormInfos(inplaceFormCategory, formInfos, context, inplaceFormCategory.Session);
                _InstallActionsInInplaceForm(inplaceFormCategory.Session);

                ((IForm)CurrentInplaceForm).SetSite(_CurrentViewSite);
            }
            finally
            {
                CurrentInplaceForm.Control.ResumeLayout();
            }
        }

        //--------------------------------------------------------------------
        private void _InstallActionsInInplaceForm(IJalmeZoSession jalmeZoSession)
        {
            // Actions are installed only when the form is a tool strip provider whose
            // ActionManager is the concrete ActionManager type; otherwise the method returns
            // without changes.
            var toolStripProviderInvisibleCategory = CurrentInplaceForm as IToolStripProvider;
            if (toolStripProviderInvisibleCategory == null)
                return;

            var actionManagerInvisibleCategory = toolStripProviderInvisibleCategory.ActionManager;
            if (actionManagerInvisibleCategory == null)
                return;

            // Hidden action names from user settings, used as a set with null values.
            var hiddenActions = new Dictionary<string, object>();
            if (jalmeZoSession.UserSettingsManager.Settings.HiddenActions != null
                && jalmeZoSession.UserSettingsManager.Settings.HiddenActions.Length > 0)
            {
                for (var index = 0; index < jalmeZoSession.UserSettingsManager.Settings.HiddenActions.Length; index++)
                {
                    var hiddenAction = jalmeZoSession.UserSettingsManager.Settings.HiddenActions[index];
                    hiddenActions[hiddenAction] = null;
                }
            }

            var actionInfos = InplaceFormCollectionContainerControlActions.ActionInfos;

            //---
            var actionManagerCategory = actionManagerInvisibleCategory as ActionManager;

            if (actionManagerCategory == null)
                return;

            var actionsTreeHolder = new Dictionary<string, Action>();

            // Each action info that is missing from the manager is created once. Actions already
            // present are left as they are, including their Tag and Perform handler.
            for (var index = 0; index < actionInfos.Length; index++)
            {
                var hidden = false;

                if (hiddenActions.ContainsKey(actionInfos[index].Name))
                {
                    hidden = true;
                }

                Action action = null;

                action = actionManagerCategory.FindFUISAction(actionInfos[index].Name);

                if (action == null)
                {
                    action = ActionCreator.CreateActionByActionInfo(actionInfos[index], hidden);

                    //Создаем дерево.
                    if (actionInfos[index].SubActions != null
                        && actionInfos[index].SubActions.Length > 0)
                    {
                        // Only sub-actions created earlier in this same pass can be attached, so a
                        // child must precede its parent in ActionInfos. Attached children get
                        // Visible set to true and are removed from the top level. For example,
                        // [Print, Export, File{Print, Export}] ends with File holding both as
                        // children.
                        var childActions = new List<Action>();

                        for (var subActionIndex = 0; subActionIndex < actionInfos[index].SubActions.Length; subActionIndex++)
                        {
                            var subActionName = actionInfos[index].SubActions[subActionIndex].Name;
                            Action subAction = null;

                            if (actionsTreeHolder.TryGetValue(subActionName, out subAction))
                            {
                                subAction.Visible = true;

                                childActions.Add(subAction);

                                actionManagerCategory.RemoveAction(subAction);
                            }
                        }

                        if (childActions.Count > 0)
                        {
                            action.ChildActions = childActions.ToArray();
                        }
                    }

                    // Registered by name so that a later parent in the list can pick it up as a
                    // child.
                    actionsTreeHolder[action.Name] = action;

                    // The Tag routes Action_Perform back to the form that was current when the
                    // action was created.
                    action.Tag = CurrentInplaceForm;

                    action.Perform += Action_Perform;
                    actionManagerCategory.AppendAction(action);
                }

            }

            hiddenActions.Clear();
            hiddenActions = null;
        }

        //--------------------------------------------------------------------
        private void Action_Perform(object sender, EventArgs e)
        {
            // Forwards the action's name to the form container stored in its Tag. Any other sender
            // or tag shape throws JalmeZoException.
            var action = sender as Action;
            if (action == null)
                throw new JalmeZoException("FormsSupport. action == null");
            if (action.Tag == null)
                throw new JalmeZoException("FormsSupport. action.Tag == null");

            var inplaceFormCollectionContainer = action.Tag as IInplaceFormCollectionContainer;
            if (inplaceFormCollectionContainer == null)
                throw new JalmeZoException("FormsSupport. inplaceFormCollectionContainer == null");

            inplaceFormCollectionContainer.ActionPerform(action.Name);
        }

        //--------------------------------------------------------------------
        protected virtual void OnInstallFormInfos(ICategoryDescriptionHolder category, IFormInfo[] formInfos, 
            FormContext context, IJalmeZoSession session)
        {
            // Override point for subclasses that change how form infos are installed; the default
            // passes all arguments to the current form.
            CurrentInplaceForm.InstallFormInfos(category, formInfos, context, session);
        }

        //--------------------------------------------------------------------
        private void _PutCurrentInplaceFormToContainer()
        {
            // A created control is treated as already placed. The form is therefore added, and
            // InplaceFormCreated raised, only while its handle does not exist yet, and it is not
            // added twice to a container that already holds it.
            lock (this)
            {
                if (_CurrentInplaceForm == null || _CurrentInplaceForm.Control.Created)
                    return;

                if (_FormContainer != null)
                {
                    var inplareFormControl = _CurrentInplaceForm.Control;

                    if (!_FormContainer.Controls.Contains(inplareFormControl))
                    {
                        // Dock Fill governs the layout once the control is in the container; the
                        // position and size set next to it only give starting bounds.
                        inplareFormControl.Dock = DockStyle.Fill;
                        inplareFormControl.Top = _FormContainer.Top;
                        inplareFormControl.Width = _FormContainer.Width;
                        inplareFormControl.Height = _FormContainer.Height;

                        _FormContainer.Controls.Add(inplareFormControl);
                    }
                }
            }

            // The event is raised outside the lock and on the UI thread.
            if (InplaceFormCreated != null)
            {
                SynchronizeInvoke(
                    delegate
                    {
                        InplaceFormCreated(this, EventArgs.Empty);
                    });
            }
        }

        //--------------------------------------------------------------------
        private void _LoadInplaceForm(ISelectedItem selectedItem)
        {
            // Requires that activation has already created the form container; otherwise
            // InvalidOperationException is thrown. A form that is not IPersistObject receives no
            // object, and then no activated event or work statistics follow.
            if (selectedItem == null)
                throw new ArgumentNullException("selectedItem");

            if (_CurrentInplaceForm == null)
                throw new InvalidOperationException();

            IPersistObject persistableObject;

            lock (this)
            {
                persistableObject = _CurrentInplaceForm as IPersistObject;
            }

            if (persistableObject == null)
                return;

            persistableObject.LoadObject(_CurrentObject, selectedItem.ContainerAttribute, _ObjectSite);

            if (InplaceFormActivated != null)
            {
                InplaceFormActivated(this, EventArgs.Empty);
            }

            // The collector is kept in a field so that _ShutdownInplaceForm can call EndWork for
            // the same object.
            _WorkStatisticsCollector = _CurrentObject.Session.BusinessLogicManager.WorkStatisticsCollector;
            if (_WorkStatisticsCollector != null)
            {
                try
                {
                    if (_WorkStatisticsCollector != null)
                    {
                        // The parent defaults to UnspecifiedObjectOID when reading the parent
                        // throws. Each step below swallows its own errors, so a failure in one
                        // step does not stop the next.
                        DS.OID parentOID = ApplicationServer.ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID;
                        try
                        {
                            parentOID = _CurrentObject.Parent.Id;
                        }
                        catch
                        {
                        }

                        // The handle is the form's own when its control is created; otherwise the
                        // collector supplies the desktop's active window.
                        IntPtr parentHandle = IntPtr.Zero;
                        try
                        {
                            if (this._CurrentInplaceForm.Control.Created)
                            {
                                parentHandle = _CurrentInplaceForm.Control.Handle;
                            }
                            else
                            {
                                parentHandle = _WorkStatisticsCollector.DesktopActiveWindow();
                            }
                        }

                        catch
                        {
                        }
                        try
                        {
                            _WorkStatisticsCollector.BeginWork(parentOID, _CurrentObject.Id, _CurrentObject.CategoryId, parentHandle);
                        }
                        catch
                        {
                        }
                    }
                }
                catch (Exception exception)
                {
                    ExceptionForm.ShowException(exception, "");
                }
            }
        }

        //--------------------------------------------------------------------
        public void DeactivateCurrentInplaceForm()
        {
            // Snapshots the form and container under the lock and works on the copies outside it,
            // so events raised during shutdown run unlocked. Unlike ShutdownInplaceForm it does
            // not call QueryShutdown, so the form cannot refuse and no read flags are set.
            IInplaceFormCollectionContainer currentInplaceForm;
            Control formContainer;

            lock (this)
            {
                currentInplaceForm = _CurrentInplaceForm;
                formContainer = _FormContainer;
            }

            if (currentInplaceForm == null)
                return;

            _ShutdownInplaceForm(currentInplaceForm);

            // Without a form container the form is shut down, but the instance stays in
            // _CurrentInplaceForm until Dispose.
            if (formContainer != null)
            {
                formContainer.Controls.Remove(currentInplaceForm.Control);

                lock (this)
                {
                    Disposable.TryDisposeAndClear(ref _CurrentInplaceForm);
                }
            }
        }

        //--------------------------------------------------------------------
        private void _ShutdownInplaceForm(IInplaceFormCollectionContainer currentInplaceForm)
        {
            // Order: component settings are saved, the form is shut down, InplaceFormDeactivated
            // is raised, and then work statistics end for _CurrentObject. EndWork needs
            // _CurrentObject to still be set, so callers dispose the object only afterwards.
            var persistableObject = currentInplaceForm as IPersistComponentSettings;

            if (persistableObject != null)
            {
                persistableObject.SaveComponentSettings();
            }

            currentInplaceForm.Shutdown();

            if (InplaceFormDeactivated != null)
            {
                InplaceFormDeactivated(this, EventArgs.Empty);
            }
            try
            {
                if (_WorkStatisticsCollector != null && _CurrentObject != null)
                {
                    _WorkStatisticsCollector.EndWork(_CurrentObject.Id);
                }
            }
            catch (Exception exception)
            {
                ExceptionForm.ShowException(exception, "");
            }
        }

        //--------------------------------------------------------------------
        public ShutdownStatus ShutdownInplaceForm(ShutdownMode shutdownMode)
        {
            // Returns Done when there is no form. Otherwise it asks the form with the given mode;
            // unless the form answers UserCancel, the collected OIDs are flagged as read in one
            // call, the form is shut down and the current object is disposed. The form instance
            // itself is kept and reused by the next activation.
            IInplaceFormCollectionContainer formContainer;

            lock (this)
            {
                formContainer = _CurrentInplaceForm;
            }

            if (formContainer == null)
                return ShutdownStatus.Done;

            var shutdownStatus = formContainer.QueryShutdown(shutdownMode);

            if (shutdownStatus != ShutdownStatus.UserCancel)
            {
                try
                {
                    if (_CurrentObject != null && _CurrentObjectOIDsToSetReadFlags.Count > 0)
                    {
                        ObjectHolderReadingHelper.SetReadingFlags(_CurrentObject.Session,
                                                                  true,
                                                                  _CurrentObjectOIDsToSetReadFlags.GetKeyArray());
                        _CurrentObjectOIDsToSetReadFlags.Clear();
                    }
                    _ShutdownInplaceForm(formContainer);
                }
                catch (ObjectDisposedException)
                {
                }

                // Also runs after a swallowed ObjectDisposedException; any other exception skips
                // it and propagates.
                _DisposeCurrentObject();
            }
            return shutdownStatus;
        }

        //--------------------------------------------------------------------
        public DS.OID LinkedDocumentParentOID
        {
            // Document OID at which linked-document resolution stops; a selected object that links
            // to it is shown itself.
            get;
            set;
        }

        //--------------------------------------------------------------------
        public bool ShowLinkedDocument
        {
            // When set, selecting an object that has a linked document shows the document's form
            // instead.
            get;
            set;
        }

        //--------------------------------------------------------------------
        public void Append(IFormInfo formInfo)
        {
        }

        //--------------------------------------------------------------------
        public void Remove(IFormInfo formInfo)
        {
        }

        //--------------------------------------------------------------------
        public ShutdownMode InplaceFromShutdownMode
        {
            get
            {
                return _InplaceFromShutdownMode;
            }
            set
            {
                this._InplaceFromShutdownMode = value;
            }
        }

        //--------------------------------------------------------------------
        public IInplaceFormCollectionContainer CurrentInplaceForm
        {
            // The container is created through the view site on first access, on the UI thread, so
            // callers such as SaveObject see null only if the view site returns null.
            get
            {
                lock (this)
                {
                    if (_CurrentInplaceForm == null)
                    {
                        SynchronizeInvoke(
                            delegate
                            {
                                _CurrentInplaceForm = _CurrentViewSite.CreateInplaceFormCollectionContainer(ViewContext.InplaceForm);
                            });
                    }
                    return _CurrentInplaceForm;
                }
            }
        }

        //--------------------------------------------------------------------
        public bool IsInplaceFormInstanceCreated
        {
            // Tests for the instance without the lazy creation that CurrentInplaceForm performs.
            get
            {
                lock (this)
                {
                    return _CurrentInplaceForm != null;
                }
            }
        }

        /// <summary>
        /// InplaceFormDeactivated is raised on every form shutdown, InplaceFormActivated after an
        /// object is loaded into a persistable form, and InplaceFormCreated when the control is
        /// first placed.
        /// </summary>
        public event EventHandler InplaceFormDeactivated;
        public event EventHandler InplaceFormActivated;
        public event EventHandler InplaceFormCreated;


        //--------------------------------------------------------------------
        public event BeforeInstallFormEventHandler BeforeInstallForm;
        /// <summary>
        /// With no handler every form is allowed. Otherwise all handlers share one args object, so
        /// its Cancel value after the last handler decides.
        /// </summary>
        public virtual bool CanInstallForm(IFormInfo formInfo)
        {
            if (BeforeInstallForm == null)
                return true;

            BeforeInstallFormEventArgs eventArgs = new BeforeInstallFormEventArgs(formInfo);
            BeforeInstallForm(this, eventArgs);
            return !eventArgs.Cancel;
        }

        //--------------------------------------------------------------------
        public event EventHandler BeforeSave;
        public event EventHandler AfterSave;
        public event EventHandler AfterSaveCompleted;
        //--------------------------------------------------------------------
        protected virtual void OnBeforeSave(EventArgs e)
        {
            // The On* methods are override points; each raises its event only when handlers are
            // attached.
            if (BeforeSave != null)
                BeforeSave(this, e);
        }
        //--------------------------------------------------------------------
        protected virtual void OnAfterSave(EventArgs e)
        {
            if (AfterSave != null)
                AfterSave(this, e);
        }
        //--------------------------------------------------------------------
        protected virtual void OnAfterSaveCompleted(EventArgs e)
        {
            if (AfterSaveCompleted != null)
                AfterSaveCompleted(this, e);
        }


        //--------------------------------------------------------------------
        public ActionStatus SaveObject()
        {
            // Returns Ignored when there is no persistable form and Failed when the form reports
            // that it cannot save; neither case raises BeforeSave.
            if (CurrentInplaceForm == null)
                return ActionStatus.Ignored;

            var persistableObject = CurrentInplaceForm as IPersistObject;

            if (persistableObject == null)
                return ActionStatus.Ignored;

            var currentObject = _CurrentObject;

            if (persistableObject.CanSave == false)
            {
                return ActionStatus.Failed;
            }
            OnBeforeSave(EventArgs.Empty);

            var actionStatus = ActionStatus.Ignored;
            try
            {
                // Commit happens only when the form's Save returns Done or DoneAndIgnoreOthers and
                // the transaction is not null; any other result disposes the transaction
                // uncommitted. On success the order is: holder changes saved, AfterSave, commit,
                // then SaveCompleted and AfterSaveCompleted.
                using (var transaction = BeginTransaction(currentObject.Session))
                {
                    actionStatus = persistableObject.Save();
                    if (actionStatus == ActionStatus.Done
                        || actionStatus == ActionStatus.DoneAndIgnoreOthers)
                    {
                        OnObjectHolderSaveChanges(currentObject);
                        OnAfterSave(EventArgs.Empty);
                        if (transaction != null)
                        {
                            transaction.Commit();
                        }
                        Trace.WriteLine("FormSupport.SaveObject " + DS.OIDExtensions.ToStringRepresentation(currentObject.Id));

                        persistableObject.SaveCompleted();
                        OnAfterSaveCompleted(EventArgs.Empty);
                    }
                }
            }
            catch (AccessDenied exception)
            {
                // With an external object site the error is rethrown for that site to handle. Only
                // when this instance is its own site is the error shown and Failed returned.
                if (_ObjectSite != this)
                    throw;

                AccessDeniedForm.ShowForm(currentObject.Session, exception);
                return ActionStatus.Failed;
            }
            catch (Exception exception)
            {
                if (_ObjectSite != this)
                    throw;

                ExceptionForm.ShowException(ExceptionHelper.GetExceptionMessage(exception, currentObject.Session),
                                            exception.ToString(),
                                            Resource.SavingExceptionCaption);
                return ActionStatus.Failed;
            }

            return actionStatus;
        }

        //--------------------------------------------------------------------
        public virtual ITransaction BeginTransaction(IJalmeZoSession jalmeZoSession)
        {
            // Virtual so subclasses can supply their own transaction. The default asks the
            // session's TransactionManager through BeginTransactionIfNotExist, and a null result
            // makes SaveObject and DeleteObject skip the commit.
            return jalmeZoSession.TransactionManager.BeginTransactionIfNotExist();
        }

        //--------------------------------------------------------------------
        public virtual void OnObjectHolderSaveChanges(IObjectHolder currentObject)
        {
            currentObject.SaveChanges();
        }


        //--------------------------------------------------------------------
        public ActionStatus DeleteObject()
        {
            // Unlike SaveObject, this also returns Ignored when no object is loaded, and it has no
            // exception handling, so failures reach the caller.
            if (CurrentInplaceForm == null)
                return ActionStatus.Ignored;

            var persistableObject = CurrentInplaceForm as IPersistObject;

            if (persistableObject == null)
                return ActionStatus.Ignored;

            var currentObject = _CurrentObject;

            if (currentObject == null)
                return ActionStatus.Ignored;

            OnBeforeDelete(EventArgs.Empty);

            ActionStatus actionStatus;
            using (var transaction = BeginTransaction(currentObject.Session))
            {
                actionStatus = persistableObject.Delete();

                // AfterDelete and AfterDeleteCompleted are raised whatever Delete returns; the
                // commit and DeleteCompleted happen only on Done or DoneAndIgnoreOthers.
                OnAfterDelete(EventArgs.Empty);
                if (actionStatus == ActionStatus.Done
                    || actionStatus == ActionStatus.DoneAndIgnoreOthers)
                {
                    if (transaction != null)
                    {
                        transaction.Commit();
                    }

                    persistableObject.DeleteCompleted();
                }
                OnAfterDeleteCompleted(EventArgs.Empty);
            }
            return actionStatus;
        }
        //--------------------------------------------------------------------
        #region DeleteObjectEvents

        public event EventHandler BeforeDelete;
        public event EventHandler AfterDelete;
        public event EventHandler AfterDeleteCompleted;

        //--------------------------------------------------------------------
        protected virtual void OnBeforeDelete(EventArgs e)
        {
            if (BeforeDelete != null)
                BeforeDelete(this, e);
        }
        //--------------------------------------------------------------------
        protected virtual void OnAfterDelete(EventArgs e)
        {
            if (AfterDelete != null)
                AfterDelete(this, e);
        }
        //--------------------------------------------------------------------
        protected virtual void OnAfterDeleteCompleted(EventArgs e)
        {
            if (AfterDeleteCompleted != null)
                AfterDeleteCompleted(this, e);
        }
        #endregion

        #region IDisposable Members

        //--------------------------------------------------------------------
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Deactivation runs first so that settings and work statistics are closed. Any
                // form still held afterwards, as happens without a form container, is then
                // disposed under the lock before the selection handlers are detached.
                DeactivateCurrentInplaceForm();

                // It is critical section whith changing _CurrentInplaceForm. It not include a call to events.
                lock (this)
                {
                    Disposable.TryDisposeAndClear(ref _CurrentInplaceForm);
                }

                if (_SelectionContext != null)
                {
                    _SelectionContext.BeforeSelect -= _SelectionContext_BeforeSelect;
                    _SelectionContext.AfterSelect -= _SelectionContext_AfterSelect;
                }
            }
        }

        //--------------------------------------------------------------------
        public void Dispose()
        {
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }
        //--------------------------------------------------------------------
        ~FormsSupport()
        {
            // Passes false, so finalization disposes nothing and leaves the selection handlers
            // attached.
            this.Dispose(false);
        }

        #endregion

        /// <summary>
        /// Returns one flag per OID telling whether it was still pending. For example, with {A}
        /// pending and input [A, B] the result is [true, false], and a null or empty input returns
        /// a single false.
        /// </summary>
        internal bool[] RemoveFromOIDsToSetReadFlags(params DS.OID[] oidToRemove)
        {
            if (oidToRemove == null || oidToRemove.Length == 0)
                return new bool[] { false };

            bool[] result = new bool[oidToRemove.Length];

            for (int index = 0; index < result.Length; index++)
            {
                result[index] = _CurrentObjectOIDsToSetReadFlags.Remove(oidToRemove[index]);
            }
            return result;
        }

        /// <summary>
        /// The holder loaded into the form, which may be a linked document rather than the selected
        /// object.
        /// </summary>
        internal IObjectHolder CurrentObject
        {
            get { return _CurrentObject; }
        }
    }
}
