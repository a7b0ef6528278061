/*
 * A container form shown in place that lists the approvers attached to the current object through
 * ContainerAttribute. It adds three actions: add approvers through a multi-select user dictionary
 * picker, remove the selected rows, and edit a content text attribute in a modal dialog.
 * ActionPerform routes each action name to its private _..._Perform method. Add and remove write
 * straight to the object data manager when the object already exists on the server; otherwise they
 * change the in-memory ObjectHolder and reload the grid. UpdateActionsButtons disables add and
 * remove once the route has a start date, the point is active or it is closed, and it hides the
 * inherited container actions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using DS;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.PersistentLock;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.HumanResources;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentForm;
using OID = DS.OID;
using SortOrder = System.Windows.Forms.SortOrder;
using InplaceForm = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.InplaceForm;

namespace Dravodor.JalmeZo.EDMS.Plugins.Routes.AccompliceInplaceForm {
/// <summary>
/// AccompliceInplaceForm контейнер объектов, способный вызывать формы выполнения дополнительных действий с
/// присоединенными объектами
/// </summary>
[Browsable(false), ToolboxItem(false)]
public class AdditionalApproversForm: ObjectContainerInplaceForm {
        /// <summary>
        /// Holds the value last assigned through SearchPanelVisible; the base panel itself is
        /// forced hidden, so this only echoes what callers set.
        /// </summary>
        private bool _BaseSearchPanelVisible;

        /// <summary>
        /// The content text as edited in the dialog; ActivateRoutine resets it to null, so the
        /// empty-string initializer only matters before the first activation.
        /// </summary>
        private string _ChangeContentsTaskText = string.Empty;
        /// <summary>
        /// The content text as last loaded or saved; it is passed as the old value to
        /// ProcessValueChanged and becomes the edited value again in SaveCompleted.
        /// </summary>
        private string _ChangeContentsTaskTextOld = string.Empty;

        /// <summary>
        /// An optional restriction on the user picker's contents; when null the picker is shown
        /// unrestricted.
        /// </summary>
        private TableRestriction? _UserRestriction;

        /// <summary>
        /// Имя действия "Добавить других согласующих"
        /// </summary>
        public static string ActionAddAdditionalApproversName = "AddAdditionalApprovers";

        /// <summary>
        /// Имя действия "Удалить согласующих"
        /// </summary>
        public static string ActionDeleteAdditionalApproversName = "DeleteAdditionalApprovers";

        /// <summary>
        /// Имя действия "Изменить содержание задания"
        /// </summary>
        public static string ActionСhangeContentsTaskName = "СhangeContentsTask";

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public AdditionalApproversForm() {
            InitializeComponent();
        }

        /// <summary>
        /// Заголовок формы
        /// </summary>
        protected override string FormText {
            get {
                return Resources.AdditionalApprovers_Text;
            }
        }

        /// <summary>
        /// Иконка окна
        /// </summary>
        public override Icon FormIcon {
            get {
                return Resources.IconUsers;
            }
            set {
                base.FormIcon = value;
            }
        }

        /// <summary>
        /// Удалить выбранные объекты
        /// </summary>
        public override void DeleteSelectedObjects() {
        }

        /// <summary>
        /// Событие, возникающее после загрузки колонок и выставления ширин столбцов
        /// </summary>
        /// <param name="e"></param>
        protected override void OnAfterColumnsLoad(EventArgs e) {
            // The base loads its columns and widths first; _InitializeColumns then discards them
            // and builds this form's own set.
            base.OnAfterColumnsLoad(e);

            // Runs on every column load, so the fixed layout wins over any saved column settings.
            _InitializeColumns();
        }

        /// <summary>
        /// Rebuilds the grid with three columns: the category OID from the system category, the
        /// display name from the object category and Department from the employee category. The
        /// last two fill the remaining width, and the rows are sorted by display name.
        /// </summary>
        private void _InitializeColumns() {
            ObjectContainerView.Columns.Clear();

            _LoadCategory();

            // This column is added first, so it sits at index 0 and the display name lands at
            // index 1.
            ObjectContainerView.Columns.Add(_CategorySystem[PropertyTags.ObjectCategoryOID], typeof(DataGridViewTextBoxColumn));

            ObjectContainerView.Columns.Add(_CategoryObject[PropertyTags.DisplayName], typeof(DataGridViewTextBoxColumn)).DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            ObjectContainerView.Columns.Add(this._CategoryUser["Department"], typeof(DataGridViewTextBoxColumn)).DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            // Columns[1] is the display name column added just above, so the rows sort
            // alphabetically by name.
            ObjectContainerView.Sort(new IDataGridViewFieldSettings[] { ObjectContainerView.Columns[1] }, new SortOrder[] { SortOrder.Ascending });
        }

        /// <summary>
        /// Активировать форму
        /// </summary>
        protected override void ActivateRoutine() {
            // The base activation runs first so that ObjectHolder is current before the attribute
            // is read.
            base.ActivateRoutine();

            // Clearing both fields means an object without this attribute starts with null text
            // rather than the text left over from a previously shown object.
            _ChangeContentsTaskText = _ChangeContentsTaskTextOld = null;

            var changeContentsTaskText = ObjectHolder[ApprovalWithAddOthers.Attributes.AdditionalApproversContent.Tag];

            // Both fields receive the same stored value, so an unedited dialog reports no change
            // against the baseline.
            if (changeContentsTaskText != null && changeContentsTaskText.Exists)
                _ChangeContentsTaskText = _ChangeContentsTaskTextOld = changeContentsTaskText.StringValue;
        }

        /// <summary>
        /// Операция добавления комментариев к заданию
        /// </summary>
        private void _СhangeContentsTasks_Perform() {

            // The dialog is disposed by the using block; the text is copied in before showing and
            // read back only when the user confirms with OK.
            using (var ChangeContentsTask = new СhangeContentsTask()) {

                ChangeContentsTask.ChangeContentsTaskText = _ChangeContentsTaskText;
                // The limit is the session's maximum string property size minus 2; for example, a
                // size of 4000 gives the text box a 3998-character limit, and the dialog ignores
                // values that are not above zero.
                ChangeContentsTask.ChangeContentsTaskTextMaxLength = ObjectHolder.Session.FeaturesProvider.MaxStringPropertySize - 2;

                // Cancel leaves both text fields untouched.
                if (ChangeContentsTask.ShowDialog() == DialogResult.OK) {
                    _ChangeContentsTaskText = ChangeContentsTask.ChangeContentsTaskText;

                    // Non-empty text is reported as a change from the last saved value, and the
                    // return skips the deletion below.
                    if (!string.IsNullOrEmpty(_ChangeContentsTaskText)) {
                        this.ProcessValueChanged<string>(ApprovalWithAddOthers.Attributes.AdditionalApproversContent.Tag, _ChangeContentsTaskTextOld, _ChangeContentsTaskText);
                        return;
                    }

                    // An empty or null result after OK deletes the attribute value instead of
                    // storing an empty string.
                    ProcessValueDeleted(ApprovalWithAddOthers.Attributes.AdditionalApproversContent.Tag);
                }
            }
        }

        #region DeleteAdditionalApprovers

        /// <summary>
        /// Операция удаления выбранных согласующих
        /// </summary>
        private void _DeleteAdditionalApprovers_Perform() {
            // Collects the OIDs of every selected row by walking the selection from its first
            // index through each next index.
            var selectedItems = new List<OID>();
            var selectedIndex = _ObjectContainerControl.Selection.GetFirstSelectedIndex();

            // A negative index ends the walk; with nothing selected the list stays empty.
            while (selectedIndex >= 0) {
                selectedItems.Add(_ObjectContainerControl.Selection.GetObjectOID(selectedIndex));

                selectedIndex = _ObjectContainerControl.Selection.GetNextSelectedIndex(selectedIndex);
            }

            // For an object that already exists on the server, the children are removed there
            // directly; this branch neither reloads the grid nor raises the dirty flag.
            if (ObjectHolder.Session.ObjectDataManager.GetExistance(ObjectHolder.Id))
                ObjectHolder.Session.ObjectDataManager.RemoveChildren(ObjectHolder.Id, ContainerAttribute.Tag, selectedItems.ToArray());
            else {
                // A new, unsaved object only has its in-memory container changed; this is
                // persisted later with the object.
                ObjectHolder.RemoveObjects(ContainerAttribute, selectedItems.ToArray());

                // Reloading makes the removed rows disappear from the grid.
                _ObjectContainerControl.Reload();

                // Marks the form dirty so the host knows there is an unsaved change.
                RaiseDirtyChanged(EventArgs.Empty);
            }
        }

        #endregion

        ///<summary>
        ///Обновить активность действий, исходя из текущего контекста формы
        ///</summary>
        protected override void UpdateActionsButtons() {
            // Add starts out enabled and delete is enabled only while a row is selected; both can
            // then be switched off by the route state check below.
            var AddAdditionalApprovers = _FindActionByName(ActionAddAdditionalApproversName);

            if (AddAdditionalApprovers != null)
                AddAdditionalApprovers.Enabled = true;

            var deleteAdditionalApprovers = _FindActionByName(ActionDeleteAdditionalApproversName);

            if (deleteAdditionalApprovers != null)
                deleteAdditionalApprovers.Enabled = _ObjectContainerControl.Selection.GetFirstSelectedIndex() >= 0;

            // For example, a saved object whose finish date is set makes IsPointClosed true, which
            // disables both actions even with rows selected; a new object keeps them regardless of
            // the dates.
            if (!ObjectHolder.IsNew && (IsPointWasStarted || IsPointActive || IsPointClosed)) {
                if (AddAdditionalApprovers != null)
                    AddAdditionalApprovers.Enabled = false;

                if (deleteAdditionalApprovers != null)
                    deleteAdditionalApprovers.Enabled = false;
            }

            // The base runs after this form's enabling, and the hiding below runs after the base,
            // so these settings override whatever the base set.
            base.UpdateActionsButtons();

            // hide actions
            var AppendReferences = _FindActionByName(InplaceForm.Actions.AppendReferences);
            // The generic reference, virtuality, preview, search, view-name and create actions are
            // hidden, while opening objects stays enabled.
            if (AppendReferences != null)
                AppendReferences.Visible = false;

            var DeleteObjectsReferences = _FindActionByName(InplaceForm.Actions.DeleteObjectsReferences);
            if (DeleteObjectsReferences != null)
                DeleteObjectsReferences.Visible = false;

            var ManageVirtuality = _FindActionByName(InplaceForm.Actions.ManageVirtuality);
            if (ManageVirtuality != null)
                ManageVirtuality.Visible = false;

            var PreviewManageButton = _FindActionByName(InplaceForm.Actions.PreviewManageButton);
            if (PreviewManageButton != null)
                PreviewManageButton.Visible = false;

            var doSearch = _FindActionByName(InplaceForm.Actions.Search);
            if (doSearch != null)
                doSearch.Visible = false;

            var AdjustViewName = _FindActionByName(InplaceForm.Actions.ActionAdjustViewName);
            if (AdjustViewName != null)
                AdjustViewName.Visible = false;

            var OpenObjects = _FindActionByName(InplaceForm.Actions.OpenObjects);
            if (OpenObjects != null)
                OpenObjects.Enabled = true;

            var CreateObject = _FindActionByName(InplaceForm.Actions.CreateObject);

            if (CreateObject != null)
                CreateObject.Visible = false;
        }

        /// <summary>
        /// Возвращает действие по его имени
        /// </summary>
        /// <param name="name">имя действия</param>
        /// <returns>действие</returns>
        private IAction _FindActionByName(string name) {
            // Returns null while there is no action manager, which is why every caller checks the
            // result before use.
            if (_ActionManager == null)
                return null;
            return _ActionManager.FindAction(name);
        }

        /// <summary>
        /// Отображать панель поиска объекта
        /// </summary>
        public override bool SearchPanelVisible {
            // Returns the requested value, not the real visibility, which is always off.
            get {
                return _BaseSearchPanelVisible;
            }

            set {
                _BaseSearchPanelVisible = value;

                // Whatever is requested, the base panel is switched off.
                base.SearchPanelVisible = false;
            }
        }

        /// <summary>
        /// Выполняется ли задание
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool IsPointActive {
            // Throws without an ObjectHolder; otherwise yields the stored active flag.
            get {
                if (ObjectHolder == null)
                    throw new InvalidOperationException();

                var pointActive = ObjectHolder[RoutePoint.Attributes.Active.Tag];

                // False when the category has no such attribute or the attribute holds no value.
                if (pointActive.Attribute == null || !pointActive.Exists)
                    return false;
                return pointActive.BoolValue;
            }
        }

        /// <summary>
        /// Закрыто ли данное задание
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool IsPointClosed {
            get {
                if (ObjectHolder == null)
                    throw new InvalidOperationException();

                // The point counts as closed exactly when a finish date is stored.
                return DateFinish != null;
            }
        }

        /// <summary>
        /// Дата завершения работы в задании
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual DateTime? DateFinish {
            get {
                if (ObjectHolder == null)
                    throw new InvalidOperationException();

                var dateFinish = ObjectHolder[RoutePoint.Attributes.FinishDate.Tag];

                // Null when the category lacks the finish date attribute or no date is stored.
                if (dateFinish.Attribute == null || !dateFinish.Exists)
                    return null;
                // The stored date is converted to local time before being returned.
                return dateFinish.DateValue.ToLocalTime();
            }
        }

        /// <summary>
        /// Маршрут был уже запущен?
        /// </summary>
        public bool IsPointWasStarted {
            get {
                var dateStart = ObjectHolder[Route.Attributes.StartDate.Tag];

                // False when the category has no route start date attribute; otherwise true as
                // soon as a start date value exists.
                if (dateStart.Attribute == null)
                    return false;

                return dateStart.Exists;
            }
        }

        #region AddAdditionalApprovers

        /// <summary>
        /// Операция добавления доп. согласующих
        /// </summary>
        private void _AddAdditionalApprovers_Perform() {
            // Reads the current container value; its attribute description drives the picker, and
            // without one nothing is shown.
            var containerAttribute = ObjectHolder[ContainerAttribute.Tag];
            var containerAttributeDescription = containerAttribute.Attribute;

            if (containerAttributeDescription == null)
                return;

            // The picker lets the user select several users at once from the user dictionary.
            var selection = new ObjectModelSelectionFormHelper(containerAttributeDescription);

            selection.SelectionMode = SelectionModeEnum.MultiSelect;

            // The current approvers are preselected only when the container already holds a value.
            if (containerAttribute.Exists)
                selection.SelectedOIDs = containerAttribute.OIDs;
            selection.DictionaryOID = UserDictionary.OID;

            // (this object model's selection helper has no Restriction: it is set on its window)
            if (UserRestriction != null)
                selection.OnBeforeSelectionFormShow += (s, e) =>
                {
                    // The restriction is applied to the picker window itself, and only when that
                    // window implements ISelectionProvider2.
                    var provider = s as Dravodor.JalmeZo.ObjectModel.DataRepresentation.ISelectionProvider2;
                    if (provider != null)
                        provider.ContentsRestriction = UserRestriction.Value;
                };

            // The department helper is attached only for this call and detached after the picker
            // closes, so repeated calls do not stack handlers.
            selection.OnBeforeSelectionFormShow += DepartmentSelectionFormShow.BeforeSelectionFormShowHelper;

            var result = selection.ShowForm();

            selection.OnBeforeSelectionFormShow -= DepartmentSelectionFormShow.BeforeSelectionFormShowHelper;

            // The picker's result goes to _ProcessRecipientsChanged, which ignores a null or empty
            // result.
            _ProcessRecipientsChanged(result);
        }
        #endregion

        /// <summary>
        /// Доп критерии для поиска получаетелей
        /// </summary>
        public TableRestriction? UserRestriction {
        get {
            return _UserRestriction;
        }

        set {
            _UserRestriction = value;
        }
      }

        /// <summary>
        /// Adds the chosen users either on the server or in memory, mirroring the removal logic; a
        /// null or empty array does nothing.
        /// </summary>
        private void _ProcessRecipientsChanged(params OID[] users) {
            if (users == null || users.Length == 0)
                return;
            // For an object that already exists on the server, the children are added there
            // directly and each failure type gets its own dialog.
            if (this.ObjectHolder.Session.ObjectDataManager.GetExistance(ObjectHolder.Id))
                try {
                    ObjectHolder.Session.ObjectDataManager.AddChildren(ObjectHolder.Id, ContainerAttribute.Tag, users);
                } catch (ObjectNotExists ex) {
                    // The more specific catches come before the general Exception, which would
                    // otherwise catch everything.
                    FUIS.ErrorUI.ExceptionForm.ShowException(Resources.ObjectNotExist, ex.StackTrace, AppendObjectsMessageBoxCaption);
                } catch (DS.AccessDenied ex) {
                    FUIS.ErrorUI.ExceptionForm.ShowException(Resources.AccessDenied, ex.StackTrace, AppendObjectsMessageBoxCaption);
                } catch (JalmeZoObjectLockedException ex) {
                    // A locked object gets the dedicated lock message, with the session passed to
                    // the helper.
                    UIException.ShowJalmeZoObjectLockedException(ObjectHolder.Session, ex, Resources.AccessDenied);
                } catch (Dravodor.JalmeZo.ApplicationServer.AccessControl.AccessDenied ex) {
                    // The access-control AccessDenied opens its own form, unlike DS.AccessDenied
                    // above, which shows the generic exception form.
                    Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl.AccessDenied.AccessDeniedForm.ShowForm(this, ObjectHolder.Session, ex);
                } catch (Exception ex) {
                    FUIS.ErrorUI.ExceptionForm.ShowException(ex, AppendObjectsMessageBoxCaption);
                } else {
                // A new object only has its in-memory container changed, and the grid is reloaded
                // to show the added users.
                ObjectHolder.AddObjects(ContainerAttribute, users);

                _ObjectContainerControl.Reload();
            }
        }

        /// <summary>
        /// Category descriptors are cached by _LoadCategory after the first successful lookup and
        /// used to build the grid columns.
        /// </summary>
        private ICategoryDescriptionHolder _CategoryObject;

        private ICategoryDescriptionHolder _CategorySystem;

        private ICategoryDescriptionHolder _CategoryUser;

        private void _LoadCategory() {
            // A lookup happens only while any of the three descriptors is still missing.
            if (_CategoryObject == null || _CategorySystem == null || _CategoryUser == null) {
                var categories = ObjectHolder.Session.CategoriesManager.FindCategories(new string[] { 
                    "JalmeZo.System.Object", "JalmeZo.System.Category", "JalmeZo.Business logic.Employee"
                });

                // The lookup must return exactly three non-null categories; otherwise the fields
                // keep their previous values, which may still be null.
                if (categories.Length != 3 || categories[0] == null || categories[1] == null || categories[2] == null)
                    return;

                // The results are assigned in the same order as the names requested above.
                _CategoryObject = categories[0];
                _CategorySystem = categories[1];
                _CategoryUser = categories[2];
            }
        }

        /// <summary>
        /// Аттрибут содержащий объекты
        /// </summary>
        public override IAttributeDescriptionHolder ContainerAttribute{
            // Null without an ObjectHolder; otherwise the attribute is looked up in the holder's
            // category by a fixed numeric property tag.
            get {
                if (ObjectHolder == null)
                    return null;
                return ObjectHolder.Category[PropertyTag.FromUInt32(269491968u)];
            }
        }

        /// <summary>
        /// Текст сообщения с вопросом объекта об удалении объектов
        /// </summary>

        protected override string DeleteObjectsMessageBoxText {
            get {
                return Resources.RemoveCollaboratorsText;
            }
        }

        /// <summary>
        /// Обновить секцию действий, исходя из текущего контекста формы
        /// </summary>
        /// <param name="containerByObjectReferences"></param>
        /// <param name="isObjectCreationInContainerAllowed"></param>
        protected override void _UpdateActionsVisibility(bool containerByObjectReferences, bool isObjectCreationInContainerAllowed) {
            // After the base pass, the same reference and create actions are hidden and open is
            // enabled as in UpdateActionsButtons, so both update paths agree.
            base._UpdateActionsVisibility(containerByObjectReferences, isObjectCreationInContainerAllowed);

            var appendReferences = _FindActionByName(InplaceForm.Actions.AppendReferences);

            if (appendReferences != null)
                appendReferences.Visible = false;

            var deleteObjectsReferencesAction = _FindActionByName(InplaceForm.Actions.DeleteObjectsReferences);

            if (deleteObjectsReferencesAction != null)
                deleteObjectsReferencesAction.Visible = false;

            var openObjects = _FindActionByName(InplaceForm.Actions.OpenObjects);

            if (openObjects != null)
                openObjects.Enabled = true;

            var createObject = _FindActionByName(InplaceForm.Actions.CreateObject);

            if (createObject != null)
                createObject.Visible = false;
        }

        /// <summary>
        /// Метод, информирующий форму об успешном сохранении объекта
        /// </summary>
        public override void SaveCompleted() {
            // Once saved, the edited text becomes the baseline, so the next edit is reported
            // against the saved value.
            base.SaveCompleted();

            _ChangeContentsTaskTextOld = _ChangeContentsTaskText;
        }

        /// <summary>
        /// Выполнить действие
        /// </summary>
        /// <param name="actionUniqueName">уникальный идентификатор действия</param>
        public override void ActionPerform(string actionUniqueName) {
            // The base handles its own actions first; names that match none of the three below
            // need nothing more.
            base.ActionPerform(actionUniqueName);

            if (actionUniqueName == ActionAddAdditionalApproversName) {
                _AddAdditionalApprovers_Perform();
                return;
            }

            if (actionUniqueName == ActionDeleteAdditionalApproversName) {
                _DeleteAdditionalApprovers_Perform();
                return;
            }

            if(actionUniqueName == ActionСhangeContentsTaskName) {
                _СhangeContentsTasks_Perform();
                return;
            }
        }

        /// <summary>
        /// Контекстное меню, вызываемое при клике правой кнопкой мыши по таблице объектов
        /// </summary>
        protected override void ObjectContainerContextMenuStrip_Opening(object sender, CancelEventArgs e) {
            // Cancelling every opening suppresses the grid's context menu entirely.
            e.Cancel = true;
        }

        #region Component Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            // Disposes designer components only on an explicit dispose, not during finalization.
            if (disposing && (components != null)) {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            SuspendLayout();

            _ObjectContainerControl.Size = new Size(438, 370);
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "AdditionallyCollaboratorsInplaceForm";

            ((System.Configuration.IPersistComponentSettings)this).LoadComponentSettings();

            ResumeLayout(false);
        }

        #endregion
    }
}
