/*
 * Shows the route templates stored under the object opened by `RoutesTemplates.OID` in a grid,
 * with toolbar buttons and a matching context menu to create, edit, delete, export and import
 * them. The constructor builds the designer controls first and then the context menu, which copies
 * the buttons' text and images. It then opens the holder, sets up the columns and the child
 * container, and subscribes to grid events. Grid selection drives which buttons are enabled
 * through `_UpdateButtons`. Create and delete go through static `DravodorAdministratorWizardUI`
 * helpers, export hands every selected OID to a wizard, and import copies the chosen files into
 * streams supplied by a template manager.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.Designer.Form.ExportWizzard;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.AdministratorWizard.UI.Properties;
using Dravodor.FUIS;
using Dravodor.FUIS.ErrorUI;
using Dravodor.FUIS.HelpLink;
using Microsoft.VisualBasic.Devices;
using Keyboard = Microsoft.VisualBasic.Devices.Keyboard;
using OID = DS.OID;
using SortOrder = System.Windows.Forms.SortOrder;


namespace Dravodor.AdministratorWizard.UI.RoutesTemplate
{
  public class RoutesTemplateContainer : UserControl, IHelpLink
  {
    /// <summary>
    /// When this is null the constructor stops early, so no holder is opened, no container is
    /// assigned and no grid handlers are attached.
    /// </summary>
    private IDravodorAdministrativeSession _DravodorAdministrativeSession;
    private IObjectHolder _ObjectHolder;

    private ContextMenuStrip _ContextMenuStrip;
    private ToolStripItem _ToolStripItemCreate;
    private ToolStripItem _ToolStripItemEdit;
    private ToolStripItem _ToolStripItemDelete;
    private ToolStripItem _ToolStripItemExport;
    private ToolStripItem _ToolStripItemImport;

    /// <summary>
    /// Cached categories filled by `_LoadCategory`. If the lookup fails, both stay null and no grid
    /// columns are added.
    /// </summary>
    private ICategoryDescriptionHolder _CategoryReport;
    private ICategoryDescriptionHolder _CategorySystem;

    private IContainer components = null;
    private ToolStrip toolStrip1;
    private ToolStripButton _CreateToolStripButton;
    private ToolStripButton _DeleteToolStripButton;
    private Panel panel1;
    private ObjectContainerControl _ObjectContainerControl;
    private ToolStripButton _EditToolStripButton;
    private ToolStripButton _ExportToolStripButton;
    private ToolStripButton _ImportToolStripButton;

    /// <summary>
    /// Looks up both categories in a single call, and only while either cache is still null. Index
    /// 0 is taken as the document-template category and index 1 as the system category, following
    /// the order of the requested names. Any result that is not exactly two non-null entries leaves
    /// both caches unchanged.
    /// </summary>
    private void _LoadCategory()
    {
      if (_CategoryReport == null || _CategorySystem == null)
      {
        ICategoryDescriptionHolder[] categories =
          _ObjectHolder.Session.CategoriesManager.FindCategories(new[]{"JalmeZo.Business logic.Document template", "JalmeZo.System.Category"});

        if (categories.Length != 2 || categories[0] == null || categories[1] == null)
          return;

        _CategoryReport = categories[0];
        _CategorySystem = categories[1];
      }
    }

    public RoutesTemplateContainer(IDravodorAdministrativeSession dravodorAdministrativeSession)
    {
      InitializeComponent();
      // Must run after `InitializeComponent`, because it reads the toolbar buttons and attaches
      // the menu to `_ObjectContainerControl`, and both are created there.
      _InitializeContextMenuStrip();

      _DravodorAdministrativeSession = dravodorAdministrativeSession;

      // If the session is missing or the object cannot be opened, the control stays with an empty
      // grid, and the buttons keep their designer enabled state because `_UpdateButtons` is never
      // reached.
      if (_DravodorAdministrativeSession == null)
        return;
      _ObjectHolder = _DravodorAdministrativeSession.JalmeZoSession.OpenObject(RoutesTemplates.OID);
      if (_ObjectHolder == null)
        return;
      _LoadRouteTemplateContainerControl();

      // Sets the enabled state for the initial empty selection before selection-change handling
      // begins.
      _UpdateButtons();
      _ObjectContainerControl.DataGridView.SelectionChanged += DataGridView_SelectionChanged;
      _ObjectContainerControl.DataGridView.KeyDown += DataGridView_KeyDown;
    }

    private void DataGridView_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Delete)
        DeleteTemplateRoutes();
    }

    private void _InitializeContextMenuStrip()
    {
      _ContextMenuStrip = new ContextMenuStrip();
      // Each menu item gets a one-time copy of its button's text and image. Later changes to a
      // button do not reach the menu.
      _ToolStripItemCreate = _ContextMenuStrip.Items.Add(_CreateToolStripButton.Text, _CreateToolStripButton.Image);
      _ToolStripItemCreate.Click += _ToolStripItemCreate_Click;
      _ToolStripItemEdit = _ContextMenuStrip.Items.Add(_EditToolStripButton.Text, _EditToolStripButton.Image);
      _ToolStripItemEdit.Click += _ToolStripItemEdit_Click;
      _ToolStripItemDelete = _ContextMenuStrip.Items.Add(_DeleteToolStripButton.Text, _DeleteToolStripButton.Image);
      _ToolStripItemDelete.Click += _ToolStripItemDelete_Click;
      _ToolStripItemExport = _ContextMenuStrip.Items.Add(_ExportToolStripButton.Text, _ExportToolStripButton.Image);
      _ToolStripItemExport.Click += _ToolStripItemExport_Click;
      _ToolStripItemImport = _ContextMenuStrip.Items.Add(_ImportToolStripButton.Text, _ImportToolStripButton.Image);
      _ToolStripItemImport.Click += _ToolStripItemImport_Click;
      _ObjectContainerControl.ContextMenuStrip = _ContextMenuStrip;
    }

    private void _ToolStripItemEdit_Click(object sender, EventArgs e)
    {
      EditRouteTemplate();
    }

    /// <summary>
    /// Opens a form for the first selected row only. Does nothing when no row is selected.
    /// </summary>
    private void EditRouteTemplate()
    {
      OID oid = SelectedRouteOID;
      if (oid.IsEmptyOrUnspecified())
        return;

      _DravodorAdministrativeSession.FormManager.OpenForm(
        _DravodorAdministrativeSession.JalmeZoSession, null, oid, null, true
        );
    }

    private void _ToolStripItemDelete_Click(object sender, EventArgs e)
    {
      DeleteTemplateRoutes();
    }

    private void _ToolStripItemCreate_Click(object sender, EventArgs e)
    {
      CreateTemplateRoutes();
    }

    private void DataGridView_SelectionChanged(object sender, EventArgs e)
    {
      _UpdateButtons();
    }

    /// <summary>
    /// Column 0 shows the object category and column 1 the display name, which fills the remaining
    /// width. The sort uses `Columns[1]`, so rows are ordered ascending by display name. The
    /// container is assigned even when the categories were not found, in which case no columns are
    /// added.
    /// </summary>
    private void _LoadRouteTemplateContainerControl()
    {
      _LoadCategory();
      if (_CategorySystem != null && _CategoryReport != null)
      {
        _ObjectContainerControl.Columns.Add(_CategorySystem[Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID]);
        _ObjectContainerControl.Columns.Add(_CategoryReport[DravodorAdministratorWizardUI.PropertyTags.PR_DISPLAY_NAME]).DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        _ObjectContainerControl.Sort(new[]{_ObjectContainerControl.Columns[1]}, new[]{SortOrder.Ascending});
      }
      _ObjectContainerControl.ObjectContainer = _ObjectHolder[RoutesTemplates.Attributes.Routes.Tag].OpenChildrenObjectsContainer();
    }

    /// <summary>
    /// Delete is enabled exactly when some row is selected (first selected index is not -1). Edit,
    /// export and their menu items copy that value; create and import are never toggled here.
    /// </summary>
    private void _UpdateButtons()
    {
      _DeleteToolStripButton.Enabled = _ToolStripItemDelete.Enabled = _ObjectContainerControl.Selection.GetFirstSelectedIndex() != -1;
      _EditToolStripButton.Enabled = _ExportToolStripButton.Enabled = _ToolStripItemEdit.Enabled = _ToolStripItemExport.Enabled = _DeleteToolStripButton.Enabled;
    }

    private void _CreateToolStripButton_Click(object sender, EventArgs e)
    {
      CreateTemplateRoutes();
    }


    /// <summary>
    /// Returns the OID of the first selected row, or `Unspecified` when nothing is selected.
    /// </summary>
    protected OID SelectedRouteOID
    {
      get
      {
        int selIndex = _ObjectContainerControl.Selection.GetFirstSelectedIndex();
        if (selIndex == -1)
          return JalmeZo.ApplicationServer.Converters.OID.Unspecified;


        return _ObjectContainerControl.Selection.GetObjectOID(selIndex);
      }
    }

    private void CreateTemplateRoutes()
    {
      // The static field holds this control while `CreateObject` runs.
      DravodorAdministratorWizardUI.ObjectContainer = this;
      DravodorAdministratorWizardUI.CreateObject(_DravodorAdministrativeSession, _ObjectContainerControl, _ObjectHolder);
    }

    /// <summary>
    /// Raised before deleting. Setting `Cancel` to true in a handler stops the delete.
    /// </summary>
    public event CancelEventHandler BeforeDeleteSelectedObjects;

    private void _DeleteToolStripButton_Click(object sender, EventArgs e)
    {
      DeleteTemplateRoutes();
    }

    /// <summary>
    /// Stops if a handler cancels, or if there is no holder or the container has no attribute.
    /// Whether Shift is held at this moment becomes the definite-delete flag passed to
    /// `DeleteObject`.
    /// </summary>
    private void DeleteTemplateRoutes()
    {
      if (_IsDelegateCanceledAction(BeforeDeleteSelectedObjects, false))
        return;

      if (_ObjectHolder == null || _ObjectContainerControl.ObjectContainer.ContainerAttribute == null)
        return;
      bool DeleteDefenetly = new Keyboard().ShiftKeyDown;

      DravodorAdministratorWizardUI.DeleteObject(_ObjectContainerControl, _ObjectHolder, DeleteDefenetly);
    }


    /// <summary>
    /// Raises the handler with `Cancel` preset to `cancel`, and with no subscribers it returns that
    /// preset value. All subscribers share one args object, so the last one to write `Cancel`
    /// decides the result.
    /// </summary>
    private bool _IsDelegateCanceledAction(CancelEventHandler delegateToCall, bool cancel)
    {
      var eventArgs = new CancelEventArgs(cancel);
      if (delegateToCall != null)
        delegateToCall(this, eventArgs);

      return eventArgs.Cancel;
    }

    /// <summary>
    /// Fixed help-link identifier exposed through `IHelpLink`.
    /// </summary>
    public string Url
    {
      get { return "000000049EDCDA3F9EF5425DA140B69990CA5735"; }
    }

    private void _EditToolStripButton_Click(object sender, EventArgs e)
    {
      EditRouteTemplate();
    }

    /// <summary>
    /// Choosing objects in the container opens the editor for the first selected row.
    /// </summary>
    private void _ObjectContainerControl_SelectedObjectsChoosed(object sender, CancelEventArgs e)
    {
      EditRouteTemplate();
    }

    private void _ToolStripItemExport_Click(object sender, EventArgs e)
    {
      _ExportTemplates();
    }

    private void _ExportToolStripButton_Click(object sender, EventArgs e)
    {
      _ExportTemplates();
    }

    /// <summary>
    /// Walks the selection from the first selected index, using `GetNextSelectedIndex` until it
    /// returns a negative value. For example, with rows 2 and 5 selected the list becomes the OIDs
    /// of rows 2 and 5, in that order. The wizard is disposed once its modal dialog closes.
    /// </summary>
    private void _ExportTemplates()
    {
      var templateRouteOids = new System.Collections.Generic.List<OID>();
      int selIndex = _ObjectContainerControl.Selection.GetFirstSelectedIndex();
      while (selIndex >= 0)
      {
        templateRouteOids.Add(_ObjectContainerControl.Selection.GetObjectOID(selIndex));
        selIndex = _ObjectContainerControl.Selection.GetNextSelectedIndex(selIndex);
      }

      using (ExportWizzard wizzard =
        new ExportWizzard(_ObjectHolder.Session, templateRouteOids.ToArray()))
        wizzard.ShowDialog();
    }

    private void _ToolStripItemImport_Click(object sender, EventArgs e)
    {
      _ImportTemplates();
    }

    private void _ImportToolStripButton_Click(object sender, EventArgs e)
    {
      _ImportTemplates();
    }

    /// <summary>
    /// Lets the user pick several files matching `Resource.XmlFilesMask`. Each file is copied into
    /// a fresh import stream for this holder's `Id` under the `RoutesStorage` routes tag, in
    /// 1024*256 = 262144-byte chunks. Both streams are closed after each file.
    /// </summary>
    private void _ImportTemplates()
    {
      var fileOpenDialog = new OpenFileDialog();
      fileOpenDialog.Multiselect = true;
      fileOpenDialog.Filter = Resource.XmlFilesMask;
      if (fileOpenDialog.ShowDialog(this) != DialogResult.OK)
        return;

      string[] fileNames = fileOpenDialog.FileNames;
      if (fileNames == null || fileNames.Length == 0)
        return;

      try
      {
        // The manager is fetched by the interface's full type name from the "Business logic"
        // external module and disposed after all files are processed.
        using (ITemplateRouteManager templateManager = (ITemplateRouteManager)_ObjectHolder.Session.ExternalModuleManager.GetExternalModuleInterface("Business logic", typeof(ITemplateRouteManager).FullName))
        {
          using (new SystemWaitCursor())
          {
            for (int i = 0; i < fileNames.Length; i++)
            {
              string fileName = fileNames[i];
              using (StreamEx templateRoute = templateManager.Import(_ObjectHolder.Id, RoutesStorage.Attributes.Routes.Tag))
              {
                using (Stream file = File.Open(fileName, FileMode.Open, FileAccess.Read))
                  StreamCopy.Perform(file, templateRoute, 1024*256);
              }
            }
          }
        }
      }
      catch (Exception ex)
      {
        // Any failure stops the remaining files, although files before it have already been
        // copied, and the error is shown with the import button's text as the caption.
        ExceptionForm.ShowException(ex.Message, ex.ToString(), _ImportToolStripButton.Text);
      }
    }

    /// <summary>
    /// Only `components` is disposed here; the context menu created in code is not added to it.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
        components.Dispose();

      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      var resources = new ComponentResourceManager(typeof(RoutesTemplateContainer));
      toolStrip1 = new ToolStrip();
      _CreateToolStripButton = new ToolStripButton();
      _EditToolStripButton = new ToolStripButton();
      _DeleteToolStripButton = new ToolStripButton();
      _ExportToolStripButton = new ToolStripButton();
      _ImportToolStripButton = new ToolStripButton();
      panel1 = new Panel();
      _ObjectContainerControl = new ObjectContainerControl();
      toolStrip1.SuspendLayout();
      panel1.SuspendLayout();
      SuspendLayout();

      toolStrip1.ImageScalingSize = new System.Drawing.Size(48, 48);
      toolStrip1.Items.AddRange(new ToolStripItem[]
        {
          _CreateToolStripButton,
          _EditToolStripButton,
          _DeleteToolStripButton,
          _ExportToolStripButton,
          _ImportToolStripButton
        });
      resources.ApplyResources(toolStrip1, "toolStrip1");
      toolStrip1.Name = "toolStrip1";

      _CreateToolStripButton.Image = Properties.Resources.CreateNew;
      resources.ApplyResources(_CreateToolStripButton, "_CreateToolStripButton");
      _CreateToolStripButton.Name = "_CreateToolStripButton";
      _CreateToolStripButton.Click += _CreateToolStripButton_Click;

      _EditToolStripButton.Image = Properties.Resources.branch_edit2;
      resources.ApplyResources(_EditToolStripButton, "_EditToolStripButton");
      _EditToolStripButton.Name = "_EditToolStripButton";
      _EditToolStripButton.Click += _EditToolStripButton_Click;

      _DeleteToolStripButton.Image = Properties.Resources.delete2;
      resources.ApplyResources(_DeleteToolStripButton, "_DeleteToolStripButton");
      _DeleteToolStripButton.Name = "_DeleteToolStripButton";
      _DeleteToolStripButton.Click += _DeleteToolStripButton_Click;

      resources.ApplyResources(_ExportToolStripButton, "_ExportToolStripButton");
      _ExportToolStripButton.Name = "_ExportToolStripButton";
      _ExportToolStripButton.Click += _ExportToolStripButton_Click;

      resources.ApplyResources(_ImportToolStripButton, "_ImportToolStripButton");
      _ImportToolStripButton.Name = "_ImportToolStripButton";
      _ImportToolStripButton.Click += _ImportToolStripButton_Click;

      panel1.Controls.Add(_ObjectContainerControl);
      resources.ApplyResources(panel1, "panel1");
      panel1.Name = "panel1";

      resources.ApplyResources(_ObjectContainerControl, "_ObjectContainerControl");
      _ObjectContainerControl.IsHorizontalSplitterMoved = false;
      _ObjectContainerControl.IsVerticalSplitterMoved = false;
      _ObjectContainerControl.LinkedDocumentParentOID = (OID)resources.GetObject("_ObjectContainerControl.LinkedDocumentParentOID");
      _ObjectContainerControl.Name = "_ObjectContainerControl";
      _ObjectContainerControl.ObjectContainerInplaceFormSizeWithPreview = new System.Drawing.Size(0, 0);
      _ObjectContainerControl.SaveSettings = false;
      _ObjectContainerControl.ShowLinkedDocument = false;
      _ObjectContainerControl.ViewSite = null;
      _ObjectContainerControl.SelectedObjectsChoosed += _ObjectContainerControl_SelectedObjectsChoosed;

      resources.ApplyResources(this, "$this");
      AutoScaleMode = AutoScaleMode.Font;
      Controls.Add(panel1);
      Controls.Add(toolStrip1);
      Name = "RoutesTemplateContainer";
      toolStrip1.ResumeLayout(false);
      toolStrip1.PerformLayout();
      panel1.ResumeLayout(false);
      ResumeLayout(false);
      PerformLayout();
    }
  }
}
