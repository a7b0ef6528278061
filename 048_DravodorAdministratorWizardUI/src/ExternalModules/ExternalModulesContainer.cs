/*
 * Shows the external modules held under one dictionary object as a sortable grid. It lets the
 * administrator start, stop, restart and connect modules from a toolbar or a matching context
 * menu. The constructor opens the dictionary object, builds the columns and binds its children
 * container, then wires grid selection to _UpdateButtons. _UpdateButtons reads the single selected
 * module's startup type and status and lets ModuleProperty decide which commands are enabled and
 * whether the details pane (name, description, site link) is shown. Each command acts on the first
 * selected module behind a progress form and then refreshes the buttons; a successful start or
 * connection raises OnModuleAdded for the hosting holder.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Dravodor.FUIS.ErrorUI;
using Dravodor.FUIS.HelpLink;
using AW = Dravodor.AdministratorWizard;
using D = Dravodor.JalmeZo.ApplicationServer;
using OD = Dravodor.JalmeZo.ObjectModel.Data;
using DR = Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using ODR = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

namespace Dravodor.AdministratorWizard.UI.ExternalModules
{
	public class ExternalModulesContainer : UserControl, IHelpLink
	{
		private AW.IDravodorAdministrativeSession _DravodorAdministrativeSession;
		/// <summary>
		/// Dictionary object opened in the constructor; it stays open until Dispose and supplies
		/// both the grid's children container and the session used for the category lookup.
		/// </summary>
		private OD.IObjectHolder _ObjectHolder;
		private const string _ConnectionStringAttributeName = "Connection string";
		private ContextMenuStrip _ContextMenuStrip;
		/// <summary>
		/// Context menu items mirror the toolbar buttons, copy their text and image, and are
		/// enabled and disabled in pairs with them in _UpdateButtons.
		/// </summary>
		private ToolStripItem _ToolStripItemStart;
		private ToolStripItem _ToolStripItemStop;
		private ToolStripItem _ToolStripItemRestart;
		private ToolStripItem _ToolStripItemAddNewModule;

		public ExternalModulesContainer(AW.IDravodorAdministrativeSession dravodorAdministrativeSession, bool isRalteVan)
		{
			// Must run first, because _InitializeContextMenuStrip copies text and images from
			// toolbar buttons and attaches the menu to the grid control, and all of these are
			// created here.
			InitializeComponent();

			_InitializeContextMenuStrip();

			_DravodorAdministrativeSession = dravodorAdministrativeSession;
			// With no session the control stays empty: no grid data, no selection handler, no link
			// handler, and _IsRalteVan keeps its default false.
			if (_DravodorAdministrativeSession == null) return;

			_ObjectHolder = _DravodorAdministrativeSession.JalmeZoSession.OpenObject(AW.UI.DravodorAdministratorWizardUI.OIDs.ExternalModulesDictionaryOID);
			// Same early exit when the dictionary object cannot be opened.
			if (_ObjectHolder == null) return;

			_LoadExternalModulesContainer();
			// Sets the initial state; with nothing selected every command is off and the details
			// pane is collapsed.
			_UpdateButtons();

			_ObjectContainerControl.DataGridView.SelectionChanged += new EventHandler(DataGridView_SelectionChanged);

			_ObjectContainerControl.ColumnValueProvider = new ColumnValueProvider(_ObjectContainerControl.DefaultColumnValueProvider);

			// Passed on to ConnectNewModuleForm when a new module is connected.
			_IsRalteVan = isRalteVan;

			_LinkLabelToSite.LinkClicked += linkLabel1_LinkClicked;
		}

		private bool _IsRalteVan;
		/// <summary>
		/// Site URL of the selected module, set by _UpdateButtons; it is empty when the module has
		/// no site URL property, which makes a link click do nothing.
		/// </summary>
		private string _ActiveUrl;

		private void _InitializeContextMenuStrip()
		{
			_ContextMenuStrip = new ContextMenuStrip();
			_ToolStripItemStart = _ContextMenuStrip.Items.Add(_StartToolStripButton.Text, _StartToolStripButton.Image);
			_ToolStripItemStart.Click += _ToolStripItemStart_Click;
			_ToolStripItemStop = _ContextMenuStrip.Items.Add(_StopToolStripButton.Text, _StopToolStripButton.Image);
			_ToolStripItemStop.Click += _ToolStripItemStop_Click;
			_ToolStripItemRestart = _ContextMenuStrip.Items.Add(_RestartToolStripButton.Text, _RestartToolStripButton.Image);
			_ToolStripItemRestart.Click += _ToolStripItemRestart_Click;
			_ToolStripItemAddNewModule = _ContextMenuStrip.Items.Add(_ConnectNewModuleToolStripButton.Text, _ConnectNewModuleToolStripButton.Image);
			_ToolStripItemAddNewModule.Click += _ToolStripItemAddNewModule_Click;
			_ObjectContainerControl.ContextMenuStrip = _ContextMenuStrip;
		}

		private void _ToolStripItemAddNewModule_Click(object sender, EventArgs e)
		{
			ShowFormTheConnectNewModule();
		}

		private void _ToolStripItemStart_Click(object sender, EventArgs e)
		{
			StartModule();
		}

		private void _ToolStripItemStop_Click(object sender, EventArgs e)
		{
			StopModule();
		}

		private void _ToolStripItemRestart_Click(object sender, EventArgs e)
		{
			RestartModule();
		}

		private void DataGridView_SelectionChanged(object sender, EventArgs e)
		{
			_UpdateButtons();
		}

		/// <summary>
		/// Collects the OID of every selected row by walking the provider's selected indices until
		/// -1, and returns an empty array rather than null when nothing is selected. Example: rows
		/// 2 and 5 selected gives first index 2, next 5, next -1, so two OIDs.
		/// </summary>
		private DS.OID[] _GetDataGridSelection(DR.ISelectionProvider selectionProvider)
		{
			int selectedIndex = selectionProvider.GetFirstSelectedIndex();

			if (selectedIndex != -1)
			{
				List<DS.OID> toReturn = new List<DS.OID>();

				while (selectedIndex != -1)
				{
					toReturn.Add(selectionProvider.GetObjectOID(selectedIndex));

					selectedIndex = selectionProvider.GetNextSelectedIndex(selectedIndex);
				}

				return toReturn.ToArray();
			}
			else
			{
				return new DS.OID[0];
			}
		}

		/// <summary>
		/// Filled together by _LoadCategory, so either all three are set or none are.
		/// </summary>
		private OD.ICategoryDescriptionHolder _CategoryReport;
		private OD.ICategoryDescriptionHolder _CategorySystem;
		private OD.ICategoryDescriptionHolder _CategoryAttribute;

		/// <summary>
		/// Columns are added in a fixed order: category OID at index 0, display name at 1, status
		/// at 2. The width and sort below rely on those indices.
		/// </summary>
		private void _LoadExternalModulesContainer()
		{
			_LoadCategory();

			// Checking two categories is enough because _LoadCategory assigns all three at once;
			// if the lookup failed, the grid gets no columns but is still bound to its container.
			if (_CategorySystem != null && _CategoryReport != null)
			{
				_ObjectContainerControl.Columns.Add(_CategorySystem[D.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID]);
				_ObjectContainerControl.Columns.Add(_CategoryReport[AW.UI.DravodorAdministratorWizardUI.PropertyTags.PR_DISPLAY_NAME]);
				_ObjectContainerControl.Columns.Add(_CategoryAttribute["Status"]);

				// The display name column takes the width left over by the status column. For
				// example, a control width of 600 and a status width of 150 give 450; column 0's
				// width is not subtracted.
				_ObjectContainerControl.Columns[1].Width = _ObjectContainerControl.Width - _ObjectContainerControl.Columns[2].Width;

				_ObjectContainerControl.Sort(
					new ODR.ObjectContainer.IDataGridViewFieldSettings[] { _ObjectContainerControl.Columns[1] },
					new SortOrder[] { SortOrder.Ascending }
				);
			}

			// The grid shows the children of the dictionary object's external-modules property.
			_ObjectContainerControl.ObjectContainer = _ObjectHolder[AW.UI.DravodorAdministratorWizardUI.PropertyTags.External_Modules_Tag].OpenChildrenObjectsContainer();
		}

		private void _LoadCategory()
		{
			// The lookup runs only until it succeeds; after that all three are cached and later
			// calls return here.
			if (_CategoryReport != null && _CategorySystem != null && _CategoryAttribute != null) return;

			string[] propertyName = { "JalmeZo.System.Object", "JalmeZo.System.Category", "JalmeZo.System.External module" };

			OD.ICategoryDescriptionHolder[] cats = _ObjectHolder.Session.CategoriesManager.FindCategories(propertyName);
			// A result of the wrong length or any missing category leaves the fields unchanged,
			// which means null on the first call.
			if (cats.Length != 3 || cats[0] == null || cats[1] == null || cats[2] == null) return;

			// Assignment is by position in propertyName: Object goes to _CategoryReport, Category
			// to _CategorySystem, External module to _CategoryAttribute.
			_CategoryReport = cats[0];
			_CategorySystem = cats[1];
			_CategoryAttribute = cats[2];
		}

		/// <summary>
		/// Recomputes the commands and the details pane from the current selection. It runs after
		/// construction, on every selection change, and after each command whether or not the
		/// command succeeded.
		/// </summary>
		private void _UpdateButtons()
		{
			DR.ISelectionProvider selectionProvider = _ObjectContainerControl.Selection;
			DS.OID[] selectedOIDs = _GetDataGridSelection(selectionProvider);

			// Commands act on one module, so zero or several selected rows disable every button
			// and menu item and hide the details pane.
			if (selectedOIDs.Length > 1 || selectedOIDs.Length == 0)
			{
				_RestartToolStripButton.Enabled = false;
				_ToolStripItemRestart.Enabled = false;

				_StartToolStripButton.Enabled = false;
				_ToolStripItemStart.Enabled = false;

				_StopToolStripButton.Enabled = false;
				_ToolStripItemStop.Enabled = false;

				splitContainer1.Panel2Collapsed = true;

				return;
			}

			// The selected module is opened afresh from the session, so the status read here is
			// the current one; the using disposes the holder after reading.
			using (OD.IObjectHolder sessionHolder = _ObjectContainerControl.ObjectContainer.ContainerAttribute.Session.OpenObject(selectedOIDs[0]))
			{
				OD.IObjectPropertyHolder connectionString = sessionHolder[_ConnectionStringAttributeName];
				// A missing property or an integer not defined in the enum falls back to
				// Undefined, and for status to Unrecognized. ModuleProperty lets Unrecognized stop
				// a module, and start or restart it unless startup is Disabled.
				D.ExternalModules.ExternalModuleInformation.StartupTypeEnum startupType = ModuleProperty.GetEnumValue<D.ExternalModules.ExternalModuleInformation.StartupTypeEnum>(
					sessionHolder["Startup type"], D.ExternalModules.ExternalModuleInformation.StartupTypeEnum.Undefined
				);

				D.ExternalModules.ExternalModuleInformation.StatusEnum status = ModuleProperty.GetEnumValue<D.ExternalModules.ExternalModuleInformation.StatusEnum>(
					sessionHolder["Status"], D.ExternalModules.ExternalModuleInformation.StatusEnum.Unrecognized
				);

				_RestartToolStripButton.Enabled = ModuleProperty.CanRestart(startupType, status);
				_ToolStripItemRestart.Enabled = ModuleProperty.CanRestart(startupType, status);

				_StartToolStripButton.Enabled = ModuleProperty.CanStart(startupType, status);
				_ToolStripItemStart.Enabled = ModuleProperty.CanStart(startupType, status);

				_StopToolStripButton.Enabled = ModuleProperty.CanStop(startupType, status);
				_ToolStripItemStop.Enabled = ModuleProperty.CanStop(startupType, status);

				splitContainer1.Panel2Collapsed = false;

				_LabelModuleNamePreview.Text = String.Format("{0} {1}", Resource.Name, sessionHolder.DisplayName);

				OD.IObjectPropertyHolder siteUrl = sessionHolder[D.ExternalModules.Schema.PropertyTags.SiteURL];
				// The link is shown only when the module has a site URL property.
				if (siteUrl.Exists)
				{
					_LinkLabelToSite.Visible = true;
					_ActiveUrl = siteUrl.StringValue;
				}
				else
				{
					_LinkLabelToSite.Visible = false;
					_ActiveUrl = String.Empty;
				}

				OD.IObjectPropertyHolder moduleDescription = sessionHolder[D.ObjectDataManagment.Schema.PropertyTags.Description];
				// The label is emptied when there is no description, so text from a previously
				// selected module does not remain.
				if (moduleDescription.Exists)
				{
					_LabelModuleDescription.Text = String.Format("{0} {1}", Resource.Description, moduleDescription.StringValue);
				}
				else
				{
					_LabelModuleDescription.Text = String.Empty;
				}
			}
		}

		/// <summary>
		/// Opens the module's site only for absolute http or https URLs; other schemes and
		/// malformed values are ignored, and any exception from starting the process is swallowed.
		/// </summary>
		private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				if (String.IsNullOrEmpty(_ActiveUrl)) return;
				Uri siteUri;
				if (!Uri.TryCreate(_ActiveUrl, UriKind.Absolute, out siteUri) ||
					(siteUri.Scheme != Uri.UriSchemeHttp && siteUri.Scheme != Uri.UriSchemeHttps))
					return;
				System.Diagnostics.Process.Start(siteUri.AbsoluteUri);
			}
			catch (Exception)
			{
			}
		}

		private void _StartToolStripButton_Click(object sender, EventArgs e)
		{
			StartModule();
		}

		/// <summary>
		/// Starts the first selected module through the session's module manager inside a progress
		/// form owned by the parent form. The one-second sleep runs inside that operation, so the
		/// following _UpdateButtons reads status at least a second after the start request.
		/// </summary>
		private void StartModule()
		{
			try
			{
				ODR.ProgressExecutor executor = new ODR.ProgressExecutor();
				executor.Text = Resources.CAPTION;
				executor.ProgressString = Resources.PROGRESS_START;
				ODR.FontApplier.ApplyFont(executor.ProgressForm.Form);

				executor.ExecuteWithProgressForm(this.ParentForm, new MethodInvoker(() =>
				{
					_DravodorAdministrativeSession.JalmeZoSession.ExternalModuleManager.StartExternalModule(_ObjectContainerControl.Selection.GetObjectOID(_ObjectContainerControl.Selection.GetFirstSelectedIndex()));
					System.Threading.Thread.Sleep(1000);
				}));
				// Reached only when the start did not throw; it notifies listeners such as
				// ExternalModulesControlHolder.
				_FireModuleAdded();
			}
			catch (Exception ex)
			{
				// Shows the inner exception when there is one, otherwise the exception itself;
				// StopModule and RestartModule do the same with ??.
				if (ex.InnerException != null)
					ExceptionForm.ShowException(ex.InnerException, Resources.CAPTION);
				else
					ExceptionForm.ShowException(ex, Resources.CAPTION);
			}

			_UpdateButtons();
		}

		private void _StopToolStripButton_Click(object sender, EventArgs e)
		{
			StopModule();
		}

		/// <summary>
		/// Stops the first selected module the same way StartModule starts it, but raises no
		/// OnModuleAdded.
		/// </summary>
		private void StopModule()
		{
			try
			{
				ODR.ProgressExecutor executor = new ODR.ProgressExecutor();
				executor.Text = Resources.CAPTION;
				executor.ProgressString = Resources.PROGRESS_STOP;
				ODR.FontApplier.ApplyFont(executor.ProgressForm.Form);

				executor.ExecuteWithProgressForm(this.ParentForm, new MethodInvoker(() =>
				{
					_DravodorAdministrativeSession.JalmeZoSession.ExternalModuleManager.StopExternalModule(_ObjectContainerControl.Selection.GetObjectOID(_ObjectContainerControl.Selection.GetFirstSelectedIndex()));
					System.Threading.Thread.Sleep(1000);
				}));
			}
			catch (Exception ex)
			{
				ExceptionForm.ShowException(ex.InnerException ?? ex, Resources.CAPTION);
			}

			_UpdateButtons();
		}

		private void _RestartToolStripButton_Click(object sender, EventArgs e)
		{
			RestartModule();
		}

		/// <summary>
		/// Stops and then starts the same first selected module in one progress operation; if the
		/// stop throws, the start is not attempted.
		/// </summary>
		private void RestartModule()
		{
			try
			{
				ODR.ProgressExecutor executor = new ODR.ProgressExecutor();
				executor.Text = Resources.CAPTION;
				executor.ProgressString = Resources.PROGRESS_RESTART;
				ODR.FontApplier.ApplyFont(executor.ProgressForm.Form);

				executor.ExecuteWithProgressForm(this.ParentForm, new MethodInvoker(() =>
				{
					_DravodorAdministrativeSession.JalmeZoSession.ExternalModuleManager.StopExternalModule(_ObjectContainerControl.Selection.GetObjectOID(_ObjectContainerControl.Selection.GetFirstSelectedIndex()));
					_DravodorAdministrativeSession.JalmeZoSession.ExternalModuleManager.StartExternalModule(_ObjectContainerControl.Selection.GetObjectOID(_ObjectContainerControl.Selection.GetFirstSelectedIndex()));
					System.Threading.Thread.Sleep(1000);
				}));
			}
			catch (Exception ex)
			{
				ExceptionForm.ShowException(ex.InnerException ?? ex, Resources.CAPTION);
			}

			_UpdateButtons();
		}

		#region Implementation of IHelpLink

		/// <summary>
		/// Help topic key exposed through IHelpLink; ExternalModulesControlHolder reports it once
		/// this control exists.
		/// </summary>
		public string Url
		{
			get { return "00000004BD44F997160944B6914599A4D9DE55EC"; }
		}

		#endregion

		private void _ConnectNewModuleToolStripButton_Click(object sender, EventArgs e)
		{
			ShowFormTheConnectNewModule();
		}

		/// <summary>
		/// Modal dialog; only an OK result reloads the grid and raises OnModuleAdded, and the using
		/// disposes the form after it closes.
		/// </summary>
		private void ShowFormTheConnectNewModule()
		{
			using (ConnectNewModuleForm frmConnectNewModule = new ConnectNewModuleForm(_DravodorAdministrativeSession, _IsRalteVan))
			{
				if (frmConnectNewModule.ShowDialog() == DialogResult.OK)
				{
					_ObjectContainerControl.Reload();
					_FireModuleAdded();
				}
			}
		}

		public delegate void ModuleAddedDelegate(EventArgs args);
		public event ModuleAddedDelegate OnModuleAdded;

		/// <summary>
		/// Does nothing when there are no subscribers.
		/// </summary>
		public void _FireModuleAdded()
		{
			if (OnModuleAdded != null)
				OnModuleAdded(new EventArgs());
		}

		#region Component Designer generated code

		private System.ComponentModel.IContainer components = null;
		private ToolStrip toolStrip1;
		private ToolStripButton _StartToolStripButton;
		private ToolStripButton _StopToolStripButton;
		private ToolStripButton _RestartToolStripButton;
		private ODR.ObjectContainer.ObjectContainerControl _ObjectContainerControl;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripButton _ConnectNewModuleToolStripButton;
		private SplitContainer splitContainer1;
		private LinkLabel _LinkLabelToSite;
		private Label _LabelModuleNamePreview;
		private Label _LabelModuleDescription;

		/// <summary>
		/// Releases the designer components, then the base control, then the dictionary object
		/// holder; setting the holder to null makes a second Dispose skip it.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
			if (disposing && _ObjectHolder != null)
			{
				_ObjectHolder.Dispose();
				_ObjectHolder = null;
			}
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExternalModulesContainer));
			this.splitContainer1 = new SplitContainer();
			this._ObjectContainerControl = new ODR.ObjectContainer.ObjectContainerControl();
			this._LabelModuleDescription = new Label();
			this._LinkLabelToSite = new LinkLabel();
			this._LabelModuleNamePreview = new Label();
			this.toolStrip1 = new ToolStrip();
			this._StartToolStripButton = new ToolStripButton();
			this._StopToolStripButton = new ToolStripButton();
			this._RestartToolStripButton = new ToolStripButton();
			this.toolStripSeparator1 = new ToolStripSeparator();
			this._ConnectNewModuleToolStripButton = new ToolStripButton();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.toolStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// splitContainer1
			// 
			resources.ApplyResources(this.splitContainer1, "splitContainer1");
			this.splitContainer1.FixedPanel = FixedPanel.Panel2;
			this.splitContainer1.Name = "splitContainer1";
			this.splitContainer1.Panel1.Controls.Add(this._ObjectContainerControl);
			this.splitContainer1.Panel2.Controls.Add(this._LabelModuleDescription);
			this.splitContainer1.Panel2.Controls.Add(this._LinkLabelToSite);
			this.splitContainer1.Panel2.Controls.Add(this._LabelModuleNamePreview);
			// 
			// _ObjectContainerControl
			// 
			resources.ApplyResources(this._ObjectContainerControl, "_ObjectContainerControl");
			this._ObjectContainerControl.IsHorizontalSplitterMoved = false;
			this._ObjectContainerControl.IsVerticalSplitterMoved = false;
			this._ObjectContainerControl.LinkedDocumentParentOID = (DS.OID)resources.GetObject("_ObjectContainerControl.LinkedDocumentParentOID");
			this._ObjectContainerControl.Name = "_ObjectContainerControl";
			this._ObjectContainerControl.ObjectContainerInplaceFormSizeWithPreview = new System.Drawing.Size(0, 0);
			this._ObjectContainerControl.SaveSettings = false;
			this._ObjectContainerControl.ShowLinkedDocument = false;
			this._ObjectContainerControl.ViewSite = null;
			// 
			// _LabelModuleDescription
			// 
			resources.ApplyResources(this._LabelModuleDescription, "_LabelModuleDescription");
			this._LabelModuleDescription.Name = "_LabelModuleDescription";
			// 
			// _LinkLabelToSite
			// 
			resources.ApplyResources(this._LinkLabelToSite, "_LinkLabelToSite");
			this._LinkLabelToSite.Name = "_LinkLabelToSite";
			this._LinkLabelToSite.TabStop = true;
			// 
			// _LabelModuleNamePreview
			// 
			resources.ApplyResources(this._LabelModuleNamePreview, "_LabelModuleNamePreview");
			this._LabelModuleNamePreview.Name = "_LabelModuleNamePreview";
			// 
			// toolStrip1
			// 
			this.toolStrip1.ImageScalingSize = new System.Drawing.Size(46, 46);
			this.toolStrip1.Items.AddRange(new ToolStripItem[] {
				this._StartToolStripButton,
				this._StopToolStripButton,
				this._RestartToolStripButton,
				this.toolStripSeparator1,
				this._ConnectNewModuleToolStripButton});
			resources.ApplyResources(this.toolStrip1, "toolStrip1");
			this.toolStrip1.Name = "toolStrip1";
			// 
			// _StartToolStripButton
			// 
			this._StartToolStripButton.Image = Resources.media_play_green;
			resources.ApplyResources(this._StartToolStripButton, "_StartToolStripButton");
			this._StartToolStripButton.Name = "_StartToolStripButton";
			this._StartToolStripButton.Click += new EventHandler(this._StartToolStripButton_Click);
			// 
			// _StopToolStripButton
			// 
			this._StopToolStripButton.Image = Resources.breakpoint;
			resources.ApplyResources(this._StopToolStripButton, "_StopToolStripButton");
			this._StopToolStripButton.Name = "_StopToolStripButton";
			this._StopToolStripButton.Click += new EventHandler(this._StopToolStripButton_Click);
			// 
			// _RestartToolStripButton
			// 
			this._RestartToolStripButton.Image = Resources.breakpoint_run;
			resources.ApplyResources(this._RestartToolStripButton, "_RestartToolStripButton");
			this._RestartToolStripButton.Name = "_RestartToolStripButton";
			this._RestartToolStripButton.Click += new EventHandler(this._RestartToolStripButton_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
			// 
			// _ConnectNewModuleToolStripButton
			// 
			resources.ApplyResources(this._ConnectNewModuleToolStripButton, "_ConnectNewModuleToolStripButton");
			this._ConnectNewModuleToolStripButton.Name = "_ConnectNewModuleToolStripButton";
			this._ConnectNewModuleToolStripButton.Click += new EventHandler(this._ConnectNewModuleToolStripButton_Click);
			// 
			// ExternalModulesContainer
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.splitContainer1);
			this.Controls.Add(this.toolStrip1);
			this.Name = "ExternalModulesContainer";
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.Panel2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
			this.splitContainer1.ResumeLayout(false);
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
