/*
 * Shows a panel of grouped-view report controls above a splitter, with an inplace object form
 * below it for the selected report. Setup waits for the reports container's LoadCompleted. That
 * handler builds the selection context and FormsSupport, subscribes events, then selects a report
 * or shows a welcome panel. Selecting a report with one source object opens it into the shared
 * selection context. When a child object-container form installs, it is restricted by the selected
 * view's table restriction plus the restrictions along the selected row's parent chain. Create,
 * delete and drag-reorder actions change the reports, and Shutdown releases everything in a fixed
 * order.
 */
#region Using

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Configuration;

using STD=Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.GroupedViews.GroupedViewsContainer;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.GroupedViews.Scheme;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using FUIS = Dravodor.FUIS;
using TL=Dravodor.TemplateLibrary;
using CsVs=Microsoft.VisualBasic;
using Dravodor.JalmeZo.ApplicationServer.Utilities.Events;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.GroupedViews.GroupedViewsContainer.SettingsManager;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.TemplateLibrary;
#endregion
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.GroupedViews.GroupedViewsContainer
{
    [ToolboxItem(false)]
    [Browsable(false)]
	public class GroupedViewsContainerForm : BasePropertiesControl, STD.BusinessLogic.GroupedViews.GroupedViewsContainer.IGroupedViewsContainerForm, IPersistComponentSettings, IToolStripProvider
    {
        #region Private fields

        /// <summary>
        /// Backing value for SaveSettings; it is only stored and returned here.
        /// </summary>
        private bool _SaveSettings = false;
        /// <summary>
        /// Created in the finally block of load completion and advised on session container events;
        /// Shutdown unadvises it only when it exists.
        /// </summary>
        private RecordsContainerObserver _RecordsContainerObserver;
        /// <summary>
        /// Replaced with a fresh instance during load completion just before FormsSupport is built
        /// on it, so the initializer instance only serves until then; Shutdown sets it to null.
        /// </summary>
        private GroupedViewsContainerFormSelectionContext _SelectionContext = new GroupedViewsContainerFormSelectionContext();
        /// <summary>
        /// Null until load completion, which is why UnadviseOnValuesChanged and Shutdown check it
        /// before use.
        /// </summary>
        private FormsSupport _FormsSupport;
        /// <summary>
        /// Size the reports container returns to when the lower form is shown again; saved before
        /// collapsing and also set from a newly created inplace form's size.
        /// </summary>
        private Size _ReportsContainerSize = new Size();
        /// <summary>
        /// Set when an installed child form is an object container, and cleared through
        /// _ClearObjectContainerInplaceForm.
        /// </summary>
        protected IObjectContainerInplaceForm2 _ObjectContainerInplaceForm;
        /// <summary>
        /// Returned by SettingsKey until a caller assigns another key.
        /// </summary>
        private string _SettingsKey = "GroupedViewsContainerForm";
        /// <summary>
        /// True only while the load-completion handler runs its setup; the finally block resets it
        /// even if setup throws.
        /// </summary>
        internal bool Loading;
        /// <summary>
        /// Set true after a report is deleted or reordered by drag and drop; Shutdown resets it to
        /// false.
        /// </summary>
        internal bool InternalDirty;
        private System.ComponentModel.IContainer components;
        #endregion
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.IView.Init(Dravodor.JalmeZo.ObjectModel.Data.IObjectHolder,Dravodor.JalmeZo.ObjectModel.DataRepresentation.IObjectSite,System.Boolean)")]
        protected override void Init(IObjectHolder objectHolder, IObjectSite objectSite, System.Boolean creation)
        {
            base.Init(objectHolder, objectSite, creation);
        }

        /// <summary>
        /// Controls are created by the designer code first; all further setup is deferred to the
        /// reports container's LoadCompleted event.
        /// </summary>
        public GroupedViewsContainerForm()
		{
			InitializeComponent();

            // Both controls dock to the top, and WinForms docks from the back of the z-order
            // first, so bringing the splitter to front lays it out after the reports container,
            // below it; Collapsed is then cleared, overriding the designer value of true.
            _Splitter.BringToFront();
			_Splitter.Collapsed = false;
            _ReportsContainer.BorderStyle = BorderStyle.Fixed3D;

            _ReportsContainer.LoadCompleted += new EventHandler(_ReportsContainer_LoadCompleted);

        }
    
        /// <summary>
        /// Runs once the reports container has loaded; it must build FormsSupport before
        /// AdviseOnValuesChanged, which subscribes to its events.
        /// </summary>
        void _ReportsContainer_LoadCompleted(object sender, EventArgs e)
        {
            Loading = true;
            try
            {
                // When the host view site provides tool strips, its main menu is reused so
                // MainMenu returns it; otherwise _MenuStrip stays null.
                IToolStripProvider toolStipProviderOfMainForm = this.ViewSite as IToolStripProvider;
                if (toolStipProviderOfMainForm != null)
                {
                    _MenuStrip = toolStipProviderOfMainForm.MainMenu;
                }

                // The new view site carries the session's server culture and this form as context,
                // and is handed with the new selection context to FormsSupport.
                DataRepresentation.ViewSite viewSite = new DataRepresentation.ViewSite();
                viewSite.ServerCultureInfo = Session.ServerCultureInfo;
                viewSite.ContextForm = this;
                _SelectionContext = new GroupedViewsContainerFormSelectionContext();
                _FormsSupport = new FormsSupport(_SelectionContext, viewSite, ObjectSite, this);
                AdviseOnValuesChanged();

                // ReportOIDs is built lazily from the container's controls here, and element 0 of
                // the array TL.Sets.GetValueArray returns becomes the selection.
                if (ReportOIDs.Count > 0)
                {
                    SelectedGroupedView = TL.Sets.GetValueArray(ReportOIDs)[0];
                }
                // Welcome mode is entered only when it is allowed and no report controls exist.
                if (NeedToAddWelcomeView && ReportOIDs.Count == 0)
                {
                    WelcomeViewMode = true;
                }
            }
            finally
            {
                // Activation and the records observer subscription happen even when setup above
                // throws.
                Loading = false;
                _ReportsContainer.Activate();

                _RecordsContainerObserver = new RecordsContainerObserver(ObjectHolder, this);
                ObjectHolder.Session.EventManager.AdviseOnContainerEvents(_RecordsContainerObserver);
            }

        }
        /// <summary>
        /// Looks through this form's direct children for the first
        /// InplaceFormCollectionContainerControl and stops after it. It syncs the show-container
        /// action's check, shows or hides that form, and resizes the reports container. When no
        /// such child exists, it resizes by the collapsed state alone. Example: form height 411 and
        /// splitter height 7 give a reports container 404 high while collapsed.
        /// </summary>
        void Splitter_CollapsedStateChanged(object          sender,
                                            EventArgs       e)
		{
            bool realForms = false;

            foreach (object obj in Controls)
            {
                if (obj is InplaceFormCollectionContainerControl)
                {
                    InplaceFormCollectionContainerControl form = obj as InplaceFormCollectionContainerControl;
                    realForms = true;

                    Dravodor.FUIS.Action action = _FindFUISActionByName(ActionShowContainerName);

                    if (action != null)
                    {
                        action.Checked = !_Splitter.Collapsed;
                    }
                    
                    form.Visible = !_Splitter.Collapsed;


                    if (!form.Visible)
                    {
                        // The current size is saved on every hide, so the later restore returns to
                        // the size just before this collapse.
                        _ReportsContainerSize = _ReportsContainer.Size;
                        _ReportsContainer.Size = new Size(_ReportsContainer.Width, Height - _Splitter.Height);
                        return;
                    }
                    _ReportsContainer.Size = _ReportsContainerSize;
                    
                    return;

                }
            }

            if(!realForms)
            {

                if (_Splitter.Collapsed)
                {
                    _ReportsContainerSize = _ReportsContainer.Size;

                    _ReportsContainer.Size = new Size(_ReportsContainer.Width, Height - _Splitter.Height);
                }
                else
                {
                    _ReportsContainer.Size = _ReportsContainerSize;
                }
            }
        }

        /// <summary>
        /// Each activation reloads the reports from the settings kept on the object holder, which
        /// also re-subscribes selection events, then syncs the show-container action's check with
        /// the splitter.
        /// </summary>
        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();

            ItemsCollection coll = SettingsLoader.LoadFromObjectHolder(ObjectHolder);

            _Reload(coll);

            Dravodor.FUIS.Action action = _FindFUISActionByName(ActionShowContainerName);

            if (action != null)
            {
                action.Checked = !_Splitter.Collapsed;
            }
        }

        /// <summary>
        /// Returns null when no action manager exists, so every caller checks the result before
        /// use.
        /// </summary>
        Dravodor.FUIS.Action _FindFUISActionByName(string name)
        {
            if (_ActionManager == null)
            {
                return null;
            }

            return _ActionManager.FindFUISAction(name);
        }
        #region WelcomeView stuff
        WelcomeViewPanel _WelcomeViewPanel = null;
        public System.Boolean NeedToAddWelcomeView = true;
        /// <summary>
        /// The panel is created once and reused; CreateNewClick is attached on each add and
        /// detached by _HideWelcomePanel and Shutdown.
        /// </summary>
        private  void _AddWelcomeView()
        {
            if (_WelcomeViewPanel == null)
            {
                _WelcomeViewPanel = new WelcomeViewPanel(false);
            }
            _WelcomeViewPanel.CreateNewClick += new EventHandler(_WelcomeViewPanel_CreateNewClick);

            _ReportsContainer.Controls.Add(_WelcomeViewPanel);
            // Forces layout so the added panel is placed at once.
            _ReportsContainer.PerformLayout();
        }

        private void _WelcomeViewPanel_CreateNewClick(object sender, EventArgs e)
        {
            CreateNewReport();
        }

        #endregion

        /// <summary>
        /// Loading the container with the settings collection comes first because the selection
        /// events below belong to the container's selection context.
        /// </summary>
        void _Reload(ItemsCollection coll)
        {
            _ReportsContainer.Load(ObjectHolder, coll);
            _AdviseOnEvents();
        }
        void _UnadviseOnEvents()
        {
          _ReportsContainer.SelectionContext.BeforeSelect -= new CancelEventHandler(SelectionContext_BeforeSelect);
            _ReportsContainer.SelectionContext.AfterSelect -= new EventHandler(SelectionContext_AfterSelect);
        }
        /// <summary>
        /// Removing before adding keeps a single subscription per handler across repeated reloads;
        /// removing a handler that was never added does nothing in C#.
        /// </summary>
        void _AdviseOnEvents()
        {
            _UnadviseOnEvents();
          _ReportsContainer.SelectionContext.BeforeSelect += new CancelEventHandler(SelectionContext_BeforeSelect);
            _ReportsContainer.SelectionContext.AfterSelect += new EventHandler(SelectionContext_AfterSelect);

        }

        /// <summary>
        /// Ignored while the splitter is collapsed. A report with exactly one source object has
        /// that object opened into the shared selection context; any other count collapses the
        /// splitter, which raises CollapsedStateChanged and hides the lower form. Listeners of this
        /// form's context are notified in both cases.
        /// </summary>
        void SelectionContext_AfterSelect(object sender, EventArgs e)
        {
            if (_Splitter.Collapsed)
            {
                return;
            }


            IGroupedViewControl selectedReport = _ReportsContainer.SelectionContext.SelectedGroupedView;
            if (selectedReport == null)
            {
                return;
            }

            using (new FUIS.SystemWaitCursor())
            {
                if (selectedReport.SourceOIDs.Count == 1)
                {

                    _SelectionContext.SelectedObject = ObjectHolder.OpenObject(null, selectedReport.SourceOIDs[0]);
                }
                else
                {
                    _Splitter.Collapsed = true;
                }
                
                 
                _SelectionContext.OnAfterSelect();
            }
        }

        /// <summary>
        /// Passing the same CancelEventArgs lets listeners of this form's context cancel the
        /// container's selection.
        /// </summary>
        void SelectionContext_BeforeSelect(object sender, CancelEventArgs e)
        {
            _SelectionContext.OnBeforeSelect(e);
        }

        
        /// <summary>
        /// Built on first access from the container's controls that implement IGroupedViewControl,
        /// keyed by object id with the OID comparer; a later control with the same id replaces an
        /// earlier one. The map stays cached until ReportOIDToInterface is set to null, as Shutdown
        /// does.
        /// </summary>
        private Dictionary<DS.OID, IGroupedViewControl> ReportOIDs
        {
            get
            {
                if(ReportOIDToInterface == null)
                {
                    ReportOIDToInterface = new Dictionary<DS.OID, IGroupedViewControl>(OID.EqualityComparer.Instance);

                    foreach (Control c in _ReportsContainer.Controls)
                    {
                        IGroupedViewControl control = c as IGroupedViewControl;
                        if (control != null)
                        {
                            ReportOIDToInterface[control.Object.Id] = control;
                        }
                    }
                }
                return ReportOIDToInterface;
            }
        }
		#region Dirty
		/// <summary>
		/// Called once from load completion, so the splitter and drag handlers are inactive before
		/// it; UnadviseOnValuesChanged removes the same handlers.
		/// </summary>
		private void AdviseOnValuesChanged()
		{
            _FormsSupport.InplaceFormActivated += new EventHandler(FormsSupport_InplaceFormActivated);
            _FormsSupport.InplaceFormCreated += new EventHandler(FormsSupport_InplaceFormCreated);
            _Splitter.CollapsedStateChanged += new EventHandler(Splitter_CollapsedStateChanged);
            _ReportsContainer.DragEnter += new DragEventHandler(ReportsContainer_DragEnter);
            _ReportsContainer.DragDrop += new DragEventHandler(ReportsContainer_DragDrop);
            _ReportsContainer.SelectedGroupedViewChanged += new EventHandler(ReportsContainer_SelectedGroupedViewChanged);
            _ReportsContainer.KeyDown += new KeyEventHandler(reportsContainer1_KeyDown);

		}

        /// <summary>
        /// Only a bare Delete key counts, since KeyData includes modifiers; DeleteReport still asks
        /// for confirmation.
        /// </summary>
        void reportsContainer1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData != Keys.Delete)
            {
                return;
            }
            if (SelectedGroupedView == null || SelectedGroupedView.Object == null)
            {
                return;
            }
            DeleteReport(SelectedGroupedView.Object.Id);
        }
		/// <summary>
		/// Each source is null-checked because Shutdown can run before load completion created
		/// FormsSupport.
		/// </summary>
		private void UnadviseOnValuesChanged()
		{
            if (_Splitter != null)
            {
                _Splitter.CollapsedStateChanged -= new EventHandler(Splitter_CollapsedStateChanged);
            }
            if (_ReportsContainer != null)
            {
                _ReportsContainer.DragEnter -= new DragEventHandler(ReportsContainer_DragEnter);
                _ReportsContainer.DragDrop -= new DragEventHandler(ReportsContainer_DragDrop);
                _ReportsContainer.SelectedGroupedViewChanged -= new EventHandler(ReportsContainer_SelectedGroupedViewChanged);
                _ReportsContainer.KeyDown -= new KeyEventHandler(reportsContainer1_KeyDown);
            }

            if (_FormsSupport != null)
            {
                _FormsSupport.InplaceFormActivated -= new EventHandler(FormsSupport_InplaceFormActivated);
                _FormsSupport.InplaceFormCreated -= new EventHandler(FormsSupport_InplaceFormCreated);
            }

        }

        /// <summary>
        /// The new inplace form is brought in front, its size becomes the size restored after the
        /// splitter expands, its attachments bar is hidden, and its child-install and context-menu
        /// events are hooked.
        /// </summary>
        void FormsSupport_InplaceFormCreated(object sender, EventArgs e)
        {
            _FormsSupport.CurrentInplaceForm.Control.BringToFront();

            _ReportsContainerSize = _FormsSupport.CurrentInplaceForm.Control.Size;

            _FormsSupport.CurrentInplaceForm.ShowAttachmentsBar = false;

            _FormsSupport.CurrentInplaceForm.InstallChildFormInContainerComplette += new InstallFormInContanerEventHandler(CurrentInplaceForm_InstallChildFormInContainerComplette);
            _FormsSupport.CurrentInplaceForm.SelectVisibleInplaceFormContextMenuShowing += new CancelEventHandler(CurrentInplaceForm_SelectVisibleInplaceFormContextMenuShowing);

        }

        void CurrentInplaceForm_SelectVisibleInplaceFormContextMenuShowing(object sender, CancelEventArgs e)
        {
            // Always cancels, so the menu for choosing a visible inplace form never shows here.
            e.Cancel = true;
        }


        /// <summary>
        /// Freezes every report while the child form is wired up and unfreezes them in finally,
        /// even on error. The previous object-container reference is cleared first, so a
        /// non-container child leaves it null. SelectedGroupedView is read without a null check, so
        /// a selected view is expected when a child installs.
        /// </summary>
        void CurrentInplaceForm_InstallChildFormInContainerComplette(object                          srnder, 
                                                                     InstallFormInContanerEventArgs  e)
        {
            try
            {
                using (new FUIS.SystemWaitCursor())
                {

                    foreach (KeyValuePair<DS.OID, IGroupedViewControl> item in ReportOIDs)
                    {
                        item.Value.Freez = true;

                    }
                    _ClearObjectContainerInplaceForm();

                    _ObjectContainerInplaceForm = e.InplaceFormView.InplaceForm as IObjectContainerInplaceForm2;
                    if (_ObjectContainerInplaceForm != null)
                    {

                        // The restriction array starts with the selected view's table restriction,
                        // then adds the selected row's restriction and each ancestor's. Example:
                        // row C under B under A gives view, C, B, A.
                        DS.TableRestriction tr = new DS.TableRestriction();
                        tr.RestrictionType = 0;

                        List<object> list = new List<object>();
                        list.Add(SelectedGroupedView.TableRestriction);

                        RowItem row = SelectedGroupedView.SelectedRow as RowItem;

                        GetRestriction(list, row);

                        tr.Restriction = list.ToArray();
                        _ObjectContainerInplaceForm.ObjectContainerView.RestrictObjectContainer(tr);
                    }
                }
            }
            finally
            {
                foreach (KeyValuePair<DS.OID, IGroupedViewControl> item in ReportOIDs)
                {
                    item.Value.Freez = false;
                }

            }

        }

        /// <summary>
        /// Reports stay frozen while the activated form is shown with its tool strip, brought to
        /// front and has its save action hidden; finally unfreezes them even on error.
        /// </summary>
        void FormsSupport_InplaceFormActivated(object sender, EventArgs e)
        {
            try
            {
                using (new FUIS.SystemWaitCursor())
                {

                    foreach (KeyValuePair<DS.OID, IGroupedViewControl> item in ReportOIDs)
                    {
                        item.Value.Freez = true;

                    }
                    _FormsSupport.CurrentInplaceForm.ToolStripVisible = true;
                    _FormsSupport.CurrentInplaceForm.Control.BringToFront();

                    _FormsSupport.CurrentInplaceForm.ActionSaveVisibility = false;
                }
            }
            finally
            {
                foreach (KeyValuePair<DS.OID, IGroupedViewControl> item in ReportOIDs)
                {
                    item.Value.Freez = false;
                }

            }

        }

        /// <summary>
        /// Walks from the row up through Parent, appending each non-null Restriction value; a row
        /// without one is skipped but its parents are still visited, and a null row adds nothing.
        /// </summary>
        void GetRestriction(List<object> restrictions, RowItem row)
        {
            if (row != null)
            {
                if (row.Restriction != null)
                {
                    restrictions.Add(row.Restriction.Value);
                }

                if (row.Parent != null)
                {
                    GetRestriction(restrictions, row.Parent);
                }
            }
        }
        /// <summary>
        /// Does nothing without a selected view, an object-container form with a view, or a
        /// selection provider; otherwise selects the selected view's object id in that form.
        /// </summary>
        void _SetSelectionObjectContainer()
        {
            if (SelectedGroupedView == null || _ObjectContainerInplaceForm == null || _ObjectContainerInplaceForm.ObjectContainerView == null)
            {
                return;
            }

            if (SelectionProvider == null)
            {
                return;
            }
            SelectionProvider.SetSelection(new DS.OID[] { SelectedGroupedView.Object.Id });



        }

        /// <summary>
        /// Null when no object-container form is set or it does not implement ISelectionProvider.
        /// </summary>
        ISelectionProvider SelectionProvider
        {
            get
            {
                return _ObjectContainerInplaceForm as ISelectionProvider;
            }
        }


        #region void _SetInPlaceForm(int index)
        void _ClearObjectContainerInplaceForm()
        {
            _ObjectContainerInplaceForm = null;
        }

        #endregion
        #endregion
        #region Public methods
        #region Actions

		/// <summary>
		/// Flips the action's check and sets Collapsed to its opposite; the resulting
		/// CollapsedStateChanged writes the same check value again.
		/// </summary>
		private void _ShowContainer_Perform()
		{
            Dravodor.FUIS.Action action = _FindFUISActionByName(ActionShowContainerName);
            if(action != null)
            {
                action.Checked = !action.Checked;
                _Splitter.Collapsed = !action.Checked;
            }

		}

		/// <summary>
		/// Reads the selection without a null check; UpdateActionsButtons enables this action only
		/// while a view is selected.
		/// </summary>
		private void _DeleteReportAction_Perform()
		{
            DS.OID curOID = SelectedGroupedView.Object.Id;
            DeleteReport(curOID);

		}


        /// <summary>
        /// Stops unless the user answers OK. When the container holds one child control, counting
        /// any control and not just reports, the inplace form is deactivated, the selection cleared
        /// and LastReportDeleted set. The child is removed from the container object's data before
        /// the container's UI. InternalDirty is set on the UI thread when called from another
        /// thread.
        /// </summary>
        public void DeleteReport(DS.OID selectedOID)
        {
            if (MessageBox.Show(Resource.DeleteQuestionText
                , MessageBoxCaption
                , MessageBoxButtons.OKCancel
                , MessageBoxIcon.Warning) != DialogResult.OK)
            {
            
                return;
            }
            if (_ReportsContainer.Controls.Count == 1)
            {

                _FormsSupport.DeactivateCurrentInplaceForm();
                SelectedGroupedView = null;
                LastReportDeleted = true;
            }

            ObjectHolder.Session.ObjectDataManager.RemoveChild(ObjectHolder.Id, GrouppedViewContainer.Attributes.GroupedViews.Tag, selectedOID);
            _ReportsContainer.RemoveReport(selectedOID);
            if (this.InvokeRequired)
            {
                SynchronizeInvoker.Invoke(this, delegate
                {
                    InternalDirty = true;
                });
                return;
            
            }
            InternalDirty = true;

        }
        public void EditReport(DS.OID selectedOID)
        {
            // Opens the existing grouped view through the category descriptor of the container's
            // grouped-views attribute.
            FormManager.OpenForm(ObjectHolder, GroupedViewContainerCategory[GrouppedViewContainer.Attributes.GroupedViews.Tag], selectedOID, this);
        }
        internal bool LastReportDeleted;

        internal Dictionary<DS.OID, IGroupedViewControl> ReportOIDToInterface;

        /// <summary>
        /// Both categories are filled by one lookup in _InitializeCategories on first access;
        /// Shutdown sets them back to null.
        /// </summary>
        STD.ICategoryDescriptionHolder _GroupedViewCategory;
        STD.ICategoryDescriptionHolder _GroupedViewContainerCategory;
        STD.ICategoryDescriptionHolder GroupedViewCategory
        {
            get
            {
                if(_GroupedViewCategory == null)
                {
                    _InitializeCategories();
                }
                return _GroupedViewCategory;
            }
        }
        STD.ICategoryDescriptionHolder GroupedViewContainerCategory
        {
            get
            {
                if (_GroupedViewContainerCategory == null)
                {
                    _InitializeCategories();
                }
                return _GroupedViewContainerCategory;
            }
        }

        void _InitializeCategories()
        {
            // Results are read by position, index 0 for the grouped-view category and index 1 for
            // the container, matching the order of names passed; a null entry leaves its field
            // null, so the getter searches again on the next access.
            STD.ICategoryDescriptionHolder[] categories = ObjectHolder.Session.CategoriesManager.FindCategories(new string[]{GropedView.Category.Name, GrouppedViewContainer.Category.Name});
            if (categories != null && categories.Length != 0)
            {
                if(categories[0] != null)
                {
                    _GroupedViewCategory = categories[0];
                }
                if(categories[1] != null)
                {
                    _GroupedViewContainerCategory = categories[1];
                }
            }
        }

		private void _CreateNewReportAction_Perform()
		{
            CreateNewReport();
		}

        /// <summary>
        /// The container object is saved first, and creation stops if the save is ignored. The new
        /// child form is built for the grouped-views attribute with the grouped-view category. It
        /// is offered to _FillObjectNewReport, shown modally and disposed by the using block.
        /// </summary>
        public void CreateNewReport()
        {

            if (ObjectSite.SaveObject() == ActionStatus.Ignored)
            {
                return;
            }

            IObjectHolder newGroupedView;


            using (IWindowForm reportForm = FormManager.CreateNewForm(ObjectHolder, GroupedViewContainerCategory[Dravodor.JalmeZo.ExternalModules.BusinessLogic.GroupedViews.Scheme.GrouppedViewContainer.Attributes.GroupedViews.Tag]
                , GroupedViewCategory
                , this
                , false
                , out newGroupedView
                ))
            {
                _FillObjectNewReport(newGroupedView);

                reportForm.ShowModal(this);
            }
        }
		/// <summary>
		/// Empty hook that subclasses can override to fill the new grouped view before its form is
		/// shown.
		/// </summary>
		protected virtual void _FillObjectNewReport(IObjectHolder createdObject)
        {
        }

        /// <summary>
        /// Cached descriptors of report positions; a drag-and-drop reorder sets it back to null so
        /// the next read rebuilds it.
        /// </summary>
        internal SettingsManager.ItemsCollection ReportsPsitionCollction = null;

        /// <summary>
        /// Each report gets its caption, the string form of its object id, and its index among all
        /// of the container's controls, so non-report children leave gaps. Example: a non-report
        /// control at position 1 gives reports at 0 and 2 the indices 0 and 2.
        /// </summary>
        private SettingsManager.ItemsCollection ReportsColletion
        {
            get
            {
                if (ReportsPsitionCollction == null)
                {
                    List<SettingsManager.ItemDescriptor> items = new List<SettingsManager.ItemDescriptor>();
                    for (int i = 0; i < _ReportsContainer.Controls.Count; i++)
                    {

                        Control cc = _ReportsContainer.Controls[i];

                        if (cc is IGroupedViewControl)
                        {
                            IGroupedViewControl report = cc as IGroupedViewControl;
                            SettingsManager.ItemDescriptor reportDesc = new SettingsManager.ItemDescriptor { DisplayName = report.Caption, Id = DS.OIDExtensions.ToStringRepresentation(report.Object.Id), Index = i };
                            items.Add(reportDesc);

                        }
                    }

                    ReportsPsitionCollction = new SettingsManager.ItemsCollection { Items = items.ToArray() };
                }
                return ReportsPsitionCollction;
            }
        }
        #endregion
        #region Properties

        /// <summary>
        /// Comes from the cached ReportOIDs map, not from a fresh scan of the controls.
        /// </summary>
        public IGroupedViewControl[] GroupedViews
        {
            get
            {
                return TL.Sets.GetValueArray(ReportOIDs);
            }
        }
        
        public IGroupedViewControl SelectedGroupedView
        {
            get
            {
                return _ReportsContainer.SelectedGroupedView;
            }
            internal set
            {
                _ReportsContainer.SelectedGroupedView = value;
            }
        }

        void item_CaptionMouseDown(object sender, EventArgs e)
        {
            Control item = (Control)sender;
            // Wrapping the control in the private MyWrapper type lets DragEnter accept only drags
            // started from this form's own items.
            item.DoDragDrop(new MyWrapper(item), DragDropEffects.Move);

        }

        void ReportsContainer_DragEnter(object sender, DragEventArgs e)
        {

            // Only MyWrapper data gets a move effect; any other drag is refused.
            if (e.Data.GetDataPresent(typeof(MyWrapper)))
            {
                e.Effect = DragDropEffects.Move;

            }
            else
            { 
                e.Effect = DragDropEffects.None; 

            }
        }

        void ReportsContainer_DragDrop(object sender, DragEventArgs e)
        {

            // The drop point is converted to container coordinates to find the child under it; no
            // child there yields index -1. A drop on empty space or on the dragged control's own
            // position changes nothing. Example: dropping the control at index 3 onto index 1
            // moves it to 1 and shifts the others down.
            Control wrapper = ((MyWrapper)e.Data.GetData(typeof(MyWrapper))).Control;
            Point p = _ReportsContainer.PointToClient(new Point(e.X, e.Y));
            Control c1 = _ReportsContainer.GetChildAtPoint(p);
            int ret = _ReportsContainer.Controls.IndexOf(c1);


            if (_ReportsContainer.Controls.IndexOf(wrapper) == ret || ret == -1)
            {
                return;
            }
            _ReportsContainer.Controls.SetChildIndex(wrapper, ret);
            ReportsPsitionCollction = null;
            InternalDirty = true;
        }
        /// <summary>
        /// Setting the current value does nothing; true adds the welcome panel and false removes
        /// it.
        /// </summary>
        internal bool WelcomeViewMode
        {
            set
            {
                if (value == _ReportsContainer.WelcomeViewMode)
                {
                    return;
                }
                _ReportsContainer.WelcomeViewMode = value;
                if (value)
                {
                    _AddWelcomeView();
                    return;
                }
                _HideWelcomePanel();
            }
            get
            {
                return _ReportsContainer.WelcomeViewMode;
            }
            
        }
        internal IGroupedViewControl AddReport(IObjectHolder report)
        {
            return _ReportsContainer.AddReport(report);

        }
        /// <summary>
        /// Does nothing if the panel was never created; the panel object is kept for reuse by a
        /// later add.
        /// </summary>
        private void _HideWelcomePanel()
        {
            if (_WelcomeViewPanel == null)
            {
                return;
            }
            _WelcomeViewPanel.CreateNewClick -= new EventHandler(_WelcomeViewPanel_CreateNewClick);
            _ReportsContainer.Controls.Remove(_WelcomeViewPanel);

        }
        void ReportsContainer_SelectedGroupedViewChanged(object sender, EventArgs e)
        {
            UpdateActionsButtons();
        }

		/// <summary>
		/// Delete is enabled only with a selected view, and create new report only when the
		/// container object exists and is not new.
		/// </summary>
		protected override void UpdateActionsButtons()
		{
			base.UpdateActionsButtons();

            IAction action = _FindActionByName(ActionDeleteReportName);
            if(action != null)
            {
                action.Enabled = (SelectedGroupedView != null);
            }
            if (ObjectHolder != null)
            {
                action = _FindActionByName(ActionCreateNewReportName);
                if (action != null)
                {
                    action.Enabled = (ObjectHolder.IsNew == false);
                }
            }
		}

        IAction _FindActionByName(string name)
        {
            if (_ActionManager == null)
            {
                return null;
            }
            return _ActionManager.FindAction(name);

        }

        #endregion
        /// <summary>
        /// Returns null when the container has no children or its first child is not a grouped-view
        /// control.
        /// </summary>
        internal Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.GroupedViews.GroupedViewsContainer.IGroupedViewControl GetFirstGroupedViewControl()
        {
            if(_ReportsContainer.Controls.Count == 0)
            {
                return null;
            }

            return _ReportsContainer.Controls[0] as Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.GroupedViews.GroupedViewsContainer.IGroupedViewControl;
        }
        #region IGroupedViewContainerForm Members


        internal Dictionary<DS.OID, HashSet<IGroupedViewControl>> ChildrenToParent
        {
            get { return _ReportsContainer.ChildrenToParent; }
        }
        #endregion
 
        #region Close
        
        
        /// <summary>
        /// Order: selection and welcome handlers, then the container-event observer. The inplace
        /// form is deactivated before the selection is cleared and FormsSupport disposed, the same
        /// order as deleting the last report. Caches and value-changed handlers go next, the
        /// container shuts down, and the base shuts down last.
        /// </summary>
        public override void Shutdown()
		{
            _UnadviseOnEvents();

            if(_WelcomeViewPanel != null)
            {
                _WelcomeViewPanel.CreateNewClick -= new EventHandler(_WelcomeViewPanel_CreateNewClick);
            }

            if (ObjectHolder != null && _RecordsContainerObserver != null)
            {
                ObjectHolder.Session.EventManager.UnadviseFromContainerEvents(_RecordsContainerObserver);
            }


            if (_GroupedViewCategory != null)
            {
                _GroupedViewCategory = null;
            }

            if (_GroupedViewContainerCategory != null)
            {
                _GroupedViewContainerCategory = null;
            }

            if (_FormsSupport != null)
            {
                _FormsSupport.DeactivateCurrentInplaceForm();
                SelectedGroupedView = null;
                _FormsSupport.Dispose();
                _FormsSupport = null;
                
            }
            
            if(_SelectionContext != null)
            {
                _SelectionContext = null;
            }

            InternalDirty = false;

            ReportOIDToInterface = null;

            ReportsPsitionCollction = null;
            
            UnadviseOnValuesChanged();

            _ReportsContainer.ShutDown();

            _ClearObjectContainerInplaceForm();


            base.Shutdown();
			
		}
        #endregion

        internal bool AfterAdded = false;
        #region IPersistComponentSettings Members

        #region LoadComponentSettings
        /// <summary>
        /// Empty; the reports' settings are loaded through SettingsLoader in ActivateRoutine.
        /// </summary>
        public void LoadComponentSettings()
        {
        }
        #endregion

        #region ResetComponentSettings
        public void ResetComponentSettings()
        {
        }
        #endregion

        #region SaveComponentSettings
        public void SaveComponentSettings()
        {
        }
        #endregion

        #region SaveSettings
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
        #endregion

        #region SettingsKey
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
        #endregion

        #endregion

        #region IToolStripProvider Members
        /// <summary>
        /// Taken from the host's menu during load completion; null before that or when the host is
        /// not a tool strip provider.
        /// </summary>
        MenuStrip _MenuStrip ;

        public MenuStrip MainMenu
        {
            get 
            {
                return _MenuStrip;
                
            }
        }

        /// <summary>
        /// This form provides a main menu only; the other strips are always null.
        /// </summary>
        public ToolStrip MainToolStrip
        {
            get { return null; }
        }

        public StatusStrip MainStatusStrip
        {
            get { return null; }
        }

        public ToolStripContainer ToolStripContainer
        {
            get { return null; }
        }

        #endregion

        public static string UniqueName = typeof(GroupedViewsContainerForm).FullName;
        /// <summary>
        /// ActionPerform compares incoming action names to these strings with exact equality.
        /// </summary>
        public static string ActionCreateNewReportName = "GroupedViewsContainerForm.CreateNewReportAction";
        public static string ActionDeleteReportName = "GroupedViewsContainerForm.DeleteReportAction";
        public static string ActionShowContainerName = "GroupedViewsContainerForm._ShowContainer";

        /// <summary>
        /// The base handles the action first; a name matching none of the three strings reaches
        /// only the base.
        /// </summary>
        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);

            if (actionUniqueName == ActionCreateNewReportName)
            {
                _CreateNewReportAction_Perform();
            }
            else if (actionUniqueName == ActionDeleteReportName)
            {
                _DeleteReportAction_Perform();
            }
            else if (actionUniqueName == ActionShowContainerName)
            {
                _ShowContainer_Perform();
            }
        }
        #region Components

        #region Properties

        #region
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion
        #endregion

        #region InitializeComponent
        /// <summary>
        /// The designer leaves the splitter collapsed, which the constructor overrides; AllowDrop
        /// on the reports container enables drag reordering.
        /// </summary>
        private void InitializeComponent()
        {
            this._ReportsContainer = new ReportsContainer();
            this._Splitter = new Dravodor.FUIS.SplitterWithButton.SplitterWithButton();
            this.SuspendLayout();
            // 
            // reportsContainer1
            // 
            this._ReportsContainer.AllowDrop = true;
            this._ReportsContainer.AutoScroll = true;
            this._ReportsContainer.Dock = System.Windows.Forms.DockStyle.Top;
            this._ReportsContainer.Location = new System.Drawing.Point(0, 7);
            this._ReportsContainer.Name = "reportsContainer1";
            this._ReportsContainer.Size = new System.Drawing.Size(648, 317);
            this._ReportsContainer.TabIndex = 0;
            // 
            // _Splitter
            // 
            this._Splitter.Collapsed = true;
            this._Splitter.Dock = System.Windows.Forms.DockStyle.Top;
            this._Splitter.Location = new System.Drawing.Point(0, 0);
            this._Splitter.Name = "_Splitter";
            this._Splitter.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this._Splitter.Size = new System.Drawing.Size(648, 7);
            this._Splitter.TabIndex = 1;
            this._Splitter.TabStop = false;
            // 
            // GroupedViewsContainerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._ReportsContainer);
            this.Controls.Add(this._Splitter);
            this.Name = "GroupedViewsContainerForm";
            this.Size = new System.Drawing.Size(648, 411);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
        #region MyWrapper Class
        /// <summary>
        /// Holds the dragged control so drag data can be recognized by this private type.
        /// </summary>
        private class MyWrapper
        {
            readonly private Control control;
            public MyWrapper(Control control)
            {
                this.control = control;
            }
            public Control Control
            {
                get
                {
                    return control;
                }
            }
        }
        #endregion
        #endregion
        #region Private attributes
        /// <summary>
        /// Internal so other code in the assembly can reach the splitter; its collapsed state
        /// decides whether the lower inplace form is shown.
        /// </summary>
        internal FUIS.SplitterWithButton.SplitterWithButton _Splitter;

        private ReportsContainer _ReportsContainer;

        #endregion


    }

}
