/*
 * Implements the container form's object-creation flow and the enabled/visible state of its
 * toolbar actions. CreateObject chooses which holder and container attribute to pass to the form
 * manager, remembers the new object's id in _CreatedObjectOID, and subscribes to the new form and
 * object. Those handlers later append references, reload the list and detach themselves.
 * DataGridView_RowsAdded uses the same remembered id to select the new row. UpdateActionsButtons
 * and _UpdateActionsVisibility share the cached visibility checks and the _CanDelete rule, and
 * _UpdateStatusStrip keeps the provider that _RemoveFromStatusStrip later clears.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Windows.Forms;

    using Dravodor.TemplateLibrary;
    using Dravodor.FUIS;
    using Dravodor.JalmeZo.ApplicationServer.Converters;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.JalmeZo.ObjectModel.Data.Views;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectBrowser;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Tree;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
    using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
    using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Reporting.Schema;
    using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.AccessToCommands.Schema;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Folder;

    public partial class ObjectContainerInplaceForm : BasePropertiesControl,
                                                      IObjectContainerInplaceForm2,
                                                      IObjectContainerInplaceFormExternalActions,
                                                      IFormSettingsLoaded

    {
        /// <summary>
        /// Создание нового объекта в контейнере.
        /// </summary>
        public virtual void CreateObject()
        {
            // If the pre-creation hook reports cancellation, the method returns before any form,
            // advertising or lookup work happens.
            if (this._IsBeforeCreateObjectCanceledAction())
            {
                return;
            }

            // Holds the real source folder of a virtual container when one can be opened. It is
            // used only to build the creation form and is released in the finally block whatever
            // path is taken.
            IObjectHolder dictionaryAccessFolder = null;

            IAdvertisingSession advertisingSession = Session as IAdvertisingSession;
            if (advertisingSession != null && advertisingSession.AdvertisingManager != null)
        {
            advertisingSession.AdvertisingManager.ShowAdvertisingForm(this);
        }

            try
            {
                IObjectHolder createdObject;
                bool isVirtualFolder;
                // The dictionary holder, when set, takes priority over the form's own object for
                // the virtual-container test. A virtual container that is not a virtual folder
                // cannot take new objects, so the user is told and creation stops.
                if (this.IsVirtualContainer(this.DictionaryHolder ?? ObjectHolder, out isVirtualFolder))
                {
                    if (isVirtualFolder == false)
                    {
                        MessageBox.Show(Resource.VirtualFolder, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }

                    // Any exception while resolving or opening the real source folder is caught
                    // here and leaves dictionaryAccessFolder null. Creation then continues with
                    // the dictionary holder or the form's object instead.
                    try
                    {
                        // добавить свойства в объект из папки
                        var objectId = OID.Unspecified;
                        // The real source is looked up by the id of whichever holder was tested
                        // above, together with the container attribute's tag, so the lookup
                        // matches the virtual-container check.
                        if (this.DictionaryHolder == null)
                        {
                            objectId = ObjectHolder.Session.ObjectDataManager.VirtualContainersManager.GetRealObjectSourceOID(
                                ObjectHolder.Id,
                                this.ContainerAttribute.Tag);
                        }
                        else
                        {
                            objectId = ObjectHolder.Session.ObjectDataManager.VirtualContainersManager.GetRealObjectSourceOID(
                                this.DictionaryHolder.Id,
                                this.ContainerAttribute.Tag);
                        }

                        // An empty or unspecified id means the virtual folder has no real source
                        // to create into. This return still passes through the finally block,
                        // which has nothing to release at this point.
                        if (DS.OIDExtensions.IsEmptyOrUnspecified(objectId))
                        {
                           MessageBox.Show(Resource.VirtualFolder, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                           return;
                        }

                        // Opening the folder gives a holder owned by this method. It is disposed
                        // in the finally block once the form has been created from it.
                        dictionaryAccessFolder = this.ObjectHolder.Session.OpenObject(objectId);
                    }
                    catch
                    {
                    }
                }

                // Without a form manager no creation form can be built, so the method returns
                // quietly.
                IFormManager formManager = this.FormManager;
                if (formManager == null)
                {
                    return;
                }

                IObjectHolder objectForCreatingForm = null;
                IAttributeDescriptionHolder containerAttribute = this.ContainerAttribute;

                // The target is chosen in priority order: the resolved real folder, then the
                // dictionary holder, then the form's own object. Only the dictionary case switches
                // the container attribute to that holder's Documents attribute.
                if (dictionaryAccessFolder != null)
                {
                    objectForCreatingForm = dictionaryAccessFolder;
                }
                else if (this.DictionaryHolder != null)
                {
                    ////// переопределение контейнера
                    objectForCreatingForm = this.DictionaryHolder;
                    containerAttribute = this.DictionaryHolder.Category[Folder.Attributes.Documents.Tag];
                }
                else
                {
                    objectForCreatingForm = this.ObjectHolder;
                }

                // для словарного папку свойство и вкладка, которые необходимо активировать
                if (containerAttribute == null)
                {
                    // When the dictionary holder's category has no Documents attribute, the form's
                    // own container attribute is used, so CreateNewForm never receives a null
                    // attribute from this method.
                    containerAttribute = this.ContainerAttribute;
                }

                IWindowForm createdForm = formManager.CreateNewForm(objectForCreatingForm,
                                                                    containerAttribute,
                                                                    null,
                                                                    this.GetParentForm,
                                                                    false,
                                                                    out createdObject);
                // If either the form or the new object is missing, nothing is subscribed or
                // tracked, and _CreatedObjectOID keeps its previous value.
                if (createdForm == null || createdObject == null)
                {
                    return;
                }

                // The new holder is prepared before listeners see it. Overrides of
                // _FillNewObjectHolder therefore run before OnOpeningChildForm and before the form
                // is shown.
                this._FillNewObjectHolder(createdObject);

                // The remembered id is read later by DataGridView_RowsAdded to select the new row,
                // and by createdObject_AfterSave when the sender is not an IObjectHolder. A second
                // creation overwrites it.
                this._CreatedObjectOID = createdObject.Id;

                OpeningChildFormEventArgs e = new OpeningChildFormEventArgs(createdForm, createdObject);
                // A listener that sets Cancel only stops the form from being shown by
                // OnCreatingFormShown. The handlers below are still attached and the form is still
                // added to _CreatedForms.
                this.OnOpeningChildForm(e);
                if(e.Cancel == false)
                {
                    this.OnCreatingFormShown(createdForm, createdObject);
                }

                // Событие объекта-словаря - после закрытия формы словарного объекта надо обновлять отображаемый список
                bool isVirtualFolderWatchTiles;
                // The site save and delete handlers are attached only for virtual containers whose
                // creation form is an IDefaultWindowForm. createdForm_OnAfterShutdown detaches
                // them under the same test.
                if(this.IsVirtualContainer(this.DictionaryHolder ?? ObjectHolder, out isVirtualFolderWatchTiles) && createdForm is IDefaultWindowForm)
                {
                    IObjectSite3 objSite = ((IDefaultWindowForm) createdForm).InplaceFormCollectionContainer as IObjectSite3;
                    if (objSite != null)
                    {
                        objSite.AfterSaveCompleted += this.objectSite3_AfterSaveCompleted;
                        objSite.AfterDeleteCompleted += this.objectSite3_AfterDeleteCompleted;
                    }
                }

                // Each of these three subscriptions has a matching unsubscribe in its own handler.
                // The form is kept in _CreatedForms until its shutdown event removes it.
                createdForm.OnAfterShutdown += this.createdForm_OnAfterShutdown;
                createdObject.AfterSave += this.createdObject_AfterSave;
                createdObject.Disposing += this.createdObject_Disposing;
                this._CreatedForms.Add(createdForm);
            }
            finally
            {
                if (dictionaryAccessFolder != null)
                {
                    Disposable.TryDisposeAndClear(ref dictionaryAccessFolder);
                }
            }
        }

        /// <summary>
        /// Marks the new holder's ObjectReaded property as true. Derived forms can override this to
        /// set further properties on the new object before its form appears.
        /// </summary>
        protected virtual void _FillNewObjectHolder(IObjectHolder newObject)
        {
            newObject[ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectReaded].BoolValue = true;
        }

        /// <summary>
        /// Удаление обработчиков событий при удалении объекта
        /// </summary>
        /// <param name="sender">отправитель события</param>
        /// <param name="e">аргументы события</param>
        private void createdObject_Disposing(object sender, EventArgs e)
        {
            // The sender is cast directly, so this handler must only be attached to IObjectHolder
            // instances, as CreateObject does. Detaching both handlers here releases the object's
            // references to this form.
            IObjectHolder obj = (IObjectHolder)sender;
            obj.AfterSave -= this.createdObject_AfterSave;
            obj.Disposing -= this.createdObject_Disposing;
        }

        /// <summary>
        /// событие после сохранения создаваемого объекта
        /// </summary>
        /// <param name="sender">ссылка на сохраняемый объект</param>
        /// <param name="e">параметры события</param>
        private void createdObject_AfterSave(object sender, AfterSaveObjectHolderEventArgs e)
        {
            // The id of the saved object is appended, so with several creation forms open the
            // reference belongs to the object that was actually saved.
            if (this.ContainerByObjectReferences)
            {
                // Using the sender's own id keeps references correct when several creation forms
                // are saved in any order. _CreatedObjectOID is only the fallback when the sender
                // is not a holder.
                IObjectHolder savedObject = sender as IObjectHolder;
                this.DoAppendObjectsReferences(new[] { savedObject != null ? savedObject.Id : this._CreatedObjectOID });
            }

            // When the owning object is itself still new, the whole form is reloaded after the
            // child is saved, not just the list.
            if (ObjectHolder != null && ObjectHolder.IsNew)
            {
                // после создания нового объекта с котейнером дополнительный рефреш текущей формы
                this.Reload();
            }
        }

        /// <summary>
        /// Событие добавления строк в таблицу, отображающую дочерние объекты
        /// </summary>
        /// <param name="sender">отправитель события</param>
        /// <param name="e">аргументы события</param>
        private void DataGridView_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            // _IsNeedSetSelection gates this behaviour. Only the first RowsAdded event after a
            // creation acts, because the remembered id is taken and cleared before the list is
            // reloaded.
            if (this._IsNeedSetSelection)
            {
                DS.OID workId = this._CreatedObjectOID;

                // чтобы не вошли в бесконечный цикл 
                this._CreatedObjectOID = OID.Unspecified;

                // Reloading the control adds rows again and re-enters this handler. On that second
                // entry workId is Unspecified, so selection is not reset again.
                if (!OID.IsEmptyOrUnspecified(workId))
                {
                    _ObjectContainerControl.Selection.ResetSelection();
                    _ObjectContainerControl.Selection.SetSelection(new[] { workId });
                    _ObjectContainerControl.Reload();
                }
            }
        }

        /// <summary>
        /// Действия при создании и показе формы созданного объекта
        /// </summary>
        /// <param name="createdForm">созданная форма</param>
        /// <param name="openedObject">открытый объект</param>
        protected virtual void OnCreatingFormShown(IWindowForm createdForm, IObjectHolder openedObject)
        {
            // Default behaviour only shows the form. Overrides can present it differently, and
            // CreateObject skips this call when a listener cancels the opening event.
            createdForm.Show();
        }

        /// <summary>
        /// действия при обработке события после закрытия дочерней формы
        /// </summary>
        /// <param name="sender">форма, по которой произошло событие</param>
        /// <param name="e">параметры события</param>
        private void createdForm_OnAfterShutdown(object sender, EventArgs e)
        {
            // The sender is cast directly, so this handler must only be attached to IWindowForm
            // instances. The form leaves _CreatedForms here, which ends this form's tracking of
            // it.
            IWindowForm formClosed = (IWindowForm)sender;
            formClosed.OnAfterShutdown -= this.createdForm_OnAfterShutdown;
            this._CreatedForms.Remove(formClosed);

            // второй вызов, так как мог измениться контейнер, т.к. он зависит от атрибута
            bool isVirtualFolderTiles;
            // The site handlers are detached only when the virtual-container test passes now. They
            // were attached only when it passed at creation time, so both sides use the same test.
            if (this.IsVirtualContainer(this.DictionaryHolder ?? ObjectHolder, out isVirtualFolderTiles))
            {
                IDefaultWindowForm defaultForm = formClosed as IDefaultWindowForm;
                if (defaultForm != null)
                {
                    IObjectSite3 objSite = defaultForm.InplaceFormCollectionContainer as IObjectSite3;
                    if (objSite != null)
                    {
                        objSite.AfterSaveCompleted -= this.objectSite3_AfterSaveCompleted;
                        objSite.AfterDeleteCompleted -= this.objectSite3_AfterDeleteCompleted;
                    }
                }

                // Only virtual containers reload the list when a creation form closes. For
                // ordinary containers the list is refreshed through the save handler instead.
                ObjectContainerView.Reload();
            }
        }

        /// <summary>
        /// Refreshes the tree node selected in the browser form, when the view is hosted in one, so
        /// the tree reflects the change. It then reloads the container view unconditionally.
        /// </summary>
        private void _ReloadVirtualContainer()
        {
            if (ViewSite != null)
            {
                var browserForm = ViewSite.ContextForm as IBrowserForm;
                if (browserForm != null)
                {
                    IBasicTreeNode node = browserForm.ObjectsTree.SelectedNode as BasicTreeNode;
                    if (node != null)
                    {
                        node.Refresh();
                    }
                }
            }

            ObjectContainerView.Reload();
        }

        /// <summary>
        /// действия при обработке события после сохранения объекта справочника из папки свойства (представление доходящей до папки при создании объекта)
        /// обновим список объектов в папке
        /// </summary>
        private void objectSite3_AfterSaveCompleted(object sender, EventArgs e)
        {
            _ReloadVirtualContainer();
            // Detaching after the first completed save makes this reload run once per creation
            // form. The delete handler stays attached until the form shuts down.
            var objSite = sender as IObjectSite2;
            if(objSite != null)
            {
                objSite.AfterSaveCompleted -= this.objectSite3_AfterSaveCompleted;
            }
        }

        /// <summary>
        /// Поиск действия по указанному имени в коллекции действий (ActionManager)
        /// </summary>
        /// <param name="name">имя действия</param>
        /// <returns>действие или null, если действие с таким именем не найдено</returns>
        private IAction _FindActionByName(string name)
        {
            // Returns null when no action manager exists. This lets callers treat a missing
            // manager the same as an unknown action name.
            if (_ActionManager == null)
            {
                return null;
            }
            return _ActionManager.FindAction(name);
        }

        /// <summary>
        /// Same lookup as _FindActionByName but returns the FUIS action type, and also returns null
        /// when there is no action manager.
        /// </summary>
        private Dravodor.FUIS.Action _FindFUISActionByName(string name)
        {
            if(_ActionManager == null)
            {
                return null;
            }
            return _ActionManager.FindFUISAction(name);
        }

        /// <summary>
        /// Action обновление состояния кнопок действий
        /// </summary>
        protected override void UpdateActionsButtons()
        {
            base.UpdateActionsButtons();

            // These constants name the actions looked up below. Create, delete, search, preview,
            // open, move-to-folder and the adjust-view menu are required. Choose-selected, append
            // and copy are optional and are null-checked where used.
            const string createObjectName = InplaceForm.Actions.CreateObject;
            const string deleteReferencesObjectName = InplaceForm.Actions.DeleteObjectsReferences;
            const string appendReferencesObjectName = InplaceForm.Actions.AppendReferences;
            const string openObjectsActionName = InplaceForm.Actions.OpenObjects;
            const string chooseSelectedObjectsActionName = InplaceForm.Actions.ChooseSelectedObjects;
            const string searchObjectsActionName = InplaceForm.Actions.Search;
            const string moveToFolderObjectsActionName = InplaceForm.Actions.MoveToFolder;
            const string previewObjectActionName = InplaceForm.Actions.PreviewManageButton;
            const string ActionCopyObjectOnToTableActionName = InplaceForm.Actions.CopyObjects;

            IAction actionOpenObject = this._FindActionByName(openObjectsActionName);
            IAction actionDeleteObjectsReferences = this._FindActionByName(deleteReferencesObjectName);
            IAction actionAppendReferences = this._FindActionByName(appendReferencesObjectName);
            IAction actionCreateObject = this._FindActionByName(createObjectName);
            IAction actionChooseSelectedObjects = this._FindActionByName(chooseSelectedObjectsActionName);
            IAction actionSearchObjects = this._FindActionByName(searchObjectsActionName);
            IAction actionMoveToFolder = this._FindActionByName(moveToFolderObjectsActionName);
            IAction actionPreviewObject = this._FindActionByName(previewObjectActionName);
            IAction actionCopyObjectOnToTable = this._FindActionByName(ActionCopyObjectOnToTableActionName);

            // If any required action is missing, no button state is changed at all, not even for
            // the optional actions.
            if (actionCreateObject == null || actionDeleteObjectsReferences == null || actionSearchObjects == null ||
                actionPreviewObject == null || actionOpenObject == null || this._ActionAdjustViewMenu == null || actionMoveToFolder == null)
            {
                return;
            }
            
            // Для кнопок опрерирующих выделенными объектами активность зависит от наличия выделения
            if (actionChooseSelectedObjects != null)
            {
                // GetFirstSelectedIndex returns -1 when nothing is selected, so choosing is
                // enabled only with at least one selected row. It is shown only when the hosting
                // container's FormContext includes the SelectionProvider flag, and hidden when
                // there is no container.
                actionChooseSelectedObjects.Enabled = !(this.GetFirstSelectedIndex() == -1);
                if (this.InplaceFormCollectionContainer != null)
                {
                    actionChooseSelectedObjects.Visible = (this.InplaceFormCollectionContainer.FormContext & FormContext.SelectionProvider) != 0;
                }
                else
                {
                    actionChooseSelectedObjects.Visible = false;
                }
            }

            // A read-only form disables the editing actions and returns early. The later
            // visibility, administrator and selection rules are then not applied, so those actions
            // keep whatever visibility they had.
            if (this.ReadOnly)
            {
                actionCreateObject.Enabled = false;
                actionDeleteObjectsReferences.Enabled = false;
                if (actionAppendReferences != null)
                {
                    actionAppendReferences.Enabled = false;
                }

                return;
            }

            if (actionMoveToFolder != null && this.ObjectHolder != null)
            {
                // Moving to a folder is offered only when the form's object is, or inherits from,
                // a folder, a messages folder or a dictionary category.
                actionMoveToFolder.Visible = (this.ObjectHolder.Category.IsOrInheritedFrom(Folder.Category.OID)
                                              || this.ObjectHolder.Category.IsOrInheritedFrom(MessagesFolder.Category.OID)
                                              || this.ObjectHolder.Category.IsOrInheritedFrom(Dictionary.Category.OID));
            }

            // These enable values are provisional. Delete and move-to-folder are reassigned from
            // the selection state further down, and the search action's final state comes from the
            // view-site check.
            actionCreateObject.Enabled = true;
            actionDeleteObjectsReferences.Enabled = true;

            // для автоприсоединений скрыть удаление 
            actionDeleteObjectsReferences.Visible = !this._ShowAutoLinks && this._CanDelete;

            actionSearchObjects.Enabled = (!IsNew);
            actionPreviewObject.Enabled = (!IsNew);

            if (this.ObjectHolder != null)
            {
                // IsUserInGroups is given a single group and returns one result per group, so
                // element zero answers whether the user is an administrator.
                if (this.ObjectHolder.Session.IsUserInGroups(new[] { Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID })[0])
                {
                    // Администратор видит все
                    if (this._ToolStripItemCreateNewGeneralView != null)
                    {
                        this._ToolStripItemCreateNewGeneralView.Visible = true;
                    }

                    if (this._ToolStripItemDeleteUserViews != null)
                    {
                        this._ToolStripItemDeleteUserViews.Visible = true;
                        this._ToolStripItemDeleteUserViews.Enabled = true;
                    }

                    if (this._ToolStripItemDeleteActiveView != null)
                    {
                        // Administrators may delete the active view whenever the form is not new
                        // and view information exists. Other users may delete it only when it is a
                        // user view.
                        this._ToolStripItemDeleteActiveView.Enabled = !this.IsNew && this._ViewInformation != null;
                    }

                    if (actionCopyObjectOnToTable != null)
                    {
                        actionCopyObjectOnToTable.Visible = true;
                    }
                }
                else
                {
                    if (this._ToolStripItemDeleteActiveView != null)
                    {
                        this._ToolStripItemDeleteActiveView.Enabled = !this.IsNew &&
                                                                      this._ViewInformation != null &&
                                                                      this._ViewInformation.ViewDescriptor != null &&
                                                                      this._ViewInformation.ViewDescriptor.UserView;
                    }

                    if (this._ToolStripItemDeleteUserViews != null)
                    {
                        this._ToolStripItemDeleteUserViews.Visible = false;
                    }

                    if (this._ToolStripItemCreateNewGeneralView != null)
                    {
                        this._ToolStripItemCreateNewGeneralView.Visible = false;
                    }

                    if (actionCopyObjectOnToTable != null)
                    {
                        actionCopyObjectOnToTable.Visible = false;
                    }
                }
            }

            // Selection is read from the container control. Delete and move-to-folder also need
            // the preview pane to be hidden, so with a preview open both stay disabled even when
            // rows are selected.
            bool isObjectSelection = !(this._ObjectContainerControl.Selection.GetFirstSelectedIndex() == -1);
            actionOpenObject.Enabled = isObjectSelection;                    
            actionDeleteObjectsReferences.Enabled = actionMoveToFolder.Enabled = isObjectSelection && !this._ObjectContainerControl.FormPreviewVisible;
            // Search is enabled only when the view site supports IViewSite2, regardless of whether
            // the object is new.
            actionSearchObjects.Enabled = this.ViewSite is IViewSite2;
            this._ActionAdjustViewMenu.Enabled = !this.IsNew;

            // The adjust-view menu is handed to the filter info control as its split button only
            // while that control is not yet initialized.
            if (this._ViewsFilterInfoControl != null && !this._ViewsFilterInfoControl.IsInitialized)
            {
                this._ViewsFilterInfoControl.SplitButton = this._ActionAdjustViewMenu;
            }

            // The report action is optional. Its visibility comes from the cached report check,
            // which also hides it in selection mode.
            IAction ActionReportPrint = this._FindActionByName(ActionObjectContainerReportPrintName);
            if (ActionReportPrint != null)
            {
                ActionReportPrint.Visible = this._IsReportButtonVisible();
            }

            // These checks can only hide the create and delete actions. An action already hidden,
            // for example by _UpdateActionsVisibility, is never made visible here.
            if (actionCreateObject.Visible)
            {
                actionCreateObject.Visible = this._IsCreateButtonVisible();
            }

            if (actionDeleteObjectsReferences.Visible)
            {
                actionDeleteObjectsReferences.Visible = this._IsDeleteButtonVisible();
            }
        }

        /// <summary>
        /// Определяет доступность кнопки создания новых объектов
        /// </summary>
        /// <returns></returns>
        private bool _IsCreateButtonVisible()
        {
            // With no object there are no access settings to read, so the button is allowed and
            // nothing is cached yet.
            if (this.ObjectHolder == null)
            {
                return true;
            }

            // The result is computed on the first call that has an object and stored in
            // isCreateButtonVisible. Later calls return the stored value without asking the
            // session again.
            if (!this.isCreateButtonVisible.HasValue)
            {
                bool result = true;

                // Members of the blocked-commands access group skip the check entirely and keep
                // the button. For others, a missing or non-existent settings property also leaves
                // the result true.
                if (!this.ObjectHolder.Session.IsUserInGroups(new[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.AccessToCommands.Schema.Objects.AccessToBlockedCommandsGroupOID })[0])
                {
                    IObjectPropertyHolder settingsProperty = this.ObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.AccessToCommands.Schema.Attributes.SettingAccessToFolderCommands.Tag];
                    if (settingsProperty != null && settingsProperty.Exists)
                    {
                        // The stored integer is read as a flags value. For example, if
                        // BlockedCreatingDocuments is set and the container attribute is
                        // Documents, the result is false; a Folders container is blocked only by
                        // BlockedCreatingSubfolders, and any other container attribute keeps the
                        // button.
                        AccessToCommandsEnum accessCommandSettings = (AccessToCommandsEnum)settingsProperty.IntValue;

                        var attributeForCreatingInContainerTag = this.ContainerAttribute.Tag;

                        if (PropertyTag.Equals(attributeForCreatingInContainerTag, Folder.Attributes.Documents.Tag))
                        {
                            if ((accessCommandSettings & AccessToCommandsEnum.BlockedCreatingDocuments) != 0)
                            {
                                result = false;
                            }
                        }

                        if (PropertyTag.Equals(attributeForCreatingInContainerTag, Folder.Attributes.Folders.Tag))
                        {
                            if ((accessCommandSettings & AccessToCommandsEnum.BlockedCreatingSubfolders) != 0)
                            {
                                result = false;
                            }
                        }
                    }
                }

                this.isCreateButtonVisible = result;
            }

            return this.isCreateButtonVisible.Value;
        }

        /// <summary>
        /// Определяет доступность кнопки удаления объектов
        /// </summary>
        /// <returns></returns>
        private bool _IsDeleteButtonVisible()
        {
            // Mirrors _IsCreateButtonVisible: with no object, true is returned without caching.
            if (this.ObjectHolder == null)
            {
                return true;
            }

            if (!this.isDeleteButtonVisible.HasValue)
            {
                bool result = true;

                // Only a Documents container can hide deletion, and only when
                // BlockedDeletingDocuments is set. A Folders container or any other attribute
                // always keeps the delete button, unless the user's group or the settings property
                // settles it first.
                if (!this.ObjectHolder.Session.IsUserInGroups(new[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.AccessToCommands.Schema.Objects.AccessToBlockedCommandsGroupOID })[0])
                {
                    IObjectPropertyHolder settingsProperty = this.ObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.AccessToCommands.Schema.Attributes.SettingAccessToFolderCommands.Tag];
                    if (settingsProperty != null && settingsProperty.Exists)
                    {
                        AccessToCommandsEnum accessCommandSettings = (AccessToCommandsEnum)settingsProperty.IntValue;

                        var attributeForCreatingInContainerTag = this.ContainerAttribute.Tag;

                        if (PropertyTag.Equals(attributeForCreatingInContainerTag, Folder.Attributes.Documents.Tag))
                        {
                            if ((accessCommandSettings & AccessToCommandsEnum.BlockedDeletingDocuments) != 0)
                            {
                                result = false;
                            }
                        }
                    }
                }

                this.isDeleteButtonVisible = result;
            }

            return this.isDeleteButtonVisible.Value;
        }

        private bool _IsReportButtonVisible()
        {
            // Unlike the create and delete checks, this result is cached even when there is no
            // object or category, in which case false is stored.
            if (!this.isReportButtonVisible.HasValue)
            {
                var result = false;

                // Кнопка видима, если категория объекта наследуется от категории объектов с отчетами
                // и форма не находится в режиме выбора.
                if (this.ObjectHolder != null && this.ObjectHolder.Category != null)
                {
                    // Any selection mode other than None hides the report button, even for
                    // categories that inherit from the reports category.
                    var isSelection = this.SelectionMode != SelectionModeEnum.None;
                    result = this.ObjectHolder.Category.IsOrInheritedFrom(ObjectWithReports.Category.OID) && !isSelection;
                }

                this.isReportButtonVisible = result;
            }

            return this.isReportButtonVisible.Value;
        }

        /// <summary>
        /// Признак запрета удаления.
        /// </summary>
        protected virtual bool _DeleteNotAllowed
        {
            // Derived forms override this to forbid deletion. It is checked before the
            // virtual-container test in _CanDelete.
            get { return false; }
        }

        /// <summary>
        /// Проверка разрешения действия.
        /// </summary>
        private bool _CanDelete
        {
            get
            {
                if (this._DeleteNotAllowed)
                {
                    return false;
                }

                var isVirtual = false;
                var isVirtualFolder = false;
                // Uses the overload with two out values. Deletion is refused only when the holder
                // is a virtual container and also a virtual folder; for example, a virtual
                // container that is not a folder still allows deletion.
                return !(this.IsVirtualContainer(this.DictionaryHolder ?? ObjectHolder, out isVirtual, out isVirtualFolder) && isVirtualFolder);
            }
        }

        /// <summary>
        /// Обновление видимости Действий в зависимости от контекста
        /// </summary>
        /// <param name="containerByObjectReferences"></param>
        /// <param name="isObjectCreationInContainerAllowed"></param>
        protected virtual void _UpdateActionsVisibility(bool containerByObjectReferences,
                                                        bool isObjectCreationInContainerAllowed)
        {
            // Calls from other threads are re-invoked on the control's thread with the same
            // arguments, and the original call returns without touching the actions.
            if(InvokeRequired)
            {
                SynchronizeInvoker.Invoke(this, delegate { _UpdateActionsVisibility(containerByObjectReferences, isObjectCreationInContainerAllowed); });
                return;
            }
            IAction actionDeleteObjectsReferences = this._FindActionByName(InplaceForm.Actions.DeleteObjectsReferences);
            IAction actionAppendReferences = this._FindActionByName(InplaceForm.Actions.AppendReferences);
            IAction actionCreateObject = this._FindActionByName(InplaceForm.Actions.CreateObject);

            // для автоприсоединений скрыть удаление 
            var showDelete = !this._ShowAutoLinks && this._CanDelete;

            if (actionCreateObject != null)
            {
                // Create is shown only when the caller allows creation and the access settings do
                // not block it. Unlike UpdateActionsButtons, this can make a hidden action visible
                // again.
                actionCreateObject.Visible = isObjectCreationInContainerAllowed && this._IsCreateButtonVisible();
            }

            if (actionAppendReferences != null)
            {
                // Appending references is offered exactly when the container is built from object
                // references.
                actionAppendReferences.Visible = containerByObjectReferences;
            }

            if (actionDeleteObjectsReferences != null)
            {
                // Uses the same auto-link and _CanDelete rule as UpdateActionsButtons, combined
                // with the cached delete-access check.
                actionDeleteObjectsReferences.Visible = showDelete && this._IsDeleteButtonVisible();
            }
        }

        /// <summary>
        /// Признак возможности создания объектов в контейнере
        /// </summary>
        public bool IsObjectCreationInContainerAllowed
        {
            get
            {
                // Without an object, creation is reported as allowed, matching the visibility
                // checks.
                if (ObjectHolder == null)
                {
                    return true;
                }

                bool isVirtualFolder;
                // A virtual container that is not a virtual folder refuses creation. This is the
                // same case in which CreateObject shows the virtual-folder message.
                if (this.IsVirtualContainer(this.DictionaryHolder ?? ObjectHolder, out isVirtualFolder) && !isVirtualFolder)
                {
                    // если это не папка и в нее нельзя создавать подпапки - то создание запрещено
                    return false;
                }

                // Any non-null array from the helper counts as allowed, including an empty one.
                // Only a null result refuses creation.
                return this.AvailableCategoriesForCreate != null;
            }
        }

        private DS.OID[] AvailableCategoriesForCreate
        {
            get
            {
                // The result is recomputed by the helper on every read from the object, the
                // dictionary holder and the container attribute; nothing is cached here.
                return ObjectContainerHelper.GetAvailableCategoriesForCreate(this.ObjectHolder, this.DictionaryHolder, this.ContainerAttribute);
            }
        }

        /// <summary>
        /// Обновление надписи количества отображаемых объектов (внизу окна) и подсказки кнопке ActionRefreshList
        /// </summary>
        private void _UpdateStatusStrip()
        {
            // Calls from other threads are re-invoked on the control's thread, and the original
            // call returns.
            if(this.InvokeRequired)
            {
                SynchronizeInvoker.Invoke(this, delegate { this._UpdateStatusStrip(); });
                return;
            }
            string helpUrl = null;
            IToolStripProvider2 toolStripProvider = null;
            try
            {
                // Early returns here leave toolStripProvider null, so the finally block leaves any
                // existing help link alone.
                if (ViewSite == null)
                {
                    return;
                }
                toolStripProvider = this.ViewSite.ContextForm as Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.IToolStripProvider2;
                if (toolStripProvider == null)
                {
                    return;
                }

                int totalRows = 0;
                int selectedRows = 0;
                string statusText = null;
                // Without a loaded container both counts stay zero, and the status shows a total
                // of zero.
                if (this._ObjectContainerControl.ObjectContainer != null)
                {
                    totalRows = this._ObjectContainerControl.ObjectContainer.Count;
                    selectedRows = this._ObjectContainerControl.Selection.GetSelectedRowCount();
                }
                
                // Zero or one selected row shows only the total. For example, 25 rows with 3
                // selected uses the combined format with 25 and 3, while 25 rows with 1 selected
                // shows just 25.
                if (selectedRows <= 1)
                {
                    statusText = string.Format(Resource.TotalItemsCount, totalRows);                        
                }
                else
                {
                    // Если выделено больше одного объекта, выводим также количество выделеных объектов
                    statusText = string.Format(Resource.TotalAndSelectedItemsCount, totalRows, selectedRows);
                }

                if (InplaceFormCollectionContainer != null && InplaceFormCollectionContainer.ActiveFormInfo != null)
                {
                    var formInfoOnlineHelp = InplaceFormCollectionContainer.ActiveFormInfo as IFormInfoOnlineHelp;
                    if (formInfoOnlineHelp != null && (string.IsNullOrWhiteSpace(formInfoOnlineHelp.URL) == false))
                    {
                        helpUrl = formInfoOnlineHelp.URL;
                    }
                }
                toolStripProvider.StatusText = statusText;
                // The provider is remembered so that _RemoveFromStatusStrip can clear the same
                // status text later.
                this._ToolStripProvider2 = toolStripProvider;
            }
            finally
            {
                // Once a provider was found, the help link is always reset here. It is set from
                // the active form's non-blank help URL and cleared otherwise, including when an
                // exception stops the status update before a URL is read.
                if (toolStripProvider != null)
                {
                    if (!string.IsNullOrWhiteSpace(helpUrl))
                    {
                        toolStripProvider.HelpLinkText = Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.Resource.ClickForHelp;
                        toolStripProvider.HelpLinkURL = helpUrl;
                    }
                    else
                    {
                        toolStripProvider.HelpLinkText = null;
                        toolStripProvider.HelpLinkURL = null;
                    }                   
                }
                
            }            
        }

        /// <summary>
        /// Удаление количества отображаемых объектов (внизу окна) и подсказки кнопке ActionRefreshList
        /// </summary>
        private void _RemoveFromStatusStrip()
        {
            // Does nothing until _UpdateStatusStrip has stored a provider. Only the status text is
            // cleared; the help link text and URL are left as they were.
            if (this._ToolStripProvider2 == null)
            {
                return;
            }

            this._ToolStripProvider2.StatusText = null;
        }
    }
}
