/*
 * Customizes the inherited in-place object container so that it lists the executors of a route
 * point. The columns show each object's category, display name and department, sorted by name. Two
 * custom actions add users through a multi-select picker or remove the selected rows, and
 * ActionPerform routes the two action names to their handlers. Each handler writes to the server
 * when the route point already exists, and otherwise changes the in-memory object holder and
 * reloads the view. The button-state overrides hide most inherited reference, search and view
 * actions, and lock adding and removing once a stored point has started, is active or has
 * finished.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DS;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentForm;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.HumanResources;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using System.ComponentModel;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using RoutePoint = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint;
using SortOrder = System.Windows.Forms.SortOrder;

namespace Dravodor.JalmeZo.EDMS.Plugins.Routes.AccompliceInplaceForm
{
    partial class CollaboratorsInplaceForm
    {
        #region Определение групп действий формы пользовательского коллектива
        /// <summary>
        /// Unique action name checked by ActionPerform and UpdateActionsButtons; the same constant
        /// is registered in CollaboratorsInplaceFormInfo.ActionInfos, so changing the value in one
        /// place alone disconnects the menu item from its handler.
        /// </summary>
        public static string ActionAddCollaboratorsName = "ActionAddCollaborators";

        //для удаления пользователей
        public static string ActionDeleteCollaboratorsName = "ActionDeleteCollaborators";
        #endregion

        #region Переопределяемые свойства

        protected override string FormText
        {
            get { return Resources.CollaboratorsText; }
        }

        /// <summary>
        /// The getter always returns the fixed users icon; a value passed to the setter goes to the
        /// base but is never read back through this property.
        /// </summary>
        public override System.Drawing.Icon FormIcon
        {
            get
            {
                return global::Dravodor.JalmeZo.EDMS.Plugins.Routes.Resources.IconUsers;
            }
            set
            {
                base.FormIcon = value;
            }
        }

        /// <summary>
        /// Атрибут контейнера - исполнители точки маршрута
        /// </summary>
        public override IAttributeDescriptionHolder ContainerAttribute
        {
            // Returns null when there is no holder; the add and remove handlers read its Tag
            // directly, so they rely on a holder whose category defines the Executors attribute.
            get
            {
                if (ObjectHolder == null)
                    return null;

                return ObjectHolder.Category[RoutePoint.Attributes.Executors.Tag];
            }
        }
        #endregion

        #region Переопределяемые методы
        protected override string DeleteObjectsMessageBoxText
        {
            get
            {
                return Resources.RemoveCollaboratorsText;
            }
        }

        /// <summary>
        /// The body is empty, so the inherited deletion of selected objects does nothing on this
        /// form; rows are removed through the ActionDeleteCollaborators action instead.
        /// </summary>
        public override void DeleteSelectedObjects()
        {
        }

        /// <summary>
        /// Выполнение действия по его уникальному имени
        /// </summary>
        public override void ActionPerform(string actionUniqueName)
        {
            // The base runs first for every name, so inherited actions keep working; the two
            // custom names are then dispatched, and any other name ends after the base call.
            base.ActionPerform(actionUniqueName);

            if (actionUniqueName == ActionAddCollaboratorsName)
            {
                _ActionAddCollaborators_Perform();
                return;
            }

            if (actionUniqueName == ActionDeleteCollaboratorsName)
            {
                _ActionDeleteCollaborators_Perform();
                return;
            }
        }

        /// <summary>
        /// Контекстное меню контейнера не отображается
        /// </summary>
        protected override void ObjectContainerContextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            // Cancelling the Opening event keeps the container's context menu from ever showing,
            // so actions are reached only through the form's menu and toolbar.
            e.Cancel = true;
        }
        #endregion

        protected override void OnAfterColumnsLoad(System.EventArgs e)
        {
            base.OnAfterColumnsLoad(e);

            // Runs after the base has loaded its columns and replaces them, because
            // _InitializeColumns clears the collection first.
            _InitializeColumns();
        }

        private void _InitializeColumns()
        {
            ObjectContainerView.Columns.Clear();

            // Fills the cached category descriptions that the three indexers below read.
            _LoadCategory();

            // Column order matters: index 0 is the category OID, 1 is the display name and 2 is
            // the employee department; the Sort call below refers to index 1.
            ObjectContainerView.Columns.Add(_CategorySystem[Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID], typeof(DataGridViewTextBoxColumn));
            
            ObjectContainerView.Columns.Add(_CategoryObject[Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName], typeof(DataGridViewTextBoxColumn)).DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            ObjectContainerView.Columns.Add(_CategoryUser["Department"], typeof(DataGridViewTextBoxColumn)).DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            // Sorts ascending by Columns[1], the display name column added second, so executors
            // are listed alphabetically by name.
            ObjectContainerView.Sort(new IDataGridViewFieldSettings[]{ObjectContainerView.Columns[1]}, new SortOrder[]{SortOrder.Ascending});
        }

        #region Событие возникающее при запуске процедуры открытия формы
        /// <summary>
        /// Событие возникающее при запуске процедуры открытия формы
        /// Выполнение инициализации действий с объектом
        /// </summary>
        protected override void InitializeActionsButtons()
        {
            // After the base creates the buttons, the append-references, delete-references and
            // create-object actions are hidden and open-objects is enabled;
            // _UpdateActionsVisibility and UpdateActionsButtons reapply the same settings, so they
            // hold after those refreshes too.
            base.InitializeActionsButtons();

            IAction appendAction = _FindActionByName(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.InplaceForm.Actions.AppendReferences);
            if (appendAction != null)
            {
                appendAction.Visible = false;
            }
            IAction deleteAction = _FindActionByName(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.InplaceForm.Actions.DeleteObjectsReferences);
            if (deleteAction != null)
            {
                deleteAction.Visible = false;
            }
            IAction isAccessedButtons = _FindActionByName(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.InplaceForm.Actions.OpenObjects);
            if (isAccessedButtons != null)
            {
                isAccessedButtons.Enabled = true;
            }
            IAction menuCreateObject = _FindActionByName(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.InplaceForm.Actions.CreateObject);
            if (menuCreateObject != null)
            {
                menuCreateObject.Visible = false;
            }
        }

        private IAction _FindActionByName(string name)
        {
            // Returns null when no action manager exists yet, which is why every caller checks the
            // result before using it.
            if(_ActionManager == null)
                return null;

            return _ActionManager.FindAction(name);            
        }

        #endregion

        /// <summary>
        /// Обновление видимости действий формы
        /// </summary>
        protected override void _UpdateActionsVisibility(bool containerByObjectReferences, bool isObjectCreationInContainerAllowed)
        {
            // Runs the base first, so its visibility decisions are then overwritten with the same
            // hide and enable settings as in InitializeActionsButtons.
            base._UpdateActionsVisibility(containerByObjectReferences, isObjectCreationInContainerAllowed);

            IAction appendReferencesAction = _FindActionByName(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.InplaceForm.Actions.AppendReferences);
            if (appendReferencesAction != null)
            {
                appendReferencesAction.Visible = false;
            }
            IAction deleteReferencesAction = _FindActionByName(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.InplaceForm.Actions.DeleteObjectsReferences);
            if (deleteReferencesAction != null)
            {
                deleteReferencesAction.Visible = false;
            }
            IAction openObjectsAction = _FindActionByName(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.InplaceForm.Actions.OpenObjects);
            if (openObjectsAction != null)
            {
                openObjectsAction.Enabled = true;
            }
            IAction createObjectAction = _FindActionByName(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.InplaceForm.Actions.CreateObject);
            if (createObjectAction != null)
            {
                createObjectAction.Visible = false;
            }
        }

        #region Обработчики событий для кнопок действий группы "Пользовательский коллектив"
        /// <summary>
        /// Выполнение действия для удаления выделенных элементов
        /// </summary>
        private void _ActionDeleteCollaborators_Perform()
        {
            // Collects the OID of every selected row by walking the selection from the first index
            // until the next index is negative; with nothing selected the list stays empty.
            List<OID> indexDeleteUser = new List<OID>();

            int selectedIndex = _ObjectContainerControl.Selection.GetFirstSelectedIndex();
            while (selectedIndex >= 0)
            {
                indexDeleteUser.Add(_ObjectContainerControl.Selection.GetObjectOID(selectedIndex));

                selectedIndex = _ObjectContainerControl.Selection.GetNextSelectedIndex(selectedIndex);
            }

            // For a point already stored on the server, the executors are removed there directly;
            // for a new point only the holder loses them, so the view is reloaded and the form is
            // flagged dirty so the change is saved later.
            if(ObjectHolder.Session.ObjectDataManager.GetExistance(ObjectHolder.Id))
            {
                //Удаляем из точки свойство "Исполнители"
                ObjectHolder.Session.ObjectDataManager.RemoveChildren(ObjectHolder.Id, ContainerAttribute.Tag, indexDeleteUser.ToArray());
            }
            else
            {
                //Удаляем из текущей коллекции согласующих ИФ СОГЛАСОВАНИЯ согласующих
                ObjectHolder.RemoveObjects(ContainerAttribute, indexDeleteUser.ToArray());

                _ObjectContainerControl.Reload();

                RaiseDirtyChanged(EventArgs.Empty);
            }
        }
        #endregion

        protected override void UpdateActionsButtons()
        {
            // All actions are looked up before the base call so that the hiding below can be
            // applied after it.
            IAction menuAddCollaborators = _FindActionByName(ActionAddCollaboratorsName);
            IAction menuDeleteCollaborators = _FindActionByName(ActionDeleteCollaboratorsName);
            IAction menuAppendObjectsReferences = _FindActionByName(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.InplaceForm.Actions.AppendReferences);
            IAction menuDeleteObjectsReferences = _FindActionByName(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.InplaceForm.Actions.DeleteObjectsReferences);
            IAction menuActionManageVirtuality = _FindActionByName(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.InplaceForm.Actions.ManageVirtuality);
            IAction menuActionPreviewManage = _FindActionByName(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.InplaceForm.Actions.PreviewManageButton);
            IAction menuActionSearchPanelVisible = _FindActionByName(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.InplaceForm.Actions.Search);
            IAction menuActionOpenObjects = _FindActionByName(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.InplaceForm.Actions.OpenObjects);
            IAction menuActionCreateObject = _FindActionByName(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.InplaceForm.Actions.CreateObject);

            if(menuAddCollaborators != null)
            {
                menuAddCollaborators.Enabled = true;
            }

            if(menuDeleteCollaborators != null)
            {
                //Блокируем доступ к управлению списком согласования, 
                //если в нем не выделен хоть один пользователь(выделены хоть все ячейки для какого-либо пользователя)
                menuDeleteCollaborators.Enabled = _ObjectContainerControl.Selection.GetFirstSelectedIndex() >= 0;
            }

            // A new point can always be edited; for a stored point the executor list is locked
            // once it has a start date, is active or has a finish date, which overrides the
            // enabling above.
            if (!ObjectHolder.IsNew)
            {
                if (IsPointWasStarted || IsPointActive || IsPointClosed)
                {
                    if (menuAddCollaborators != null)
                        menuAddCollaborators.Enabled = false;
                    if (menuDeleteCollaborators != null)
                        menuDeleteCollaborators.Enabled = false;
                }
            }

            // The base runs after the custom enable states and before the hiding, so the inherited
            // reference, virtuality, preview, search, view-adjust and create actions end up
            // hidden, and open-objects enabled, whatever the base set.
            base.UpdateActionsButtons();

            //Скрытие элементов действия главного меню
            if (menuAppendObjectsReferences != null)
                menuAppendObjectsReferences.Visible = false;
            if (menuDeleteObjectsReferences != null)
                menuDeleteObjectsReferences.Visible = false;
            if(menuActionManageVirtuality != null)
                menuActionManageVirtuality.Visible = false;
            if(menuActionPreviewManage != null)
                menuActionPreviewManage.Visible = false;
            if(menuActionSearchPanelVisible != null)
                menuActionSearchPanelVisible.Visible = false;
            if(_ActionAdjustViewMenu != null)
                _ActionAdjustViewMenu.Visible = false;
            if (menuActionOpenObjects != null)
                menuActionOpenObjects.Enabled = true;            
            if (menuActionCreateObject != null)
                menuActionCreateObject.Visible = false;
        }

        #region Скрытие панели поиска
        /// <summary>
        /// Holds the visibility last requested by callers, while the real search panel is kept
        /// hidden.
        /// </summary>
        private bool _BaseSearchPanelVisible;

        public override bool SearchPanelVisible
        {
            get
            {
                return _BaseSearchPanelVisible;
            }

            set
            {
                // The getter returns the requested value so callers see their own setting, but
                // base.SearchPanelVisible is always set to false, so the panel never appears.
                _BaseSearchPanelVisible = value;
                base.SearchPanelVisible = false;
            }
        }
        #endregion

        /// <summary>
        /// Условие выполнения точки является активным
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool IsPointActive
        {
            get
            {
                // Throws when there is no holder; a category without the Active attribute and a
                // property with no value both count as not active.
                if (ObjectHolder == null)
                    throw new InvalidOperationException();

                var activeProperty = ObjectHolder[RoutePoint.Attributes.Active.Tag];
                if (activeProperty.Attribute == null)
                    return false;
                if (!activeProperty.Exists)
                    return false;

                return activeProperty.BoolValue;
            }
        }

        /// <summary>
        /// Условие завершенности точки
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool IsPointClosed
        {
            get
            {
                if (ObjectHolder == null)
                    throw new InvalidOperationException();

                return DateFinish.HasValue;
            }
        }

        /// <summary>
        /// Дата завершения точки
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual DateTime? DateFinish
        {
            get
            {
                if (ObjectHolder == null)
                    throw new InvalidOperationException();

                // Returns the finish date converted to local time, or null when the category lacks
                // the attribute or the property has no value; IsPointClosed reads null as not
                // finished.
                var dateStart = ObjectHolder[RoutePoint.Attributes.FinishDate.Tag];

                if (dateStart.Attribute == null)
                    return null;

                return dateStart.Exists ? (DateTime?)(dateStart.DateValue.ToLocalTime()) : null;
            }
        }

        /// <summary>
        /// Запущен ли маршрут
        /// </summary>
        public bool IsPointWasStarted
        {
            get
            {
                // Started means the start-date property has a value; when the category has no such
                // attribute, the point counts as not started.
                IObjectPropertyHolder startDateProperty = ObjectHolder[Route.Attributes.StartDate.Tag];

                if (startDateProperty.Attribute == null)
                    return false;

                return startDateProperty.Exists;
            }
        }

        /// <summary>
        /// Обработчик события выбора пользователей для добавления их в список
        /// </summary>
        void _ActionAddCollaborators_Perform()
        {
            #region Описание формы выбора пользователей
            // The selection form is configured from the holder's Recipients attribute rather than
            // from ContainerAttribute; if the category lacks that attribute, no picker is shown
            // and nothing changes.
            IObjectPropertyHolder recipientProperty = ObjectHolder[Reminder.Attributes.Recipients.Tag];

            IAttributeDescriptionHolder attribute = recipientProperty.Attribute;

            if (attribute == null)
                return;

            // создать пакет данных для работы с выбором объекта
            ObjectModelSelectionFormHelper objectsSelectionFormHelper =
            new ObjectModelSelectionFormHelper(attribute)
            {
                SelectionMode = SelectionModeEnum.MultiSelect
            };

            // Values the recipient property already holds are preselected in the picker, and the
            // choices come from the user dictionary.
            if (recipientProperty.Exists)
                objectsSelectionFormHelper.SelectedOIDs = recipientProperty.OIDs;

            objectsSelectionFormHelper.DictionaryOID = UserDictionary.OID;
            
            // A group filter is applied only when one is set, otherwise all users of the
            // dictionary are offered.
            // (this object model's selection helper has no UserGroup: the filter is set on its window)
            if(!OIDExtensions.IsEmptyOrUnspecified(UserGroupFilter))
                objectsSelectionFormHelper.OnBeforeSelectionFormShow += (s, e) =>
                {
                    // The sender is the selection window; the group filter is set only if that
                    // window supports group filtering, otherwise the handler does nothing.
                    var filter = s as Dravodor.JalmeZo.ObjectModel.DataRepresentation.ISelectionProviderFilterByUserGroup;
                    if (filter != null)
                        filter.UserGroupFilter = UserGroupFilter;
                };

            // The department handler is attached only for this call and detached after ShowForm
            // returns; the group-filter lambda is not detached, but the helper is created anew on
            // every call.
            objectsSelectionFormHelper.OnBeforeSelectionFormShow +=
                new EventHandler(DepartmentSelectionFormShow.BeforeSelectionFormShowHelper);

            // выполнить операцию выбора объекта
            OID[] OIDs = objectsSelectionFormHelper.ShowForm();

            objectsSelectionFormHelper.OnBeforeSelectionFormShow -=
                new EventHandler(DepartmentSelectionFormShow.BeforeSelectionFormShowHelper);
            #endregion

            // The chosen OIDs are passed on; a null or empty result leaves the list unchanged.
            _ProcessRecipientsChanged(OIDs);
        }

        /// <summary>
        /// Group that limits the user picker; an empty or unspecified OID means no group filter is
        /// applied.
        /// </summary>
        public OID UserGroupFilter
        {
            get;
            set;
        }

        /// <summary>
        /// Обработчик выбора адресатов
        /// </summary>
        /// <param name="users">OID пользователей, выбранных в качестве адресатов</param>
        private void _ProcessRecipientsChanged(params OID[] users)
        {
            // Returns early when there are no users, so neither the server nor the holder is
            // touched.
            if (users == null || users.Length == 0)
                return;

            // For a stored point the users are added on the server, and any failure is shown in a
            // dialog instead of propagating; the lock, not-found and both access-denied types are
            // caught before the general Exception, which must stay last.
            if (ObjectHolder.Session.ObjectDataManager.GetExistance(ObjectHolder.Id))
            {
                try
                {
                    //Добавление выбранных пользователей в точке маршрута
                    ObjectHolder.Session.ObjectDataManager.AddChildren(ObjectHolder.Id, ContainerAttribute.Tag, users);
                }
                catch (Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.ObjectNotExists exep)
                {
                    // Each handler chooses its own dialog: a plain message with the stack trace
                    // for not-found and for DS.AccessDenied, a lock dialog for locked objects, and
                    // an access-control form for the server's AccessDenied.
                    Dravodor.FUIS.ErrorUI.ExceptionForm.ShowException(Resources.ObjectNotExist, exep.StackTrace, AppendObjectsMessageBoxCaption);
                }
                catch (DS.AccessDenied exAccDen)
                {
                    Dravodor.FUIS.ErrorUI.ExceptionForm.ShowException(Resources.AccessDenied, exAccDen.StackTrace, AppendObjectsMessageBoxCaption);
                }
                catch (Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.PersistentLock.JalmeZoObjectLockedException exLockObj)
                {
                    Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.UIException.ShowJalmeZoObjectLockedException(ObjectHolder.Session, exLockObj, Resources.AccessDenied);
                }
                catch (Dravodor.JalmeZo.ApplicationServer.AccessControl.AccessDenied exc)
                {
                    ObjectModel.DataRepresentation.View.AccessControl.AccessDenied.AccessDeniedForm.ShowForm(this, ObjectHolder.Session, exc);
                }
                catch (Exception ex)
                {
                    Dravodor.FUIS.ErrorUI.ExceptionForm.ShowException(ex, AppendObjectsMessageBoxCaption);
                }
            }
            else
            {
                //Добавление выбранных пользователей в текущую коллекцию Согласующих ИФ СОГЛАСОВАНИЯ согласующих
                ObjectHolder.AddObjects(ContainerAttribute, users);

                // A new point only gains the users in the holder, and the view reloads to show
                // them.
                _ObjectContainerControl.Reload();
            }
        }

        //Добавляем объекты в список
        private void _LoadCategory()
        {
            // The lookup runs only while any of the three cached descriptions is missing; once all
            // are set, later calls do nothing.
            if(_CategoryObject == null || _CategorySystem == null || _CategoryUser == null)
            {
                // Results are expected in the order requested (object, category, employee); the
                // indices below depend on that order.
                ICategoryDescriptionHolder[] category = Session.CategoriesManager.FindCategories(new string[]
                {                
                    "JalmeZo.System.Object",                 
                    "JalmeZo.System.Category",
                    "JalmeZo.Business logic.Employee",
                });

                // If the result does not hold exactly three entries, or any entry is null, the
                // fields keep their previous values and nothing is cached.
                if(category.Length != 3 || category[0] == null || category[1] == null || category[2] == null)
                {
                    return;
                }

                _CategoryObject = category[0];
                _CategorySystem = category[1];
                _CategoryUser = category[2];
            }
        }
        /// <summary>
        /// Cached category descriptions; all three stay null until _LoadCategory finds every one of
        /// them.
        /// </summary>
        private ICategoryDescriptionHolder _CategoryObject = null;
        private ICategoryDescriptionHolder _CategorySystem = null;
        private ICategoryDescriptionHolder _CategoryUser = null;
    }
}
