/*
 * Shows and edits the contents of a container attribute of an object, such as a folder's
 * documents, in a grid with an optional search panel. The constructor hooks the grid's mouse, key
 * and selection events. A left press on a cell arms drag-and-drop, and a move of at least
 * _DragDropDelta pixels packs the selected OIDs into a DragDropDataObjectDescriptor. Appending
 * lets the user pick objects through an object-model selection form or a browser form, then adds
 * them in memory for a new holder or on the server otherwise. Deleting gathers the selection,
 * chooses between moving to the waste basket and removing, sends the OIDs in batches under a
 * progress form, then reloads the grid and raises DirtyChanged.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.FieldSettings;
using Dravodor.JalmeZo.ObjectModel.Data.Views;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.SearchControls;
using FUIS = Dravodor.FUIS;
using System.Configuration;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.VirtualFolders;
using Dravodor.JalmeZo.ObjectModel.Data.Searching;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using System.Linq;
using System.ComponentModel;
using DS;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder;
using Dravodor.FUIS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.PersistentLock;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ThreadManagement;
using ErrorUI = Dravodor.FUIS.ErrorUI;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer
{
    /// <summary>
    /// Представляет базовый класс для контролов отображения наполнения контейнера
    /// (например: папки) объектом (на примере встроенной формы).
    /// </summary>
    [ToolboxItem(false)]
    [Browsable(false)]
    public partial class ObjectContainerInplaceForm
        : BasePropertiesControl
        , IObjectContainerInplaceForm2
        , ISelectionProvider2
        , IPersistComponentSettings
        , ISearchControlSite
        , IObjectContainerInplaceFormExternalActions
        , IFormSettingsLoaded
    {

        #region Поля

        private bool _ApplySearchSelectedAttributeDone = false;
        private Orientation? _LoadedPreviewMode = null;

        private List<FUIS.Action> _ExternalActions = null;
        private bool _DontLoadContainerOnActivation = false;

        Dravodor.JalmeZo.ObjectModel.Data.Searching.ExpressionTranslatorDefaultSite _ExpressionTranslatorSiteDefault = null;
        /// <summary>
        /// _DragDropStarted is set by a left press on a grid cell or data row and cleared on
        /// mouse-up or once a drag is attempted; _DragDropStartPosition is that press point, and a
        /// drag starts only after the pointer moves _DragDropDelta (10) pixels from it along either
        /// axis.
        /// </summary>
        private bool _DragDropStarted = false;
        private const int _DragDropDelta = 10;
        private Point _DragDropStartPosition = new Point();

        /// <summary>
        /// Created once in the constructor and shown by OnContextMenuShown when a column header
        /// (row index -1) is right-clicked; it is readonly, so derived classes reach it only
        /// through ColumnsContextMenuStrip to add their items.
        /// </summary>
        private readonly ContextMenuStrip _ColumnsContextMenuStrip = null;
        /// <summary>
        /// The column whose header was last right-clicked; DeleteColumnMenuItem_Click and
        /// EditColumnMenuItem_Click act on it and do nothing if it is no longer among the grid's
        /// columns.
        /// </summary>
        private IDataGridViewFieldSettings _MouseDownSelectedFieldSettings = null;

        /// <summary>
        /// Признак того что производится поиск и надо искать во всех подобъектах папки и параметров
        /// (сдо привязки к DataSource)
        /// ViewInformation.SearchInSubObjects
        /// </summary>
        private bool _SearchInSubObjects = false;

        /// <summary>
        /// Признак "грязности" вида
        /// </summary>
        private bool _ViewDirty = false;

        private bool _ViewsFilterInfoControlVisible = true;

        private readonly HashSet<IWindowForm> _CreatedForms = new HashSet<IWindowForm>();

        // The controls, caches and state flags that the other parts of this class share.
        private System.ComponentModel.IContainer components;
        private ErrorProvider _ErrorProvider;
        protected ObjectContainerControl _ObjectContainerControl;
        private Panel _SearchPanel;
        private Button _SearchPanelClose;
        protected ExtendedSearchControl _SearchControl;
        private bool _SearchPanelVisible;
        private DS.TableRestriction? _SearchRestriction;
        private ViewsFilterInfoControl _ViewsFilterInfoControl;
        private VirtualFolderStateVisualizationPanel _VirtualFolderStateVisualizationPanel;
        private readonly System.ComponentModel.Design.ServiceContainer _ServiceContainer = new System.ComponentModel.Design.ServiceContainer();
        protected ToolStripSplitButton _ActionAdjustViewMenu;
        private ToolStripMenuItem _ToolStripItemSetupCurrentView;
        private ToolStripMenuItem _ToolStripItemCreateNewView;
        private ToolStripMenuItem _ToolStripItemCreateNewGeneralView;
        private ToolStripMenuItem _ToolStripItemDeleteUserViews;
        private ToolStripMenuItem _ToolStripItemDeleteActiveView;
        private IToolStripProvider2 _ToolStripProvider2;
        private readonly Dictionary<IAction, bool> _ActionStatusSafe = new Dictionary<IAction, bool>();
        private ViewInformation _ViewInformation;
        private IObjectContainer _ObjectHolderContainer;
        private IObjectHolder _DictionaryHolder;
        private IAttributeDescriptionHolder _ContainerAttribute;
        private IAttributeDescriptionHolder _DocumentsAttribute;
        private string _SettingsKey;
        private bool _LoadSettingsDone;
        private bool _LoadingColumns;
        private bool _IsNeedSetSelection;
        private bool? _ContainerByObjectReferences;
        private bool? isCreateButtonVisible;
        private bool? isDeleteButtonVisible;
        private bool? isReportButtonVisible;
        private bool _VirtualityEnabled;
        /// <summary>
        /// Set to true just before the grid is reloaded after objects are added to a new holder or
        /// after a deletion has been processed.
        /// </summary>
        private bool _NeedReloadVirtualContainer;
        private bool _IsChangingVirtualityVisibility;
        private bool _IsSignedOn_AdvancedSearchPanelControl_VirtualityExpansionChanged;
        private bool? _VirtualityVisibilityManagement_SearchPanelWasVisible;
        private bool? _VirtualityVisibilityManagement_SearchControlWasInAdvancedMode;
        private bool? __IsVirtual;
        private bool __IsVirtualCreationAllowed;
        private bool __IsSearchInAllBase;
        private DS.OID __CreatedObjectOID;

        #endregion

        #region Константы

        /// <summary>
        /// Уникальный ключ ограничения "пояснения текущего фильтра и сортировки над списком объектов"
        /// </summary>
        private const string RestrictionUniqName = "ObjectContainerInplaceForm";

        /// <summary>
        /// Unique name of the form in the form registry (blocked and overridden forms refer to it,
        /// also as a literal, e.g. "JalmeZo.System.Object.ObjectContainerInplaceForm\\Category\\Attribute").
        /// </summary>
        public static readonly string UniqueName = "JalmeZo.System.Object.ObjectContainerInplaceForm";
        #endregion

        #region Расширенный контрол для работы над наполнением контейнера (например: папка)

        #region Предоставляемые свойства и методы

        /// <summary>
        /// Builds the designer controls and then hooks the grid events; DragOver and MouseMove are
        /// attached only when _DragDropAllowed is true, and since that virtual property is read
        /// here, a derived override runs before the derived constructor body.
        /// </summary>
        public ObjectContainerInplaceForm()
        {
            InitializeComponent();

            this.SaveSettings = true;
            _ColumnsContextMenuStrip = new ContextMenuStrip();

            // Hands the inner container control this form's ShowLinkedDocument method as the
            // delegate it calls for linked documents.
            _ObjectContainerControl.ShowLinkedDocument = ShowLinkedDocument;
            _ObjectContainerControl.DataGridView.AllowDrop = true;
            VirtualFolderStateVisualizationPanelVisible = true;

            _ObjectContainerControl.DataGridView.MouseUp += DataGridView_MouseUp;
            _ObjectContainerControl.DataGridView.MouseDown += DataGridView_MouseDown;
            _ObjectContainerControl.DataGridView.MouseDoubleClick += DataGridView_MouseDoubleClick;
            _ObjectContainerControl.DataGridView.KeyDown += DataGridView_KeyDown;
            _ObjectContainerControl.DataGridView.SelectionChanged += DataGridView_SelectionChanged;
            _ObjectContainerControl.DataGridView.RowsAdded += DataGridView_RowsAdded;

            if (_DragDropAllowed)
            {
                _ObjectContainerControl.DataGridView.DragOver += new DragEventHandler(DataGridView_DragOver);
                _ObjectContainerControl.DataGridView.MouseMove += new MouseEventHandler(DataGridView_MouseMove);
            }

        }

        /// <summary>
        /// Derived classes return false to turn off row dragging; the constructor reads it once to
        /// decide which handlers to attach, and MouseDown and MouseMove check it again on each
        /// event.
        /// </summary>
        protected virtual bool _DragDropAllowed
        {
            get { return true; }
        }

        [Browsable(false)]
        public bool ViewsFilterInfoControlVisible
        {
            get
            {
                return _ViewsFilterInfoControlVisible;
            }
            set
            {
                _ViewsFilterInfoControlVisible = value;
                if (_ViewsFilterInfoControl != null) _ViewsFilterInfoControl.Visible = value;
            }
        }


        #endregion

        #region Закрытые свойства и методы
        /// <summary>
        /// Keeps the status strip and the action buttons in step with every change of grid
        /// selection.
        /// </summary>
        private void DataGridView_SelectionChanged(object sender, EventArgs e)
        {
            _UpdateStatusStrip();
            UpdateActionsButtons();
        }

        /// <summary>
        /// Any button release disarms the drag, so a later move without a fresh press never starts
        /// one.
        /// </summary>
        private void DataGridView_MouseUp(object sender, MouseEventArgs e)
        {
            _DragDropStarted = false;
        }

        private void DataGridView_MouseMove(object sender, MouseEventArgs e)
        {
            if (!_DragDropAllowed)
            {
                return;
            }
            // Starts a drag only when armed, with the left button still held and the pointer moved
            // at least 10 pixels on X or Y; a press at (100,50) and a move to (105,61) passes on Y
            // because 11 >= 10.
            if (_DragDropStarted == true && e.Button == MouseButtons.Left
                && (Math.Abs(_DragDropStartPosition.X - e.X) >= _DragDropDelta
                    || Math.Abs(_DragDropStartPosition.Y - e.Y) >= _DragDropDelta))
            {
                DragDropDataObjectDescriptor dragDropDataObject = CreateDaragDropDataObject();
                // An empty selection starts no drag; the flag is cleared in both cases, so one
                // press starts at most one drag.
                if (dragDropDataObject.ObjectOIDs.Length != 0)
                {
                    // The descriptor is stored with its own full type name as the data format, so
                    // a drop target can ask for it by that name.
                    DataObject DragData = new DataObject(dragDropDataObject.GetType().FullName, dragDropDataObject);
                    DoDragDrop(DragData, DragDropEffects.Copy | DragDropEffects.Move | DragDropEffects.Link | DragDropEffects.Scroll);
                }
                _DragDropStarted = false;
            }
        }
        /// <summary>
        /// Describes the drag source: this control's type name, the holder's session and OID, the
        /// selected OIDs from GetSelectedObjectOIDs and the container attribute's tag.
        /// </summary>
        private JalmeZo.ObjectModel.Data.DragDropDataObjectDescriptor CreateDaragDropDataObject()
        {
            return new JalmeZo.ObjectModel.Data.DragDropDataObjectDescriptor()
            {
                SourceControlName = this.GetType().FullName,
                Session = ObjectHolder.Session,
                ObjectOIDs = GetSelectedObjectOIDs(this),
                ParentOID = ObjectHolder.Id,
                ContainerTag = ContainerAttribute.Tag,
            };
        }

        /// <summary>
        /// Sets the no-drop effect for every drag over this grid.
        /// </summary>
        private void DataGridView_DragOver(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.None;
        }

        protected ContextMenuStrip ColumnsContextMenuStrip { get { return _ColumnsContextMenuStrip; } }

        /// <summary>
        /// A right click on any column opens a context menu and never arms a drag; a left click
        /// arms one only when dragging is allowed and the hit is a cell or lies on a data row (row
        /// index 0 or more).
        /// </summary>
        protected virtual void DataGridView_MouseDown(object sender, MouseEventArgs e)
        {
            DataGridView.HitTestInfo hitTest = _ObjectContainerControl.DataGridView.HitTest(e.X, e.Y);

            if (e.Button == MouseButtons.Right && hitTest.ColumnIndex >= 0)
            {
                // The menu is placed at the current screen cursor converted to this control's
                // coordinates, not at the grid-relative e.Location.
                OnContextMenuShown(PointToClient(MousePosition), hitTest.ColumnIndex, hitTest.RowIndex);
                return;
            }

            if (e.Button != MouseButtons.Left || !_DragDropAllowed)
            {
                return;
            }
            if ((hitTest.Type != DataGridViewHitTestType.Cell && hitTest.RowIndex < 0))
            {
                return;
            }
            _DragDropStarted = true;
            _DragDropStartPosition = e.Location;
        }

        /// <summary>
        /// A BeforeContextMenuShown handler can cancel the menu; otherwise the action buttons are
        /// updated first, so the menu matches the current selection.
        /// </summary>
        protected virtual void OnContextMenuShown(Point location, int columnIndex, int rowIndex)
        {
            if (_IsDelegateCanceledAction(BeforeContextMenuShown, false))
            {
                return;
            }

            UpdateActionsButtons();


            // Row index -1 is the column header: the columns menu is shown and the clicked column
            // is remembered for its items; any other row shows the actions menu, if there is one.
            if (rowIndex == -1)
            {
                ColumnsContextMenuStrip.Show(this, location);
                _MouseDownSelectedFieldSettings = _ObjectContainerControl.Columns[columnIndex];
            }
            else if (ActionsContextMenuStrip != null)
            {
                ActionsContextMenuStrip.Show(this, location);
            }
        }

        /// <summary>
        /// Removes the remembered column only while more than one column is visible, so the grid
        /// always keeps at least one visible column.
        /// </summary>
        protected virtual void DeleteColumnMenuItem_Click(object sender, EventArgs e)
        {
            if (_ObjectContainerControl.Columns.Contains(_MouseDownSelectedFieldSettings)
                && _ObjectContainerControl.VisibleColumnsCount > 1)
            {
                _ObjectContainerControl.Columns.Remove(_MouseDownSelectedFieldSettings);
            }
        }

        /// <summary>
        /// Copies the columns into an array and opens the column options dialog at the remembered
        /// column's index; the grid is reloaded only when the dialog returns OK.
        /// </summary>
        protected virtual void EditColumnMenuItem_Click(object sender, EventArgs e)
        {
            if (!_ObjectContainerControl.Columns.Contains(_MouseDownSelectedFieldSettings))
            {
                return;
            }

            IFieldSettings[] columns = new IFieldSettings[_ObjectContainerControl.Columns.Count];
            for (int i = 0; i < columns.Length; i++)
            {
                columns[i] = _ObjectContainerControl.Columns[i];
            }

            using (OptionFieldsForm optionColumnsForm = new OptionFieldsForm(
                columns,
                _ObjectContainerControl.Columns.IndexOf(_MouseDownSelectedFieldSettings)))
            {
                optionColumnsForm.StartPosition = FormStartPosition.CenterParent;
                if (optionColumnsForm.ShowDialog(this) == DialogResult.OK)
                {
                    Reload();
                }
            }
        }

        /// <summary>
        /// Перезагрузить содержимое папки из настроек
        /// </summary>
        public override void Reload()
        {
            // The inner container grid is reloaded first, then the base reload runs.
            _ObjectContainerControl.Reload();
            base.Reload();
        }

        /// <summary>
        /// Признак того, что есть несохраненные данные
        /// </summary>
        public override bool Dirty
        {
            // Unsaved state comes either from the base properties control or from this container's
            // added or removed objects and its search control.
            get { return base.Dirty || InternalDirty; }
        }

        /// <summary>
        /// Признак того, что есть несохраненные внутренние данные
        /// </summary>
        protected bool InternalDirty
        {
            // Counts the objects added to or removed from the container attribute on the holder; a
            // dirty search control makes the result true whatever that count is, and with no
            // holder or attribute only the search control is checked.
            get
            {
                bool result = false;

                if (ObjectHolder != null && ContainerAttribute != null)
                {
                    //Признак "грязной" папки формируется на основании того, были ли добавлены или удалены объекты 
                    result = ((IObjectHolderExtender)ObjectHolder).GetAddedAndRemovedObjectsCount(ContainerAttribute.Tag) != 0;
                }
                if (_SearchControl != null && _SearchControl.Dirty)
                {
                    return _SearchControl.Dirty;
                }
                return result;
            }
        }
        #endregion

        #region ISearchControlSite
        public ExtendedSearchControl ExtendedSearchControl
        {
            get { return _SearchControl; }
        }

        /// <summary>
        /// Explicit interface member that returns the same search control as the public
        /// ExtendedSearchControl property.
        /// </summary>
        IExtendedSearchControl IObjectContainerInplaceForm2.ExtendedSearchControl
        {
            get { return _SearchControl; }
        }
        #endregion
        #endregion

        #region Реализация

        #region Закрытые свойства и методы

        #region Свойства

        /// <summary>
        /// Кнопка, расположенная на панели управления <see cref="_SearchPanel"/>.
        /// При её нажатии панель <see cref="_SearchPanel"/> будет закрыта.
        /// </summary>
        public Button SearchCloseButton
        {
            get
            {
                // Creates the close button on first access, so a caller always gets a button, even
                // one that the designer has not assigned.
                if (_SearchPanelClose == null)
                {
                    _SearchPanelClose = new Button();
                }
                return _SearchPanelClose;
            }
        }
        #endregion
        #endregion
        #endregion


        /// <summary>
        /// Выбрать объекты
        /// </summary>
        /// <returns>Выбранный идентификатор объекта</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        protected virtual DS.OID[] _SelectObjectsThroughBrowserForm()
        {
            // A wait cursor is shown for the whole selection; when the session's view site is not
            // an IViewSite2 the method returns an empty array and no form is shown.
            using (new SystemWaitCursor())
            {
                IViewSite2 viewSite = this.ObjectHolder.Session.ViewSite as IViewSite2;
                if (viewSite == null) return new DS.OID[0];

                string formText = string.Format(Resource.AppendRefs, ObjectHolder.DisplayName, ContainerAttribute.DisplayName);

                DS.OID[] rezult;
                using (ISelectionHelper selectionHelper = viewSite.CreateSelectionHelper())
                {
                    // The browser form's settings are loaded under this control's type name before
                    // the selection and saved back after it, so each derived form type keeps its
                    // own settings.
                    IPersistComponentSettings browserFormPersistComponentSettings = selectionHelper.BrowserForm as IPersistComponentSettings;
                    if (browserFormPersistComponentSettings != null)
                    {
                        browserFormPersistComponentSettings.SettingsKey = GetType().FullName;
                        browserFormPersistComponentSettings.LoadComponentSettings();
                    }

                    // Selection is restricted by ContainerAttribute, titled with the holder and
                    // attribute display names, and based on SelectionObjectsBaseCategory.
                    rezult = AttributeSelectionHelper.SelectObjectsAccordingAttribute(selectionHelper, ContainerAttribute, formText, SelectionObjectsBaseCategory, null);
                    if (browserFormPersistComponentSettings != null)
                    {
                        browserFormPersistComponentSettings.SaveComponentSettings();
                    }
                }
                return rezult;
            }
        }

        /// <summary>
        /// Returns null here; derived classes may override it to give the browser selection a base
        /// category.
        /// </summary>
        protected virtual ICategoryDescriptionHolder SelectionObjectsBaseCategory
        {
            get { return null; }
        }

        
        /// <summary>
        /// Called just before the object-model selection form appears; it is empty here so that
        /// derived classes can override it.
        /// </summary>
        protected virtual void _ObjectModelSelectionFormHelper_OnBeforeSelectionFormShow(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Выбрать объекты для контейнера.
        /// </summary>
        /// <returns>Выбранные идентификаторы объектов</returns>
        public virtual DS.OID[] DoChooseObjectsForContainer()
        {
            // Chooses the selection UI by asking ObjectModelSelectionFormHelper whether the
            // container attribute uses an object-model form; otherwise the browser form is used.
            if (ObjectModelSelectionFormHelper.UseObjectModelForm(ContainerAttribute))
            {
                return _SelectObjectsThroughObjectModelForm(ContainerAttribute);
            }
            else
            {
                return _SelectObjectsThroughBrowserForm();
            }
        }
        
        /// <summary>
        /// Sets up a multi-select helper with this control's settings key and text and lets derived
        /// classes adjust it; the before-show handler is subscribed only for the duration of
        /// ShowForm and removed right after.
        /// </summary>
        protected virtual DS.OID[] _SelectObjectsThroughObjectModelForm(IAttributeDescriptionHolder containerAttributeToSelect)
        {
            ObjectModelSelectionFormHelper selectionHelper = new ObjectModelSelectionFormHelper(containerAttributeToSelect);
            selectionHelper.SelectionMode = SelectionModeEnum.MultiSelect;
            selectionHelper.SettingsKey = SettingsKey;
            selectionHelper.Text = Text;

            _AdditionalConfigurationObjectModelSelectionFormHelper(selectionHelper);
            selectionHelper.OnBeforeSelectionFormShow += _ObjectModelSelectionFormHelper_OnBeforeSelectionFormShow;
            DS.OID[] result = selectionHelper.ShowForm();
            selectionHelper.OnBeforeSelectionFormShow -= _ObjectModelSelectionFormHelper_OnBeforeSelectionFormShow;
            return result;
        }

        /// <summary>
        /// Override point for adjusting the selection helper before its form is shown; empty here.
        /// </summary>
        protected virtual void _AdditionalConfigurationObjectModelSelectionFormHelper(ObjectModelSelectionFormHelper objectModelSelectionFormHelper)
        {
        }

        #region Методы

        
        /// <summary>
        /// Walks the selection from GetFirstSelectedIndex through GetNextSelectedIndex until a
        /// negative index comes back, collecting the OID at each index; an empty selection gives an
        /// empty array.
        /// </summary>
        private DS.OID[] GetSelectedObjectOIDs(ISelectionProvider selectionProvider)
        {
            List<DS.OID> result = new List<DS.OID>();

            int index = selectionProvider.GetFirstSelectedIndex();
            while (index >= 0)
            {
                result.Add(selectionProvider.GetObjectOID(index));
                index = selectionProvider.GetNextSelectedIndex(index);
            }

            return result.ToArray();
        }


        /// <summary>
        /// Добавить объект(ы) в папку.
        /// </summary>
        /// <param name="objectOIDs">OID обекта линка</param>
        /// <returns>true, если OK</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public virtual bool DoAppendObjectsReferences(DS.OID[] objectOIDs)
        {
            // For a new, unsaved holder the OIDs are only added to its in-memory container,
            // followed by a grid reload and DirtyChanged; a saved holder gets the children added
            // on the server directly.
            if (this.ObjectHolder.IsNew)
            {
                this.ObjectHolder.AddObjects(ContainerAttribute, objectOIDs);
                _NeedReloadVirtualContainer = true;
                _ObjectContainerControl.Reload();
                RaiseDirtyChanged(EventArgs.Empty);
                return true;
            }

            // Each failure is shown to the user with a message matching its kind (missing object,
            // access denied, locked object, other) and makes the method return false.
            try
            {
                this.ObjectHolder.Session.ObjectDataManager.AddChildren(this.ObjectHolder.Id, ContainerAttribute.Tag, objectOIDs);
                return true;
            }
            catch (Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.ObjectNotExists err)
            {
                ErrorUI.ExceptionForm.ShowException(Resource.ObjectNotExist, err.StackTrace, AppendObjectsMessageBoxCaption);
            }
            catch (DS.AccessDenied err)
            {
                ErrorUI.ExceptionForm.ShowException(Resource.AccessDenied, err.StackTrace, AppendObjectsMessageBoxCaption);
            }
            catch (JalmeZoObjectLockedException lockException)
            {
                UIException.ShowJalmeZoObjectLockedException(ObjectHolder.Session, lockException, Resource.AccessDenied);
            }
            catch (JalmeZo.ApplicationServer.AccessControl.AccessDenied accessDenied)
            {
                AccessControl.AccessDenied.AccessDeniedForm.ShowForm(this, ObjectHolder.Session, accessDenied);
            }
            catch (Exception err)
            {
                ErrorUI.ExceptionForm.ShowException(err, AppendObjectsMessageBoxCaption);
            }

            return false;
        }

        /// <summary>
        /// Присоединить объект (ы) к папке.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public virtual void AppendObjectsReferences()
        {
            // A BeforeAppendObjectsReferences handler can cancel the append; a null or empty
            // choice from the user then changes nothing.
            if (_IsDelegateCanceledAction(BeforeAppendObjectsReferences, false))
            {
                return;
            }

            DS.OID[] objectOIDs = DoChooseObjectsForContainer();
            if (objectOIDs != null && objectOIDs.Length > 0)
            {
                DoAppendObjectsReferences(objectOIDs);

                // While auto links are shown, the container is reloaded again on a monitored pool
                // thread named "AppendObjectsReferences", and any exception from that reload is
                // ignored.
                if (_ShowAutoLinks)
                {
                    MonitoredThreadPoolLocalized.QueueUserWorkItem(delegate
                    {
                        try
                        {
                            _LoadObjectContainer();
                        }
                        catch
                        {
                        }
                    }, "AppendObjectsReferences");
                }
            }
        }

        /// <summary>
        /// Вернуть заголовок для окна сообщений связанных с добавлением объектов
        /// в папку.
        /// </summary>
        protected virtual string AppendObjectsMessageBoxCaption
        {
            // Both captions are built from the container attribute's display name, so
            // ContainerAttribute must be set when a message is shown.
            get { return string.Format(Resource.AppendObjects, ContainerAttribute.DisplayName); }
        }

        /// <summary>
        /// Вернуть заголовок для окна сообщений связанных с удалением объектов из папки.
        /// </summary>
        protected virtual string DeleteObjectsMessageBoxCaption
        {
            get { return string.Format(Resource.RemovingObjects, ContainerAttribute.DisplayName); }
        }

        /// <summary>
        /// Derived classes may replace the confirmation text; it is used only when objects are
        /// removed, not moved to the waste basket.
        /// </summary>
        protected virtual string DeleteObjectsMessageBoxText
        {
            get { return Resource.DoYouWhantToRemoveObjects; }
        }

        /// <summary>
        /// Удалить выбраные объекты из папки.
        /// </summary>
        public virtual void DeleteSelectedObjects()
        {
            // Nothing is deleted while auto links are shown or while deletion is not allowed.
            if (_ShowAutoLinks || !_CanDelete) return;

            // When the tab is required and a saved holder has exactly one row, deleting would
            // empty a required container, so an error icon is set next to the grid instead; the
            // -30 padding pulls the icon inside the grid's edge.
            if (_IsTabRequired && _ObjectContainerControl.DataGridView.RowCount == 1 && !IsNew)
            {
                _ErrorProvider.SetError(_ObjectContainerControl, Resource.DeletingLastValue);
                _ErrorProvider.SetIconPadding(_ObjectContainerControl, -30);
                return;
            }

            if (_IsDelegateCanceledAction(BeforeDeleteSelectedObjects, false))
            {
                return;
            }

            // Checked after the cancel hook and before the waste-basket test, which reads the
            // holder's category.
            if (ObjectHolder == null || ContainerAttribute == null)
            {
                return;
            }

            // Waste-basket mode applies only to holders of the folder or messages-folder category
            // or of categories inherited from them.
            bool moveToWasteBasket =
                ObjectHolder.Category.IsOrInheritedFrom(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Category.OID)
                || ObjectHolder.Category.IsOrInheritedFrom(Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.MessagesFolder.CategoryOID);
            if (moveToWasteBasket)
            {
                DS.OID wasteBasketOid = WasteBasketOID;
                // Even then objects are removed outright when Shift is held, when no waste basket
                // is known, when this folder is the waste basket itself, or when searching in
                // sub-objects.
                moveToWasteBasket = !new Microsoft.VisualBasic.Devices.Keyboard().ShiftKeyDown
                                    && !wasteBasketOid.IsEmptyOrUnspecified() 
                                    && !ApplicationServer.Converters.OID.Equals(wasteBasketOid, ObjectHolder.Id) 
                                    && !SearchInSubObjects;
            }

            ISelectionProvider selectionProvider = _ObjectContainerControl.Selection;
            int selectionIndex = selectionProvider.GetFirstSelectedIndex();
            // With no selected row there is nothing to confirm or delete.
            if (selectionIndex == -1)
            {
                return;
            }
            // The question matches the chosen mode; any answer but Yes cancels.
            if (MessageBox.Show(moveToWasteBasket ? Resource.MoveToWasteBasket : DeleteObjectsMessageBoxText,
                DeleteObjectsMessageBoxCaption
                , MessageBoxButtons.YesNo
                , MessageBoxIcon.Exclamation) != DialogResult.Yes)
            {
                return;
            }

            List<DS.OID> objectsToRemove = new List<DS.OID>();
            // A do-while fits here because the first index has already been checked to be
            // non-negative.
            do
            {
                objectsToRemove.Add(selectionProvider.GetObjectOID(selectionIndex));
                var nextIndex = selectionProvider.GetNextSelectedIndex(selectionIndex);

                selectionIndex = nextIndex;

            } while (selectionIndex >= 0);

            DeleteSelectedObjectsProcessing(objectsToRemove.ToArray(), moveToWasteBasket);

            // Once the container is empty the selection is reset, so no stale index remains.
            if (_ObjectContainerControl.ObjectContainer.Count == 0)
            {
                selectionProvider.ResetSelection();
            }
        }

        public virtual void DeleteSelectedObjectsProcessing(DS.OID[] objectsToRemove, bool moveToWasteBasket)
        {
            // Before deleting, the preview form is closed with its changes discarded and then
            // force-shut, and the OIDs are dropped from the pending read-flag list of the forms
            // support.
            using (new SystemWaitCursor())
            {
                _ObjectContainerControl.FormPreviewQueryShutdown(ShutdownMode.ForgetChanges);
                if (_ObjectContainerControl.FormsSupport != null)
                {
                    _ObjectContainerControl.FormsSupport.RemoveFromOIDsToSetReadFlags(objectsToRemove);
                }
                _ObjectContainerControl.ForceShutdownFormPreview();

                try
                {
                    _DoDeleteSelectedObjects(moveToWasteBasket, objectsToRemove);
                }
                catch (Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.ObjectNotExists err)
                {
                    ErrorUI.ExceptionForm.ShowException(Resource.ObjectNotExist, err.StackTrace, DeleteObjectsMessageBoxCaption);
                }
                catch (DS.AccessDenied err)
                {
                    ErrorUI.ExceptionForm.ShowException(Resource.AccessDeniedText, err.StackTrace, DeleteObjectsMessageBoxCaption);
                }
                catch (JalmeZoObjectLockedException lockException)
                {
                    UIException.ShowJalmeZoObjectLockedException(ObjectHolder.Session, lockException, Resource.AccessDeniedText);
                }
                catch (JalmeZo.ApplicationServer.AccessControl.AccessDenied accessDenied)
                {
                    AccessControl.AccessDenied.AccessDeniedForm.ShowForm(this, ObjectHolder.Session, accessDenied);
                }
                catch (Exception err)
                {
                    ErrorUI.ExceptionForm.ShowException(err, DeleteObjectsMessageBoxCaption);
                }

                // Errors are shown rather than rethrown, so the after-delete event, the reload and
                // DirtyChanged run whether the deletion succeeded or not.
                OnAfterDeleteSelectedObjects(EventArgs.Empty);

                // Делаем перезагрузку папки для обновления содержимого и состояния "грязности" формы
                _NeedReloadVirtualContainer = true;
                _ObjectContainerControl.Reload();
                RaiseDirtyChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Признак того, что надо искать во всех подобъектах папки и параметров
        /// </summary>
        private bool SearchInSubObjects
        {
            get
            {
                // With a search control, its nullable setting decides and a null value gives
                // false; without one the stored field _SearchInSubObjects is returned.
                if (_SearchControl != null)
                {
                    bool? result = _SearchControl.SearchInSubObjects;
                    if (result.HasValue)
                    {
                        return result.Value;
                    }
                }
                else return _SearchInSubObjects;

                return false;
            }
        }


        /// <summary>
        /// Переместить объекты из текущей папки (ЕСЛИ оно там есть) в другую.
        /// </summary>
        /// <param name="destinationFolderOID">Целевая папка</param>
        /// <param name="objectOIDs">Перемещаемые объекты</param>
        protected virtual void DoMoveSelectedObjectsToFolder(DS.OID destinationFolderOID, params DS.OID[] objectOIDs)
        {
            // Moves nothing when the destination is empty or unspecified, when it is this holder
            // itself, or when the holder is new and unsaved.
            if (!ApplicationServer.Converters.OID.IsEmptyOrUnspecified(destinationFolderOID)
                && !ApplicationServer.Converters.OID.Equals(destinationFolderOID, ObjectHolder.Id) //попытка перемещения на самого себя
                && !IsNew
                )
            {
                DS.TPropertyTag tag = ContainerAttribute.Tag;

                if (!PropertyTag.Equals(tag, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Documents.Tag)
                    && !PropertyTag.Equals(tag, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Folders.Tag))
                {
                    // если атрибут не атрибут папок или документов в ней, то перемещаем через атрибут Documents
                    tag = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Documents.Tag;
                }

                // The source side always uses ContainerAttribute.Tag and only the destination tag
                // is mapped; when searching in sub-objects the move goes through
                // SearchInSubObjectsHelper for this holder and tag instead of a direct
                // MoveChildren.
                if (SearchInSubObjects)
                {
                    new SearchInSubObjectsHelper(ObjectHolder, ContainerAttribute.Tag).MoveObjects(destinationFolderOID, tag, objectOIDs);
                }
                else
                {
                    ObjectHolder.Session.ObjectDataManager.MoveChildren(ObjectHolder.Id, ContainerAttribute.Tag, destinationFolderOID, tag, objectOIDs);
                }
            }
        }

        /// <summary>
        /// Batch size for deletion: _DoDeleteSelectedObjects sends at most 17 OIDs in each
        /// DoDeleteSelectedObjects call.
        /// </summary>
        const int _MoveFilesCountMax = 17;

        /// <summary>
        /// Runs the deletion under a progress form with a stop button and checks the stop flag
        /// between batches; an exception inside the worker is kept and rethrown once
        /// ExecuteWithProgressForm has returned.
        /// </summary>
        private void _DoDeleteSelectedObjects(bool moveToWasteBasket, params DS.OID[] objectOIDs)
        {
            Exception error = null;
            ProgressExecutor executor = new ProgressExecutor();
            executor.ManualProgress = true;
            executor.Progress = 0;
            executor.Text = Resource.RemovingObjectsText;
            executor.ProgressString = Resource.RemovingObjectsText;
            executor.ShowStopButton = true;
            FontApplier.ApplyFont(executor.ProgressForm.Form);
            executor.ExecuteWithProgressForm(null, delegate
            {
                // Each object is worth 100/count percent; for 40 objects that is 2.5.
                double progressProcent = 100.0 / objectOIDs.Length;
                double progress = 0;
                try
                {
                    int count = objectOIDs.Length;
                    for (int i = 0; i < count; i += _MoveFilesCountMax)
                    {
                        if (executor.StopProgress)
                        {
                            break;
                        }
                        // The label counts the objects handled before this batch, e.g. "17/40" at
                        // the start of the second batch of 40.
                        executor.ProgressString = string.Concat(Resource.RemovingObjectsText, " ", i, "/", count);

                        // The last batch takes only the remainder: 40 objects go out as batches of
                        // 17, 17 and 6.
                        int arrayLength = Math.Min(_MoveFilesCountMax, count - i);
                        DS.OID[] filesToRemove = new DS.OID[arrayLength];
                        for (int j = 0; j < arrayLength; j++)
                        {
                            filesToRemove[j] = objectOIDs[j + i];
                        }

                        DoDeleteSelectedObjects(moveToWasteBasket, filesToRemove);
                        // Each batch adds 17 objects' worth, capped at 100; for 40 objects that is
                        // 42.5 per batch, shown as 42, 85 and then 100.
                        progress += progressProcent * _MoveFilesCountMax;
                        executor.Progress = Math.Min((int)progress, 100);
                    }
                }
                catch (Exception err)
                {
                    error = err;
                }
            });
            if (error != null)
            {
                throw error;
            }
        }

        /// <summary>
        /// Удалить объекты из папки.
        /// </summary>
        /// <param name="moveToWasteBasket">Перенести в корзину</param>
        /// <param name="objectOIDs">OID объекты</param>
        protected virtual void DoDeleteSelectedObjects(bool moveToWasteBasket, params DS.OID[] objectOIDs)
        {
            // For a new holder the OIDs are only removed from its in-memory container, and
            // DirtyChanged is raised with the dirty state taken before the removal.
            if (IsNew)
            {
                bool dirty = Dirty;
                ObjectHolder.RemoveObjects(ContainerAttribute, objectOIDs);
                RaiseDirtyChanged(dirty);
                return;
            }

            // Before the move each object is marked read, with one ObjectReaded property set to
            // true, in a single SetProperties call; a failure of this marking is ignored, so the
            // move to the waste basket still happens.
            if (moveToWasteBasket)
            {
                try
                {
                    var obj = new List<DS.OID>(objectOIDs.Length);
                    var prop = new List<DS.ObjectProperty[]>(objectOIDs.Length);
                    DS.ObjectProperty object_readed = new DS.ObjectProperty();
                    object_readed.PropertyTag = JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectReaded;
                    object_readed.Value.SetbVal(true);
                    for (int i = 0; i < objectOIDs.Length; i++)
                    {
                        prop.Add(new[] { object_readed });
                        obj.Add(objectOIDs[i]);
                    }
                    if (obj.Count != 0)
                    {
                        ObjectHolder.Session.ObjectDataManager.SetProperties(obj.ToArray(), prop.ToArray());
                    }
                }
                catch { }
                DoMoveSelectedObjectsToFolder(WasteBasketOID, objectOIDs);
            }
            else
            {
                // Otherwise the children are removed through SearchInSubObjectsHelper when
                // searching in sub-objects, or from this holder's container attribute on the
                // server.
                if (SearchInSubObjects)
                {
                    new SearchInSubObjectsHelper(ObjectHolder, ContainerAttribute.Tag).DeleteObjects(objectOIDs);
                }
                else
                {
                    ObjectHolder.Session.ObjectDataManager.RemoveChildren(ObjectHolder.Id, ContainerAttribute.Tag, objectOIDs);
                }
            }
        }


        /// <summary>
        /// Установить обработку событий <see cref="ObjectContainer"/>
        /// </summary>
        private void _AdviseOnObjectContainerEvents()
        {
            // Unsubscribing first keeps repeated calls from attaching the same handlers twice.
            this._UnadviseOnObjectContainerEvents();
            this._ObjectContainerControl.ContentChanged += this._ObjectContainerControl_ContentChanged;
            this._ObjectContainerControl.SelectionChanged += this._ObjectContainerControl_SelectionChanged;
        }
        #endregion
    }
}
