/*
 * Hosts an object-container grid inside a property form and adds a lazily built search panel,
 * selection access, save checks, shutdown, disposal and action routing. Every selection call goes
 * to the Selection object of _ObjectContainerControl, so the form keeps no selection state of its
 * own. The search panel is built only when _CreateSearchComponents first runs; later calls only
 * refresh its virtuality flag. Dispose detaches the grid and search handlers before the controls
 * are released. ActionPerform lets the base class act first and then sends each known action name
 * to its own handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.SearchControls;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.TemplateLibrary;
using String = System.String;


namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer
{
    using Dravodor.FUIS;
    using Actions = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.InplaceForm.Actions;

    public partial class ObjectContainerInplaceForm :
        BasePropertiesControl,
        IObjectContainerInplaceForm2,
        IObjectContainerInplaceForm,
        ISelectionProvider2,
        ISelectionProvider,
        System.Configuration.IPersistComponentSettings,
        ISearchControlSite,
        IForm2,
        IForm,
        IDisposable,
        IObjectContainerInplaceFormExternalActions,
        IFormSettingsLoaded
    {
        /// <summary>
        /// Property tags for the preview pane, each built by PropertyTag.FromUInt32 from a fixed
        /// value.
        /// </summary>
        public static DS.TPropertyTag PREVIEW_ORIENTATION = PropertyTag.FromUInt32(0x8b00801e);
        public static DS.TPropertyTag PREVIEW_WIDTH = PropertyTag.FromUInt32(0x8b028003);
        public static DS.TPropertyTag PREVIEW_HEIGHT = PropertyTag.FromUInt32(0x8b038003);

		//Represents the form that holds the right to immediately perform any action form this user control
		//Used to manage the run of this user control as interactive.
		private static ExternalSessionManager _ExternalSessionManager = new ExternalSessionManager();

		/// <summary>
		/// ActionPerform compares against this name to reach _ReportPrint_Perform. Unlike the other
		/// action names, it is a field of this class and not a member of Actions.
		/// </summary>
		public static string ActionObjectContainerReportPrintName = "_ReportPrintAction";

        private static DS.TPropertyTag SHOW_AUTO_LINKS_TAG = PropertyTag.FromUInt32(0x8B01800Bu);
        #region - Inicializacia
		/// <summary>
		/// Creates the container control, docked to fill the form, and an ErrorProvider bound to
		/// this form. BeginInit/EndInit and SuspendLayout/ResumeLayout bracket the setup so that
		/// all properties are applied before layout runs. The linked-document parent OID comes from
		/// the form's resources, and the form's Name is set to RestrictionUniqName.
		/// </summary>
		void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ObjectContainerInplaceForm));
            this._ObjectContainerControl = new ObjectContainerControl();
            this._ErrorProvider = new ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // _ObjectContainerControl
            // 
            this._ObjectContainerControl.Dock = DockStyle.Fill;
            this._ObjectContainerControl.IsHorizontalSplitterMoved = false;
            this._ObjectContainerControl.IsVerticalSplitterMoved = false;
			this._ObjectContainerControl.LinkedDocumentParentOID = ((DS.OID)(resources.GetObject("_ObjectContainerControl.LinkedDocumentParentOID")));
            this._ObjectContainerControl.Location = new System.Drawing.Point(0, 0);
            this._ObjectContainerControl.Name = "_ObjectContainerControl";
            this._ObjectContainerControl.ObjectContainerInplaceFormSizeWithPreview = new System.Drawing.Size(0, 0);
            this._ObjectContainerControl.SaveSettings = false;
            this._ObjectContainerControl.ShowLinkedDocument = false;
            this._ObjectContainerControl.Size = new System.Drawing.Size(687, 540);
            this._ObjectContainerControl.TabIndex = 1;
            // 
            // _ErrorProvider
            // 
            this._ErrorProvider.ContainerControl = this;
            // 
            // ObjectContainerInplaceForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(_ObjectContainerControl);
            this.Name = RestrictionUniqName;
            this.Size = new System.Drawing.Size(687, 540);
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
            this.ResumeLayout(false);
        }
		#endregion


        #region - Selection
        /// <summary>
        /// Like every selection member below, this casts _ObjectContainerControl.Selection to
        /// ISelectionProvider or ISelectionProvider2 and returns its answer unchanged.
        /// </summary>
        public Boolean AreAllSelected
        {
            get
            {
				return ((ISelectionProvider)_ObjectContainerControl.Selection).AreAllSelected;
            }
        }

        public Int32 GetSelectedRowCount()
        {
			return ((ISelectionProvider)_ObjectContainerControl.Selection).GetSelectedRowCount();
        }

        /// <summary>
        /// Pairs with GetNextSelectedIndex, which takes a start index. The Selection object decides
        /// what both methods return once no rows remain.
        /// </summary>
        public Int32 GetFirstSelectedIndex()
        {
			return ((ISelectionProvider)_ObjectContainerControl.Selection).GetFirstSelectedIndex();
        }

        public Int32 GetNextSelectedIndex(Int32 startIndex)
        {
			return ((ISelectionProvider)_ObjectContainerControl.Selection).GetNextSelectedIndex(startIndex);
        }

        /// <summary>
        /// The index is passed as given, so its meaning and range are those of the Selection
        /// object.
        /// </summary>
        public DS.OID GetObjectOID(Int32 selectedIndex)
        {
			return ((ISelectionProvider)_ObjectContainerControl.Selection).GetObjectOID(selectedIndex);
        }

        public void SetSelection(DS.OID[] objectOIDs)
        {
			((ISelectionProvider)_ObjectContainerControl.Selection).SetSelection(objectOIDs);
        }

        /// <summary>
        /// An explicit interface implementation, so SelectAll can be called only through an
        /// ISelectionProvider reference.
        /// </summary>
        void ISelectionProvider.SelectAll()
        {
			((ISelectionProvider)_ObjectContainerControl.Selection).SelectAll();
        }

        public void ResetSelection()
        {
			((ISelectionProvider)_ObjectContainerControl.Selection).ResetSelection();
        }

        /// <summary>
        /// Hidden from the designer's property grid and never written into designer code. The value
        /// lives only in the Selection object.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SelectionModeEnum SelectionMode
        {
            get
            {
				return ((ISelectionProvider2)_ObjectContainerControl.Selection).SelectionMode;
            }
            set
            {
				((ISelectionProvider2)_ObjectContainerControl.Selection).SelectionMode = value;
            }
        }

        /// <summary>
        /// The CancelEventHandler signature lets a subscriber set Cancel to veto the choice.
        /// </summary>
        public event System.ComponentModel.CancelEventHandler SelectedObjectsChoosed;

        /// <summary>
        /// Override text for the message box caption. A null or empty value falls back to the base
        /// caption.
        /// </summary>
        public System.String ChangedMessageBoxCaption
        {
            get;
            set;
        }

        public System.String ChangedSaveChangesQuestion
        {
            get;
            set;
        }

        /// <summary>
        /// Uses ChangedSaveChangesQuestion when it holds text. For example, "" or null returns
        /// base.SaveChangesQuestion.
        /// </summary>
        protected override string SaveChangesQuestion
        {
            get
            {
                if (!String.IsNullOrEmpty(ChangedSaveChangesQuestion))
                    return ChangedSaveChangesQuestion;
                else
                    return base.SaveChangesQuestion;
            }
        }

        protected override string MessageBoxCaption
        {
            get
            {
                if (!String.IsNullOrEmpty(ChangedMessageBoxCaption))
                    return ChangedMessageBoxCaption;
                else
                    return base.MessageBoxCaption;
            }
        }

        /// <summary>
        /// The setter stores the restriction in the Selection object and then applies the same
        /// value to the container view, so both stay in step. A null value passes through to both.
        /// </summary>
        public DS.TableRestriction? ContentsRestriction
        {
            get
            {
                return ((ISelectionProvider2)_ObjectContainerControl.Selection).ContentsRestriction;
            }
            set
            {
				((ISelectionProvider2)_ObjectContainerControl.Selection).ContentsRestriction = value;
                _ObjectContainerControl.RestrictObjectContainer(value);
            }
        }
        #endregion
        
        #region - ShutDown
		/// <summary>
		/// The preview pane is asked first. UserCancel stops the shutdown at once without asking
		/// the base. Any other preview status is discarded and the base result is returned.
		/// </summary>
		public override ShutdownStatus QueryShutdown(ShutdownMode shutdownMode)
        {
            ShutdownStatus result = _ObjectContainerControl.FormPreviewQueryShutdown(shutdownMode);

            if (result == ShutdownStatus.UserCancel)
                return result;

            return base.QueryShutdown(shutdownMode);
        }
        #endregion
        #region - Creation
		/// <summary>
        /// Vytvori vyhladavaci panel v zavislosti od nastaveni.
        /// </summary>
        /// <remarks>
        /// Panel je viditelny, iba ak je opravneny uzivatel a iba ak sa vyhladava v aktualnom objekte, nie v referencovanych.
        /// </remarks>
        protected virtual void _CreateSearchComponents()
        {
            // Makes repeat calls cheap: once the search control exists, only VirtualityEnabled is
            // refreshed and no second panel is built.
            if (_SearchControl != null)
            {
                _SearchControl.VirtualityEnabled = VirtualityEnabled;
                return;
            }
            _SearchPanel = new Panel();
            // The close button is created only when missing, so a button that was already assigned
            // is kept and reused.
            if (_SearchPanelClose == null)
                _SearchPanelClose = new Button();
            // The site is this form, which implements ISearchControlSite, so the control can call
            // back into members such as Attributes and Session.
            _SearchControl = new ExtendedSearchControl() { SearchControlSite = this };
            // Layout stays suspended on both the panel and the form until every child is sized and
            // placed. It resumes with performLayout true further down.
            _SearchPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _SearchPanel
            // 
            _SearchPanel.Controls.Add(this._SearchPanelClose);
            _SearchPanel.Controls.Add(this._SearchControl);
            _SearchPanel.Dock = DockStyle.Top;
            _SearchPanel.Location = new System.Drawing.Point(0, 0);
            _SearchPanel.Name = "_SearchPanel";
            // The panel is 687 wide, matching the form's designed width, and docked to the top.
            // Its 400-pixel minimum width keeps the search control and the close button from
            // collapsing.
            _SearchPanel.Size = new System.Drawing.Size(687, 32);
            _SearchPanel.MinimumSize = new System.Drawing.Size(400, 0);
            _SearchPanel.TabIndex = 1;
                        // 
            // _SearchPanelClose
            // 
            _SearchPanelClose.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            _SearchPanelClose.Image = global::Dravodor.JalmeZo.ObjectModel.Properties.Resources.ImageDelete;
            _SearchPanelClose.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            // Placed at x=659 with width 25, the button ends at 684 inside the 687-wide panel. The
            // top-right anchor keeps it at the right edge when the panel resizes.
            _SearchPanelClose.Location = new System.Drawing.Point(659, 4);
            _SearchPanelClose.Name = "_SearchPanelClose";
            _SearchPanelClose.Size = new System.Drawing.Size(25, 23);
            _SearchPanelClose.TabIndex = 1;
            _SearchPanelClose.UseVisualStyleBackColor = true;
            // 
            // _SearchControl
            // 
            this._SearchControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            // Spanning from x=3 with width 654, the control ends at 657, just left of the close
            // button. Anchoring left and right makes it stretch with the panel.
            this._SearchControl.Location = new System.Drawing.Point(3, 1);
            this._SearchControl.MinimumSize = new System.Drawing.Size(300, 30);
            this._SearchControl.Name = "_SearchControl";
            this._SearchControl.Size = new System.Drawing.Size(654, 30);
            this._SearchControl.TabIndex = 0;
            //
            //ObjectContainerInplaceForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._SearchPanel);
            _SearchPanel.ResumeLayout(true);
            this.ResumeLayout(true);
            // Handlers are attached only after layout resumes. Dispose detaches exactly these
            // seven handlers and the close button's Click handler.
            this._SearchControl.BackColorChanged += new EventHandler(_SearchControl_BackColorChanged);
            this._SearchControl.OnClearRequested += new EventHandler(_SearchControl_OnClearRequested);
            this._SearchControl.OnSearchRequested += new EventHandler(_SearchControl_OnSearchRequested);
            this._SearchControl.SizeChanged += new System.EventHandler(this._SearchControl_SizeChanged);
            this._SearchControl.OnSearchRequestedByTimeout += new System.EventHandler(_SearchControl_OnSearchRequestedByTimeout);
            this._SearchControl.DirtyChanged += new System.EventHandler(_SearchControl_DirtyChanged);
            this._SearchControl.OnKeyDownPressed += new System.EventHandler(_SearchControl_OnKeyDownPressed);
            this._SearchPanelClose.Click += new EventHandler(_SearchControl_OnHideRequested);
            // SaveSettings and SettingsKey must be copied before LoadComponentSettings, or the
            // control would load its settings under its own defaults instead of this form's key.
            this._SearchControl.SaveSettings = this.SaveSettings;
            this._SearchControl.SettingsKey = this.SettingsKey;
            this._SearchControl.LoadComponentSettings();
			// The service container is handed over before LoadObject, so the object load can use
			// it. VirtualityEnabled is applied last, after the object is loaded.
			this._SearchControl.ServiceProvider = _ServiceContainer;
            _InitializeVirtualFolderStateVisualizationPanel();
            _SearchControl.LoadObject(ObjectHolder, ContainerAttribute, ObjectSite);
            _SearchControl.VirtualityEnabled = VirtualityEnabled;
        }

        /// <summary>
        /// When the search box reports a Down key, focus moves to the grid container so the user
        /// can keep navigating rows.
        /// </summary>
        void _SearchControl_OnKeyDownPressed(object sender, EventArgs e)
        {
            _ObjectContainerControl.Focus();
        }

        /// <summary>
        /// Returns 0 until _CreateSearchComponents has built the panel.
        /// </summary>
        private int SearchPanelHeight
        {
            get
            {
                if (_SearchPanel != null)
                    return _SearchPanel.Height;

                return 0;
            }
        }

        #endregion
        /// <summary>
        /// Detaches the grid event handlers before disposing the container control that owns that
        /// DataGridView.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this._ObjectContainerControl.DataGridView.MouseUp -= new MouseEventHandler(this.DataGridView_MouseUp);
                this._ObjectContainerControl.DataGridView.MouseDown -= new MouseEventHandler(this.DataGridView_MouseDown);
                this._ObjectContainerControl.DataGridView.MouseDoubleClick -= new MouseEventHandler(this.DataGridView_MouseDoubleClick);
                this._ObjectContainerControl.DataGridView.KeyDown -= new KeyEventHandler(this.DataGridView_KeyDown);
                this._ObjectContainerControl.DataGridView.SelectionChanged -= new System.EventHandler(this.DataGridView_SelectionChanged);
                this._ObjectContainerControl.DataGridView.RowsAdded -= new DataGridViewRowsAddedEventHandler(this.DataGridView_RowsAdded);
                // MouseMove and DragOver are detached only when _DragDropAllowed is set.
                if (_DragDropAllowed)
                {
                    this._ObjectContainerControl.DataGridView.MouseMove -= new MouseEventHandler(this.DataGridView_MouseMove);
                    this._ObjectContainerControl.DataGridView.DragOver -= new DragEventHandler(this.DataGridView_DragOver);
                }
                this._ObjectContainerControl.Dispose();

                // The search control is built lazily and may never exist, so its handlers are
                // detached only when it is present.
                if (_SearchControl != null)
                {
                    this._SearchControl.BackColorChanged -= new EventHandler(_SearchControl_BackColorChanged);
                    this._SearchControl.OnClearRequested -= new EventHandler(_SearchControl_OnClearRequested);
                    this._SearchControl.OnSearchRequested -= new EventHandler(_SearchControl_OnSearchRequested);
                    this._SearchControl.SizeChanged -= new System.EventHandler(this._SearchControl_SizeChanged);
                    this._SearchControl.OnSearchRequestedByTimeout -= new System.EventHandler(_SearchControl_OnSearchRequestedByTimeout);
                    this._SearchControl.DirtyChanged -= new System.EventHandler(_SearchControl_DirtyChanged);
                    this._SearchControl.OnKeyDownPressed -= new System.EventHandler(_SearchControl_OnKeyDownPressed);
                }
                if (this._SearchPanelClose != null)
                    this._SearchPanelClose.Click -= new EventHandler(this._SearchControl_OnHideRequested);
                if (components != null)
                    components.Dispose();
                // Clears the sub-object search flag when the form is disposed.
                _SearchInSubObjects = false;
            }
            base.Dispose(disposing);
        }
        #region - Search
        /// <summary>
        /// Returns null for any input, so callers get no restriction from this method.
        /// </summary>
        public DS.TableRestriction? BuildSearchAllFieldsRestrict(System.String[] values)
        {
            return null;
        }
        #region - Implementacia rozhrani
        ///<summary>
        ///Metoda by mala vratit vsetky atributy pouzite vo vsetkych kategoriach
        ///opisujucich objekty v objekte obsiahnutom v Contained atribute.
        ///</summary>
        public IAttributeDescriptionHolder[] Attributes
        {
            // Collects attributes by tag, using PropertyTag.EqualityComparer, first from each
            // child category of the search context category and then from the context category
            // itself. A later write replaces an earlier one, so the context category's holder wins
            // a shared tag. For example, if a child category and the context both define tag T,
            // the context's T is kept. The merged set is then filtered by _AttributeCanBeSearched
            // and sorted with AttributeDescriptionHolderComparer.
            get
            {
                IJalmeZoSession session_local = ((ISessionHolder)(this.ObjectHolder)).Session;
                Dictionary<DS.TPropertyTag, IAttributeDescriptionHolder> attributes = new Dictionary<DS.TPropertyTag, IAttributeDescriptionHolder>(PropertyTag.EqualityComparer.Instance);
                ICategoryDescriptionHolder context_category = _DetermineSearchContextCategory();
				DS.OID[] cat_ids = session_local.ObjectDataCategoriesManager.GetChildCategories(context_category.Id, false);
                // A null or empty child list skips straight to the context category's own
                // attributes.
                if (cat_ids != null && cat_ids.Length != 0)
                {
                    foreach (ICategoryDescriptionHolder cat in session_local.CategoriesManager.GetCategories(cat_ids))
                    {
                        // Null entries returned by GetCategories are skipped, so one missing
                        // category does not stop the merge.
                        if (cat == null)
                            continue;
                        IAttributeDescriptionHolder[] att_holocers = cat.Attributes;
                        for (Int32 i = 0; i < att_holocers.Length; i++)
                            attributes[att_holocers[i].Tag] = att_holocers[i];
                    }
                }
                IAttributeDescriptionHolder[] att_holocers2 = context_category.Attributes;
                for (Int32 i = 0; i < att_holocers2.Length; i++)
                    attributes[att_holocers2[i].Tag] = att_holocers2[i];
                List<IAttributeDescriptionHolder> output = new List<IAttributeDescriptionHolder>();
                foreach (KeyValuePair<DS.TPropertyTag, IAttributeDescriptionHolder> item in attributes)
                {
                    if (_AttributeCanBeSearched(item.Value))
                        output.Add(item.Value);
                }
                output.Sort(new AttributeDescriptionHolderComparer());

                return output.ToArray();
            }
        }

        /// <summary>
        /// Returns null when no ObjectHolder is loaded. Otherwise the holder is cast to
        /// ISessionHolder to reach the session.
        /// </summary>
        public IJalmeZoSession Session
        {
            get
            {
				if (ObjectHolder == null)
					return null;
                return ((ISessionHolder)(this.ObjectHolder)).Session;
            }
        }

        ///<summary>
        ///Ziska/nastavi hiearchiu restrikcii pre vyhladavacie atributy. Prvy objekt v poli je root a ostatne su subrestrikcie,
        ///ktore su bud v hlavnej restrikcii z root-u alebo v nejakej subrestrikcii. U objektov, ktore nie su sucastou hiearchie
        ///by mal ich ContainingPredicate zavisiet od ich Tag-u tak, ak ich Tag uz by sa v danej hiearchii nachadzal, tak by
        ///ich nebolo mozne pouzit na restrikciu.
        ///</summary>
        public Dictionary<DS.TPropertyTag, DS.TableRestriction> AttributesRestricts
        {
            // Always returns null in this code.
            get
            {
                return null;
            }
        }

        ///<summary>
        ///Returns a value indicating whether the 
        /// <seealso cref="PropertyDescription.Save"/>
        /// method should be called.
        ///</summary>
        public override Boolean CanSave
        {
            // When the tab is required, opens the container for ContainerAttribute, honouring
            // SearchInSubObjects, and reads its Count inside a using block, so the container is
            // disposed right away. An empty container sets the TabIsEmpty error and returns false
            // without asking the base. Otherwise the error is cleared with an empty string and
            // base.CanSave decides.
            get
            {
                if (_IsTabRequired)
                {
                    int count = 0;
                    using (IObjectContainer container = _GetObjectContainer(SearchInSubObjects, ContainerAttribute))
                    {
                        count = container.Count;
                    }
                    if (count == 0)
                    {
                        this._ErrorProvider.SetError(_ObjectContainerControl, Resource.TabIsEmpty);
                        // A negative padding of -30 draws the error icon 30 pixels inside the
                        // control's edge instead of beside it.
                        this._ErrorProvider.SetIconPadding(_ObjectContainerControl, -30);
                        return false;
                    }
                }
                this._ErrorProvider.SetError(_ObjectContainerControl, string.Empty);
                return (base.CanSave == true);
            }
        }

        /// <summary>
        /// False when either the holder or the container attribute is missing. Otherwise the
        /// attribute's description is fetched as a one-element array, and only element [0] with
        /// ValueRequired == true makes the tab required.
        /// </summary>
        protected virtual bool _IsTabRequired
        {
            get
            {
                if (ObjectHolder == null || ContainerAttribute == null)
                    return false;

                AttributeDescription2 attDesc = ((ISessionHolder)(this.ObjectHolder)).Session.CategoriesManager.GetAttributesDescription2(
                    new IAttributeDescriptionHolder[] { ContainerAttribute })[0];
                if (attDesc != null && attDesc.ValueRequired == true)
                {
                    return true;
                }
                return false;
            }
        }
        #endregion

        ///<summary>
        ///Indicates whether the control is in read-only mode.
        ///In read-only mode, property values cannot be changed
        ///and can only be displayed.
        ///</summary>
        public override Boolean ReadOnly
        {
            get
            {
                return base.ReadOnly;
            }
            // Action buttons are refreshed only when the CreateObject action can be found, so
            // setting ReadOnly before the actions exist only updates the base value.
            set
            {
                base.ReadOnly = value;
                if (_FindActionByName(Actions.CreateObject) != null)
                {
                    UpdateActionsButtons();
                }
            }
        }
        #endregion

		#region - Action for deleting of user views
		/// <summary>
		/// Runs only when the user answers Yes. The wait cursor covers the removal and ends once
		/// the reload is queued, not when the reload finishes. Clearing _ViewInformation makes
		/// LoadView rebuild the view from the server.
		/// </summary>
		private void _ActionDeleteUserViews_Perform()
		{
			if (!(MessageBox.Show(Resource.DeleteUserViewsText, Resource.DeleteUserViewsCaption,
				MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes))
				return;
			using (new FUIS.SystemWaitCursor())
			{
				Session.ViewsManager.RemoveAllUserViews(ObjectHolder.Id, ContainerAttribute.Tag);
				_ViewInformation = null;

				// LoadView and Reload run on a pool thread. UpdateActionsButtons and the error box
				// touch controls, so they are sent back to the UI thread through
				// SynchronizeInvoker.
				Dravodor.JalmeZo.ThreadManagement.MonitoredThreadPoolLocalized.QueueUserWorkItem(o =>
				{
					try
					{
						LoadView();
						Reload();
					    SynchronizeInvoker.Invoke(this, new SynchronizeInvoker.VoidInvoker(UpdateActionsButtons));
					}
					catch (Exception ex)//Labilny kod
					{
						// A form closed meanwhile cannot show the error; nothing may escape the pool thread.
						try
						{
							SynchronizeInvoker.Invoke(this, new SynchronizeInvoker.VoidInvoker(delegate
							{
								UpdateActionsButtons();
								MessageBox.Show(this, ex.Message, Resource.DeleteUserViewsCaption,
									MessageBoxButtons.OK, MessageBoxIcon.Error);
							}));
						}
						catch { }
					}
				}, "_ActionDeleteUserViews_Perform");
			}
		}
		#endregion

        /// <summary>
        /// Reads ContextForm from ViewSite, or returns null without a ViewSite. The setter ignores
        /// any value it is given.
        /// </summary>
        public IForm ParentForm
        {
            get
            {
                if (this.ViewSite != null)
                    return this.ViewSite.ContextForm;
                else
                    return null;
            }
            set
            {
            }
        }
        ///<summary>
        ///Property pouzite na to, aby mohli plugin-y pouzit v preview pane formulare,
        ///specialne formulare Dravodor.JalmeZo.
        ///</summary>
        public IFormsSupport FormPreviewSupport
        {
            // Exposes the container control's forms support so that plugins can show forms in the
            // preview pane.
            get
            {
                return _ObjectContainerControl.FormsSupport;
            }
        }

        /// <summary>
        /// A null or empty argument throws ArgumentException, whose message, not parameter name, is
        /// "actions". The list is created on first use, and repeated actions are appended again
        /// rather than merged.
        /// </summary>
        public void AddExternalAction(params Action[] actions)
        {
            if (actions == null || actions.Length == 0)
                throw new ArgumentException("actions");

            if (_ExternalActions == null)
                _ExternalActions = new List<Action>();

            _ExternalActions.AddRange(actions);
        }
        /// <summary>
        /// The base handler runs for every name first. The first matching branch then runs its
        /// handler and returns. A name with no match gets only the base behaviour. Matching uses
        /// string ==, which is an ordinal, case-sensitive comparison.
        /// </summary>
        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);

            if (actionUniqueName == Actions.OpenObjects)
            {
                ActionEditObject_Perform();
                return;
            }
            if (actionUniqueName == Actions.DeleteObjectsReferences)
            {
                ActionDeleteObjectsReferences_Perform();
                return;
            }
            if (actionUniqueName == Actions.AppendReferences)
            {
                ActionAppendReference_Perform();
                return;
            }
            if (actionUniqueName == Actions.CreateObject)
            {
                ActionCreateObject_Perform();
                return;
            }
            if (actionUniqueName == Actions.ChooseSelectedObjects)
            {
                ActionChooseSelectedObjects_Perform();
                return;
            }
			if (actionUniqueName == Actions.ManageVirtuality)
			{
				_ActionManageVirtuality_Perform();
                return;
			}

            if (actionUniqueName == Actions.Search)
            {
                _ActionSearch_Perform();
                return;
            }
			if (actionUniqueName == Actions.ActionSetupCurrentViewName)
			{
				_ActionSetupCurrentView_Perform();
				return;
			}
			if (actionUniqueName == Actions.ActionCreateNewViewName)
			{
				_ActionCreateNewView_Perform();
				return;
			}
			if (actionUniqueName == Actions.ActionDeleteActiveViewName)
			{
				_ActionDeleteActiveView_Perform();
				return;
			}
			if (actionUniqueName == Actions.ActionDeleteUserViews)
			{
				_ActionDeleteUserViews_Perform();
				return;
			}
			if (actionUniqueName == Actions.ActionCreateNewGeneralViewName)
			{
				_ActionCreateNewGeneralView_Perform();
				return;
			}
            // This name comes from this class's static field, not from Actions.
            if (actionUniqueName == ActionObjectContainerReportPrintName)
            {
                _ReportPrint_Perform();
                return;
            }
			if (actionUniqueName == Actions.MoveToFolder)
			{
				_ActionMoveToFolder_Perform();
				return;
			}
			if (actionUniqueName == Actions.SetReadFlag)
			{
				_ActionSetReadFlag_Perform();
				return;
			}
			if (actionUniqueName == Actions.SetUnreadFlag)
			{
				_ActionSetUnreadFlag_Perform();
				return;
			}
			if (actionUniqueName == Actions.AutoLinks)
			{
				_ActionAutoLinksButton_Perform();
				return;
			}
			if (actionUniqueName == Actions.HidePreview)
			{
				_ActionHidePreview_Perform();
                return;
			}
			if (actionUniqueName == Actions.ShowPreviewRight)
			{
				_ActionShowPreviewRight_Perform();
				return;
			}
			if (actionUniqueName == Actions.ShowPreviewBottom)
			{
				_ActionShowPreviewBottom_Perform();
				return;
			}
			if (actionUniqueName == Actions.PreviewManageButton)
			{
				_ActionPreviewManage_Perform();
				return;
			}
			if (actionUniqueName == Actions.CopyObjects)
			{
				_ActionCopyObjects_Perform();
				return;
			}
        }
    }
}
