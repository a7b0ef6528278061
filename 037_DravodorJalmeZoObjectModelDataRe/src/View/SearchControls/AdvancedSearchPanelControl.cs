/*
 * The control hosts a search-condition builder and, on demand, a virtual-folder edit panel beneath
 * it. When a search is started, it turns the builder's expression into a TableRestriction.
 * Expanding the virtuality section creates the folder panel the first time, loads its stored
 * restriction into the builder and grows the control's height. Collapsing hides the panel and
 * restores the expression captured at expansion. While the section is expanded, each expression
 * edit is written back to the folder panel, and the _InLoad flag stops that echo while conditions
 * are being loaded. Persistence calls go to the folder panel when it exists and otherwise return
 * neutral results, and a custom layout engine places the children and sets the height from screen
 * DPI and the configured font size.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.Layout;
using System.Drawing;

using DS;
using Dravodor.FUIS;
using Dravodor.FUIS.ErrorUI;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Folder;
using Dravodor.JalmeZo.ObjectModel.Data.Searching.SearchBuilder;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.SearchControls.SearchBuilder.UI;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.VirtualFolders;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching.Dom;
using ExpressionTranslator = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching.ExpressionTranslator;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.SearchControls {
    /// <summary>
    /// Панель задания параметров расширенного поиска
    /// </summary>
    public class AdvancedSearchPanelControl : UserControl, IPersistObject {

        /// <summary>
        /// Высота объекта при dpi равном 120
        /// </summary>
        private int _ControlHeight120DPI;
        /// <summary>
        /// Высота объекта при измененном шрифте (Заказ: 73355)
        /// </summary>
        private int _ControlHeightFont;
        /// <summary>
        /// Отступ управляющей кнопки виртуальности от верха контейнера при измененном шрифте
        /// </summary>
        private int _VirtualityIndent;

        /// <summary>
        /// Backing field for IsVirtualityExpanded.
        /// _TrySaveTableRestrictionToVirtualFolderEditControl reads it directly, so edits reach the
        /// folder panel only while the section is shown.
        /// </summary>
        private bool _IsVirtualityExpanded;

        /// <summary>
        /// Both heights are taken from Height after InitializeComponent has applied the designer
        /// resources. The layout engine later forces one of them onto the control while the
        /// virtuality section is collapsed.
        /// </summary>
        public AdvancedSearchPanelControl() {
            InitializeComponent();
            FontApplier.ApplyFont(this);

            _ToolTip.ToolTipIcon = ToolTipIcon.Info;
            // This replaces the tooltip title that InitializeComponent set, so the resource text
            // is the one shown.
            _ToolTip.ToolTipTitle = JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.Resource.ManageVirtuality;

            // Used by the layout engine when the screen DPI is 120 or more and the section is
            // collapsed. On other screens it is ignored.
            _ControlHeight120DPI = this.Height - 50;
            _ControlHeightFont = 0;

            int fontSize = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ApplicationSettings.ProcessorAcceleration.Settings.Default.InterfaceElementsTextSize;
            // Font sizes of 8 or less, and the unset value 0, leave _ControlHeightFont at 0. The
            // layout engine treats 0 as "no font adjustment" for both the height and the button
            // position.
            if (fontSize != 0 && fontSize > 8){
                if (fontSize > 12){
                    // Sizes above 12 are clamped here, so a size of 14 takes the same offsets as
                    // 12.
                    fontSize = 12;
                }
                // Worked example: with size 11 and a designer Height of 300, _VirtualityIndent
                // becomes 35 and _ControlHeightFont becomes 210. The layout engine then places the
                // button top at 210 - 35 = 175.
                switch (fontSize) {
                    case 9:
                        _VirtualityIndent = 30;
                        _ControlHeightFont = this.Height - 40;
                        break;
                    case 10:
                        _VirtualityIndent = 30;
                        _ControlHeightFont = this.Height - 60;
                        break;
                    case 11:
                        _VirtualityIndent = 35;
                        _ControlHeightFont = this.Height - 90;
                        break;
                    case 12:
                        _VirtualityIndent = 40;
                        _ControlHeightFont = this.Height - 120;
                        break;
                    default:
                        break;
                }
                    
            }
        }

        #region IPersistObject Implementations

        /// <summary>
        /// Поставщик служб ODM
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public IServiceProvider ServiceProvider { get; set; }
        #endregion

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public ISearchBuilder SearchBuilder {
            // Exposes the builder control through ISearchBuilder. IsVirtualityExpanded uses it to
            // capture and restore the expression.
            get { return _SearchBuilderControl; }
        }

        /// <summary>
        /// Skipped in design mode, so the designer never sets the runtime union preference on the
        /// builder.
        /// </summary>
        private void AdvancedSearchPanelControl_Load(object sender, EventArgs e) {
            if (DesignMode) {
                return;
            }
            // Отношения между критериями поиска устанавливаются по умолчанию
            _SearchBuilderControl.ConditionUnionFlags = SearchBuilderConditionUnionFlags.PreferAnd;
        }
        
        /// <summary>
        /// Each call builds a new translator bound to the builder's default site and gives it the
        /// current expression. The nullable result is used both for searches and for writes to the
        /// folder panel.
        /// </summary>
        private System.Nullable<TableRestriction> _CreateTableRestriction(){
            ExpressionTranslator expTranslator = SearchBuilderService.CreateExpressionTranslator(_SearchBuilderControl.ExpressionTranslatorDefaultSite);
            expTranslator.Expression = _SearchBuilderControl.Expression;
            return expTranslator.ToNullableTableRestriction();
        }
            
        
        /// <summary>
        /// Запуск поиска
        /// </summary>
        private void _DoSearchButton_Click(object sender, EventArgs e) {
            // Сохранение объекта при запуске поиска
            if (_VirtualFolderEditPanelControl != null && _VirtualFolderEditPanelControl.Dirty && _ObjectSite != null && _ObjectSite.SaveObject() == ActionStatus.Failed) {
                // A folder panel with unsaved changes is saved through the object site first. If
                // that save fails, the search stops before either result property changes and
                // before SearchRequested fires.
                return;
            }
            // When the folder panel uses virtuality, subscribers receive a null restriction and a
            // null sub-object flag, whatever the builder contains.
            if (IsVirtualityExpanded && _VirtualFolderEditPanelControl!= null && _VirtualFolderEditPanelControl.UseVirtuality) {
                this.TableRestriction = null;
                this.SearchInSubObjects = null;
            } else {// "В подобъектах" не влияет на поиск в виртуальной папке.
                this.TableRestriction = _CreateTableRestriction();
                // The sub-object flag is passed on only while its checkbox is visible, and the
                // IsVirtualityExpanded setter hides that checkbox on expansion. Otherwise the
                // value is null, meaning "not specified".
                if (_SearchBuilderControl.SearchInSubObjectsVisible) {
                    this.SearchInSubObjects = _SearchBuilderControl.SearchInSubObjects;
                }else {
                    this.SearchInSubObjects = null;
                }
            }
            // Raised only after both properties are set, so handlers can read TableRestriction and
            // SearchInSubObjects from this control.
            OnSearchRequested();
        }

        /// <summary>
        /// Искать в подобъектах
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool? SearchInSubObjects { get; set; }
        
        /// <summary>
        /// Ограничение таблицы на выборку записей
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public TableRestriction? TableRestriction { get; set; }
        
        /// <summary>
        /// Runs on every expression edit, but only writes while the section is expanded and the
        /// panel exists. This keeps the folder's stored restriction equal to what the builder
        /// shows.
        /// </summary>
        private void _TrySaveTableRestrictionToVirtualFolderEditControl() {
            if (!_IsVirtualityExpanded) {
                return;
            }
            if (_VirtualFolderEditPanelControl == null) {
                return;
            }
            _VirtualFolderEditPanelControl.TableRestriction = _CreateTableRestriction();
        }
        
        /// <summary>
        /// Expects _VirtualFolderEditPanelControl to be non-null; every caller runs only while the
        /// section is expanded, which means the panel has been created. _InLoad is set so that the
        /// ExpressionChanged events raised here neither write back to the panel nor drop the
        /// snapshot.
        /// </summary>
        private void _LoadTableRestrictionFromVirtualFolderEditControl() {
            _InLoad = true;
            try {
                if (_VirtualFolderEditPanelControl.UseVirtuality) {
                    _VirtualityIsInheritedFromSearchConditions = false;
                    // The builder is cleared first, so a folder with no stored restriction shows
                    // an empty builder instead of the conditions left over from before.
                    _SearchBuilderControl.Expression = null;
                    TableRestriction? tableRestriction = _VirtualFolderEditPanelControl.TableRestriction;
                    if (tableRestriction.HasValue) {
                        ExpressionTranslator expTranslator = SearchBuilderService.CreateExpressionTranslator(_SearchBuilderControl.ExpressionTranslatorDefaultSite);
                        expTranslator.FromTableRestriction(tableRestriction.Value);
                        _SearchBuilderControl.Expression = expTranslator.Expression;
                    }
                } else {
                    // A folder without virtuality takes its conditions from the builder. With this
                    // flag set, later edits discard the snapshot taken on expansion.
                    this._VirtualityIsInheritedFromSearchConditions = true;
                }
            } catch (Exception exception) {
                // Load errors are shown in a dialog instead of propagating. The finally block
                // still clears _InLoad, so event handling resumes afterwards.
                ExceptionForm.ShowException(JalmeZo.ObjectModel.DataRepresentation.View.VirtualFolders.Resources.FailedToLoadSearchCondition, exception.ToString(), "JalmeZo");
            } finally {
                _InLoad = false;
            }
        }
        
        
        #region Объявление SearchRequested

        /// <summary>
        /// Запрошен поиск
        /// </summary>
        public event EventHandler SearchRequested { add { this.Events.AddHandler(_OnSearchRequestedEventKey, value); } remove { this.Events.RemoveHandler(_OnSearchRequestedEventKey, value); } }

        /// <summary>
        /// A static key shared by all instances. Handlers are stored in the component's Events list
        /// under this key, not in a delegate field.
        /// </summary>
        static private object _OnSearchRequestedEventKey = new object();

        virtual protected void OnSearchRequested() {
            // The delegate is looked up at raise time. With no subscribers nothing happens.
            EventHandler handler = (EventHandler)this.Events[_OnSearchRequestedEventKey];
            if (handler == null) {
                return;
            }
            handler(this, EventArgs.Empty);
        }

        #endregion Объявление SearchRequested

        /// <summary>
        /// Any edit drops the last computed restriction, so a stale value is never handed out
        /// before the next search rebuilds it.
        /// </summary>
        private void _SearchBuilderControl_ExpressionChanged(object sender, EventArgs e) {
            this.TableRestriction = null;
            if (!_InLoad) {
                this._TrySaveTableRestrictionToVirtualFolderEditControl();
                // Trace: if the panel is expanded for a folder without virtuality and the user
                // then edits a condition, _SearchExpression becomes null. Collapsing afterwards
                // assigns null to the builder's Expression instead of the captured expression.
                if (this._VirtualityIsInheritedFromSearchConditions) {
                    this._SearchExpression = null;
                }
            }
        }

        #region Public event VirtualityExpansionChanged Члены

        /// <summary>
        /// Uses the same Events-list pattern as SearchRequested, with its own static key.
        /// </summary>
        public event EventHandler VirtualityExpansionChanged { add { this.Events.AddHandler(_VirtualityExpansionChangedEventKey, value); } remove { this.Events.RemoveHandler(_VirtualityExpansionChangedEventKey, value); } }

        static private object _VirtualityExpansionChangedEventKey = new object();

        virtual protected void OnVirtualityExpansionChanged() {
            EventHandler handler = (EventHandler)this.Events[_VirtualityExpansionChangedEventKey];
            if (handler == null) {
                return;
            }
            handler(this, EventArgs.Empty);
        }

        #endregion Public event VirtualityExpansionChanged

        /// <summary>
        /// Панель задания параметров виртуальной папки видна
        /// </summary>
        public bool IsVirtualityExpanded {
            get { return _IsVirtualityExpanded; }
            // Assigning the current value returns at once. No height change, panel toggle or event
            // occurs in that case.
            set {
                if (_IsVirtualityExpanded == value) {
                    return;
                }
                _IsVirtualityExpanded = value;
                // "В подобъектах" не показывается при развёрнутой виртуальности
                _SearchBuilderControl.SearchInSubObjectsVisible = !value;
                // Snapshot taken before the panel is shown. Collapsing restores it at
                // the end.
                if (value) {
                    this._SearchExpression = this.SearchBuilder.Expression;
                }
                // Layout is suspended so that the height change and any control addition are laid
                // out once, at ResumeLayout.
                this.SuspendLayout();
                if (_IsVirtualityExpanded) {
                    using (new SystemWaitCursor()) {
                        // The panel is created on first expansion only. Its session comes from the
                        // builder and its service provider from this control, and its handlers are
                        // attached once. It is loaded with the object if LoadObject has already
                        // run.
                        if (_VirtualFolderEditPanelControl == null) {
                            _VirtualFolderEditPanelControl = new VirtualFolderEditPanelControl();
                            _VirtualFolderEditPanelControl.Dock = DockStyle.Bottom;
                            _VirtualFolderEditPanelControl.Session = _SearchBuilderControl.Session;
                            _VirtualFolderEditPanelControl.ServiceProvider = ServiceProvider;
                            _VirtualFolderEditPanelControl.DirtyChanged += new EventHandler(_VirtualFolderEditPanelControl_DirtyChanged);
                            _VirtualFolderEditPanelControl.WholeDatabaseSearchChanging += new CancelEventHandler(_VirtualFolderEditPanelControl_WholeDatabaseSearchChanging);
                            if (_LoadedObject != null) {
                                _VirtualFolderEditPanelControl.LoadObject(_LoadedObject, _ContextContainerAttribute, _ObjectSite);
                            }
                            // Conditions are loaded into the builder before the panel is added and
                            // the control resized.
                            _LoadTableRestrictionFromVirtualFolderEditControl();
                            this.Controls.Add(_VirtualFolderEditPanelControl);
                            // The height grows by the panel height here and shrinks by the same
                            // amount on collapse. The net change is zero as long as the panel's
                            // height does not change in between.
                            this.Height += _VirtualFolderEditPanelControl.Height;
                        } else {
                            _LoadTableRestrictionFromVirtualFolderEditControl();
                            _VirtualFolderEditPanelControl.Show();
                            this.Height += _VirtualFolderEditPanelControl.Height;
                        }
                    }
                    _VirtualityButton.Image = Dravodor.JalmeZo.ObjectModel.Properties.Resources.navigate_up18x18;
                } else {
                    // The collapse path can dereference the panel without a check. The value can
                    // only turn false after having been true, and turning it true created the
                    // panel.
                    _VirtualFolderEditPanelControl.Hide();
                    this.Height -= _VirtualFolderEditPanelControl.Height;
                    _VirtualityButton.Image = Dravodor.JalmeZo.ObjectModel.Properties.Resources.Filter_Small_16x16;
                    this.SearchBuilder.Expression = this._SearchExpression;
                }
                this.ResumeLayout();
                // Raised after layout resumes, so handlers see the final height.
                OnVirtualityExpansionChanged();
            }
        }

        /// <summary>
        /// Shows a confirmation only outside loading, when the panel's WholeDatabaseSearch reads
        /// true and the builder has no conditions. Choosing Cancel sets e.Cancel, which cancels the
        /// change.
        /// </summary>
        private void _VirtualFolderEditPanelControl_WholeDatabaseSearchChanging(object sender, CancelEventArgs e) {
            if (_InLoad) {
                return;
            }
            if (!_VirtualFolderEditPanelControl.WholeDatabaseSearch) {
                return;
            }
            if (_SearchBuilderControl.HasConditions) {
                return;
            }
            if (MessageBox.Show(JalmeZo.ObjectModel.DataRepresentation.View.VirtualFolders.Resources.SearchConditionsNotSet, Dravodor.JalmeZo.ApplicationServer.ProductName.Name, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.Cancel) {
                e.Cancel = true;
            } 
        }



        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button _VirtualityButton;
        private System.Windows.Forms.ToolTip _ToolTip;
        private Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.SearchControls.SearchBuilder.UI.SearchBuilderControl _SearchBuilderControl;
        
        /// <summary>
        /// Disposes the designer container, which owns the tooltip. The base call then disposes
        /// child controls in Controls, which include the folder panel once it has been added.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Панель задания параметров виртуальной папки
        /// </summary>
        private JalmeZo.ObjectModel.DataRepresentation.View.VirtualFolders.VirtualFolderEditPanelControl _VirtualFolderEditPanelControl;
        /// <summary>
        /// Expression captured on expansion and written back on collapse. Edits set it to null
        /// while virtuality is inherited from search conditions.
        /// </summary>
        private Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching.Dom.Expression _SearchExpression;
        /// <summary>
        /// Kept by LoadObject together with the attribute and site, so a panel created later can
        /// still be loaded with the same object.
        /// </summary>
        private ObjectModel.Data.IObjectHolder _LoadedObject;
        private ObjectModel.Data.IAttributeDescriptionHolder _ContextContainerAttribute;

        /// <summary>
        /// Re-raises the panel's dirty notification as this control's DirtyChanged.
        /// </summary>
        private void _VirtualFolderEditPanelControl_DirtyChanged(object sender, EventArgs e) {
            this.OnDirtyChanged();
        }
        
        /// <summary>
        /// Used by _DoSearchButton_Click to save a dirty folder before searching.
        /// </summary>
        private IObjectSite _ObjectSite;
        
        /// <summary>
        /// Set while loading: true when the folder does not use virtuality, false when it does.
        /// </summary>
        private bool _VirtualityIsInheritedFromSearchConditions;
        /// <summary>
        /// Флаг загрузки: подавляет реакцию обработчиков событий во время загрузки условий
        /// </summary>
        private bool _InLoad;
        /// <summary>
        /// When CanDeleteFolderHelper rejects the loaded object, a warning is shown and the section
        /// is not toggled.
        /// </summary>
        private void _VirtualityButton_Click(object sender, EventArgs e) {
            if (!CanDeleteFolderHelper.CanDeleteFolder(_LoadedObject)) {
                MessageBox.Show(JalmeZo.ObjectModel.DataRepresentation.View.VirtualFolders.Resources.VirtualityNotUsedOnSystemFoldersMessageText, JalmeZo.ObjectModel.DataRepresentation.View.VirtualFolders.Resources.ManageVirtuality, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            IsVirtualityExpanded = !IsVirtualityExpanded;
        }

        /// <summary>
        /// VirtualityButtonVisible wraps the same button visibility. LoadObject hides the button
        /// for unsupported container tags, and a later set through either property can show it
        /// again.
        /// </summary>
        public virtual bool VirtualityEnabled {
            get { return _VirtualityButton.Visible; }
            set { _VirtualityButton.Visible = value; }
        }

        /// <summary>
        /// Returns false until the folder panel exists.
        /// </summary>
        public bool IsNewObject {
            get { return _VirtualFolderEditPanelControl != null && _VirtualFolderEditPanelControl.IsNewObject; }
        }

        /// <summary>
        /// Объект был модифицирован
        /// </summary>
        public bool Dirty {
            get { return _VirtualFolderEditPanelControl != null && _VirtualFolderEditPanelControl.Dirty; }
        }

        public void InitNewObject(IObjectHolder newObject, IAttributeDescriptionHolder contextContainerAttribute, IObjectSite objectSite) {
            if (_VirtualFolderEditPanelControl != null) {
                _VirtualFolderEditPanelControl.InitNewObject(newObject, contextContainerAttribute, objectSite);
            }
        }

        /// <summary>
        /// Загрузка объекта
        /// </summary>
        public void LoadObject(IObjectHolder loadedObject, IAttributeDescriptionHolder contextContainerAttribute, IObjectSite objectSite) {
            // The builder is cleared even for an unsupported tag. That path returns before the
            // object, attribute and site are stored. contextContainerAttribute must be non-null,
            // since its Tag is read.
            this._SearchBuilderControl.Clear();
            if (!Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.VirtualFolders.VirtualFolderEditPanelControl.IsContainerTagFeasible(contextContainerAttribute.Tag)) {
                _VirtualityButton.Hide();
                return;
            }
            this._LoadedObject = loadedObject;
            this._ContextContainerAttribute = contextContainerAttribute;
            this._ObjectSite = objectSite;
            
            if (_VirtualFolderEditPanelControl != null) {
                _VirtualFolderEditPanelControl.LoadObject(loadedObject, contextContainerAttribute, objectSite);
            }
            // When the section is already open, the builder is refilled from the newly loaded
            // folder.
            if (IsVirtualityExpanded) {
                _LoadTableRestrictionFromVirtualFolderEditControl();
            }
        }
        
        /// <summary>
        /// Without a panel, saving is always allowed. With a panel, the panel's CanSave is checked
        /// first, and the builder's EnsureThatFillingCompleted is called only if that passes.
        /// </summary>
        public bool CanSave {
            get {
                if (_VirtualFolderEditPanelControl != null) {
                    if (!_VirtualFolderEditPanelControl.CanSave) {
                        return false;
                    }
                    if (!_SearchBuilderControl.EnsureThatFillingCompleted()) {
                        return false;
                    } 
                }
                return true;
            }
        }

        /// <summary>
        /// Without a panel there is nothing to persist, so Done is returned.
        /// </summary>
        public ActionStatus Save() {
            if (_VirtualFolderEditPanelControl != null) {
                return _VirtualFolderEditPanelControl.Save();
            }
            return ActionStatus.Done;
        }
        
        public void SaveCompleted() {
            if (_VirtualFolderEditPanelControl != null) {
                _VirtualFolderEditPanelControl.SaveCompleted();
            }
        }

        /// <summary>
        /// Можно ли удалить объект
        /// </summary>
        public bool DeleteAllowed { get { return _VirtualFolderEditPanelControl == null || _VirtualFolderEditPanelControl.DeleteAllowed; } }

        /// <summary>
        /// Done is returned whether or not the panel exists.
        /// </summary>
        public ActionStatus Delete() {
            if (_VirtualFolderEditPanelControl != null) {
                _VirtualFolderEditPanelControl.Delete();
            }
            return ActionStatus.Done;
        }
        
        public void DeleteCompleted() {
            if (_VirtualFolderEditPanelControl != null) {
                _VirtualFolderEditPanelControl.DeleteCompleted();
            }
        }

        /// <summary>
        /// Объект был модифицирован
        /// </summary>
        public event EventHandler DirtyChanged;

        /// <summary>
        /// Called only from the panel's DirtyChanged handler.
        /// </summary>
        void OnDirtyChanged() {
            if (this.DirtyChanged != null) {
                this.DirtyChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The builder's SearchButtonPressed is wired to _DoSearchButton_Click and its
        /// ExpressionChanged to the sync handler. These two events drive searching and write-back.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdvancedSearchPanelControl));
            this._VirtualityButton = new System.Windows.Forms.Button();
            this._ToolTip = new System.Windows.Forms.ToolTip(this.components);
            this._SearchBuilderControl = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.SearchControls.SearchBuilder.UI.SearchBuilderControl();
            this.SuspendLayout();
            // 
            // _VirtualityButton
            // 
            this._VirtualityButton.Image = global::Dravodor.JalmeZo.ObjectModel.Properties.Resources.Filter_Small_16x16;
            resources.ApplyResources(this._VirtualityButton, "_VirtualityButton");
            this._VirtualityButton.Name = "_VirtualityButton";
            this._ToolTip.SetToolTip(this._VirtualityButton, resources.GetString("_VirtualityButton.ToolTip"));
            this._VirtualityButton.UseVisualStyleBackColor = true;
            this._VirtualityButton.Click += new System.EventHandler(this._VirtualityButton_Click);
            // 
            // _ToolTip
            // 
            this._ToolTip.ToolTipTitle = "Віртуальність";
            // 
            // _SearchBuilderControl
            // 
            resources.ApplyResources(this._SearchBuilderControl, "_SearchBuilderControl");
            this._SearchBuilderControl.ExpressionTranslatorDefaultSite = null;
            this._SearchBuilderControl.MinimumSize = new System.Drawing.Size(530, 0);
            this._SearchBuilderControl.Name = "_SearchBuilderControl";
            this._SearchBuilderControl.SearchButtonVisible = true;
            this._SearchBuilderControl.SearchInSubObjects = false;
            this._SearchBuilderControl.SearchInSubObjectsVisible = true;
            this._SearchBuilderControl.ShowHiddenAttributesButtonVisible = true;
            this._SearchBuilderControl.ExpressionChanged += new System.EventHandler(this._SearchBuilderControl_ExpressionChanged);
            this._SearchBuilderControl.SearchButtonPressed += new System.EventHandler(this._DoSearchButton_Click);
            // 
            // AdvancedSearchPanelControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._VirtualityButton);
            this.Controls.Add(this._SearchBuilderControl);
            this.Name = "AdvancedSearchPanelControl";
            this.Load += new System.EventHandler(this.AdvancedSearchPanelControl_Load);
            this.ResumeLayout(false);

        }



        #region Public property VirtualityButtonVisible Члены

        public bool VirtualityButtonVisible {
            get { return _VirtualityButton.Visible; }
            set { _VirtualityButton.Visible = value; }
        }

        #endregion Public property VirtualityButtonVisible

        /// <summary>
        /// Gives exact positions to the builder, the virtuality button and the folder panel, and
        /// forces the collapsed height.
        /// </summary>
        class AdvancedSearchPanelControlLayoutEngine : LayoutEngine {

            /// <summary>
            /// A single instance is created on first access and shared by all panels, since it
            /// holds no per-panel state.
            /// </summary>
            public static AdvancedSearchPanelControlLayoutEngine Instance {
                get {
                    if (_Instance == null) {
                        _Instance = new AdvancedSearchPanelControlLayoutEngine();
                    }
                    return _Instance;
                }
            }

            private static AdvancedSearchPanelControlLayoutEngine _Instance;

            /// <summary>
            /// Returns false without doing anything for a hidden panel or for a container that is
            /// not this control type.
            /// </summary>
            public override bool Layout(object container, LayoutEventArgs layoutEventArgs) {
                AdvancedSearchPanelControl panel = container as AdvancedSearchPanelControl;
                if (panel == null || !panel.Visible) {
                    return false;
                }
                // DPI is measured only once the builder has a session. Before that dpiX stays 0,
                // so only the font branch can apply.
                int dpiX = 0;
                if (panel._SearchBuilderControl.Session != null) {
                    using (Graphics g = panel.CreateGraphics()) {
                        dpiX = (int) g.DpiX;
                    }
                }
                // Height is forced only while collapsed, and the DPI branch takes precedence over
                // the font branch. When expanded, the setter's added panel height is left in
                // place.
                if (dpiX >= 120 && !panel.IsVirtualityExpanded) {
                    panel.Height = panel._ControlHeight120DPI;
                } else if (panel._ControlHeightFont != 0 && !panel.IsVirtualityExpanded){//(Заказ: 73355)
                    panel.Height = panel._ControlHeightFont;
                }
                // The builder spans the full width at the top and keeps its own height.
                panel._SearchBuilderControl.SetBounds(0, 0, panel.Width, panel._SearchBuilderControl.Height);
                int left = 5;
                // By default the button sits 30 pixels above the builder's bottom edge. With a
                // font adjustment it is measured from _ControlHeightFont instead; for example,
                // size 12 and a designer Height of 300 give a top of 300 - 120 - 40 = 140.
                int top = panel._SearchBuilderControl.Height - 30;
                if (panel._ControlHeightFont != 0) {//(Заказ: 73355)
                    top = panel._ControlHeightFont - panel._VirtualityIndent;
                }
                panel._VirtualityButton.SetBounds(left, top, panel._VirtualityButton.Width, panel._VirtualityButton.Height);
                if (panel._VirtualFolderEditPanelControl != null) {
                    // The panel goes 5 pixels below the button at full width, even while hidden.
                    // BringToFront puts it on top of any part of the builder it overlaps.
                    top += panel._VirtualityButton.Height + 5;
                    panel._VirtualFolderEditPanelControl.SetBounds(0, top, panel.Width, panel._VirtualFolderEditPanelControl.Height);
                    panel._VirtualFolderEditPanelControl.BringToFront();
                }
                // Returning true tells the parent container to perform layout again, as
                // LayoutEngine.Layout defines.
                return true;
            }
        }

        /// <summary>
        /// Replaces the default engine, so this control's children are placed only by the SetBounds
        /// calls above and their Dock settings do not position them.
        /// </summary>
        public override LayoutEngine LayoutEngine {
            get { return AdvancedSearchPanelControlLayoutEngine.Instance; }
        }
        
    }
}
