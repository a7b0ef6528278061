/*
 * Shows route templates in an object-container grid, lets the user switch the source between
 * personal, shared and department templates with radio buttons, and offers edit and delete actions
 * from a context menu. LoadControl stores the session, builds the columns, adds to the panel only
 * the radio buttons the caller allows, fills the grid and then wires the menu. Each source is an
 * object holder opened lazily and cached, and the children container under its Routes attribute is
 * what the grid shows. A CheckedChanged handler rebuilds the grid each time a button becomes
 * checked, and the settings remember which button was checked. Shutdown releases the container,
 * the holders and the route manager.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes.SelectForm;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.FUIS;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.TemplateLibrary;
using Dravodor.FUIS.ErrorUI;
using Schema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using ExternalRoutes = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.Data.Views;
using System.Configuration;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.SelectForm
{
  public partial class RouteTemplatesContainerControl : UserControl, IPersistComponentSettings, IRouteTemplatesContainerControl
  {
    public RouteTemplatesContainerControl()
    {
      InitializeComponent();
      // Field initializers run before the constructor body, so the menu strip already exists here,
      // but its items are only added later by _InitializePopupMenu during LoadControl.
      ContextMenuStrip = _ContextMenuStrip;
      
      // ObjectContainerView returns the control created by InitializeComponent, so this
      // subscription has to follow that call.
      ObjectContainerView.SelectionChanged += new EventHandler(ObjectContainerView_SelectionChanged);
    }
    #region private methods and properties
    
    // updates actions according selecion in this._ObjectContainerControl
    private void _UpdateActions()
    {
      // Called after the grid is refilled, after a deletion and on every selection change, so both
      // actions stay disabled while nothing is selected.
      bool rowIsSelected = ObjectContainerView.Selection.GetSelectedRowCount() > 0;
      _ActionRemoveTemplate.Enabled = rowIsSelected;
      _ActionEditTemplate.Enabled = rowIsSelected;
    }
    
    /// <summary>
    /// Updates the enabled state of the actions.
    /// </summary>
    void ObjectContainerView_SelectionChanged(object sender, EventArgs e)
    {
      _UpdateActions();
    }
        
    
    #endregion
    
    #region IRouteTemplatesContainerControl members
    // private
    IJalmeZoSession _Session = null;
    /// <summary>
    /// Passed to RouteTemplatesContainerHelper each time the container is rebuilt, to restrict the
    /// templates to this document type.
    /// </summary>
    DS.OID _DocumentTypeOID = default(DS.OID);
    /// <summary>
    /// Kept beside the control's own reference so that _ShutdownObjectContainer can dispose the
    /// container it opened.
    /// </summary>
    IObjectContainer _ObjectContainer;
    /// <summary>
    /// Department of current user.
    /// </summary>
    IObjectHolder _Department = null;
    /// <summary>
    /// Contains route types connected to (shared with) this department.
    /// </summary>
    IObjectHolder _RoutesTemplates = null;
    /// <summary>
    /// Contains user's template routes.
    /// </summary>
    IObjectHolder _UserTemplates = null;
    /// <summary>
    /// Created on first use by the RouteManager property and disposed in Shutdown.
    /// </summary>
    RouteManager _RouteManager = null;
    
    Dravodor.FUIS.Action _ActionRemoveTemplate = new Dravodor.FUIS.Action(); //PopupMenu command
    Dravodor.FUIS.Action _ActionEditTemplate = new Dravodor.FUIS.Action(); //PopupMenu command
    ContextMenuStrip _ContextMenuStrip = new ContextMenuStrip(); //popup menu for tree view list
    Settings _Settings = new Settings();
    /// <summary>
    /// Set when LoadComponentSettings runs before a session exists; _UpdateObjectContainer checks
    /// it and replays the load once the session is set.
    /// </summary>
    bool _DefferedLoadComponentSettings = false;
    /// <summary>
    /// Recursion guard: checking a radio button inside LoadComponentSettings triggers
    /// _UpdateObjectContainer, which would otherwise call LoadComponentSettings again.
    /// </summary>
    bool _InLoadComponentSettings = false;
    /// <summary>
    /// Dispose(bool) disposes this manager when disposing; Shutdown only clears its actions.
    /// </summary>
    ActionManager _ActionManager = new ActionManager();
    
    #region IRouteTemplatesContainerControl methods
    
    /// <summary>
    /// Loads and displays route templates inside user control.
    /// </summary>
    /// <param name="session">Adapter IJalmeZoSession</param>
    /// <param name="documentTypeOID">use it to restrict the returned templates to only display templates defined for this type.</param>
    /// <param name="operatorTemplates">for operators only - if true then operator templates will be displayed (shared and department).</param>
    public void LoadControl(IJalmeZoSession session, DS.OID documentTypeOID, bool operatorTemplates)
    {
      _Session = session;
      _DocumentTypeOID = documentTypeOID;

      // Must run after _Session is set, because the columns come from the session's category
      // manager.
      _InitializeColumns();
      
      // init radiobuttons
      if (PersonalWorkflowsHelper.CanCreatePersonalWorkflowsTemplates(session))
         _PanelRadioButtons.Controls.Add(_RadioButton_PrivatRoutes);
      
      // The radio buttons are not placed in the panel by InitializeComponent, so only the buttons
      // added here are shown. They are added in the order Private, Shared, Department, and that
      // order decides which button _ValidateAnyRadioButtonChecked falls back to.
      if (operatorTemplates)
      {
        _PanelRadioButtons.Controls.Add(_RadioButton_SharedRoutes);
        _PanelRadioButtons.Controls.Add(_RadioButton_DepatrmentRoutes);
      }
      // Runs any deferred settings load first, so the restored radio selection decides which
      // source is shown.
      _UpdateObjectContainer();
      _InitializePopupMenu();  // Must be done when settings are loaded
      _UpdateActions(); 
    }
    
    /// <summary>
    /// Initialize popup menu.
    /// </summary>
    void _InitializePopupMenu()
    {
      #region remove row
      // Each action is appended to _ActionManager and also turned into a menu item, so the same
      // enabled state drives both the menu and any host that reads ActionManager.
      _ActionRemoveTemplate.Name = RouteTemplatesContainerControlActionNames.DeleteAction;
      _ActionRemoveTemplate.Text = Resources.ActionDeleteText;
      _ActionRemoveTemplate.Description = Resources.DeleteCaption;
      _ActionRemoveTemplate.Image = Resources.ImageDelete;
      _ActionRemoveTemplate.Perform += _ActionRemoveTemplate_Perform;
      _ActionManager.AppendAction(_ActionRemoveTemplate);
      #endregion

      #region edit row
      _ActionEditTemplate.Name = RouteTemplatesContainerControlActionNames.EditAction;
      _ActionEditTemplate.Text = Resources.ActionEditText;
      _ActionEditTemplate.Description = Resources.ActionEditText;
      _ActionEditTemplate.Image = ObjectModel.Properties.Resources.ImageFileOpen;
      _ActionEditTemplate.Perform += _ActionEditTemplate_Perform;
      _ActionManager.AppendAction(_ActionEditTemplate);
      #endregion
      
      // Edit is added before Delete, so it appears first in the popup menu.
      _ContextMenuStrip.Items.Add(_ActionEditTemplate.CreateToolStripMenuItem());
      _ContextMenuStrip.Items.Add(_ActionRemoveTemplate.CreateToolStripMenuItem());
      
      _ContextMenuStrip.Opening += new CancelEventHandler(_ContextMenuStrip_Opening);
    }
    
    void _ContextMenuStrip_Opening(object sender, CancelEventArgs e)
    {
      // cancel opening if not at least one row is selected
      Point point = ObjectContainerView.DataGridView.PointToClient(Control.MousePosition);
      // Control.MousePosition is in screen coordinates, so it is converted to grid client
      // coordinates before the hit test.
      DataGridView.HitTestInfo hitTestInfo = ObjectContainerView.DataGridView.HitTest(point.X, point.Y);
      // Personal templates can always be changed by the user; for shared and department templates
      // the user must belong to the route template operators group. IsUserInGroups returns one
      // result per group passed, so [0] is the answer for the single group.
      bool isWritable = 
        _RadioButton_PrivatRoutes.Checked ||
        _Session.IsUserInGroups(new DS.OID[] { ExternalRoutes.Schema.Groups.Objects.GroupRouteTemplateOperatorsOID })[0]; 
      // The menu opens only over a data cell and only when the current source is writable.
      if (hitTestInfo.Type != DataGridViewHitTestType.Cell || !isWritable)
      {
        e.Cancel = true;
        return;
      }
      
      // Marks the row under the cursor as selected, so that Edit and Delete act on the row that
      // was right-clicked.
      ObjectContainerView.DataGridView.Rows[hitTestInfo.RowIndex].Selected = true;
    }
    
    void _ActionEditTemplate_Perform(object sender, EventArgs e)
    {
      // FormManager has to be assigned by the host before editing is possible; without it only an
      // error box is shown.
      if (FormManager == null)
      {
        MessageBox.Show(this, "FormManager == null incorrect initialization",
          "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        return;
      }
      
      List<DS.OID> oids = SelectionProviderHelper.GetSelectedOIDs(ObjectContainerView.Selection);
      if (oids.Count == 0)
        return;
      
      DS.OID oid = oids[0];
      // Only the first selected template is opened, and ShowModal blocks until its form is closed.
      FormManager.OpenForm(_Session, null, oid, null, false).ShowModal();
    }
    
    void _ActionRemoveTemplate_Perform(object sender, EventArgs e)
    {
      if (MessageBox.Show(this, Resources.AskRemoveRouteTemplate, 
          Resources.DeleteCaption, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
        return;
      
      try
      {
        using (new SystemWaitCursor())
        {
          DataGridViewEx objectContainerDataGrid = ObjectContainerView.DataGridView as DataGridViewEx;
          // Painting is stopped while rows are removed and the grid reloads, and the inner finally
          // turns it back on even when the removal throws.
          objectContainerDataGrid.StopPainting = true;
          try
          {
            List<DS.OID> oids = SelectionProviderHelper.GetSelectedOIDs(ObjectContainerView.Selection);
            // All selected templates are removed in one call, as children of the holder that backs
            // the current source and under the tag of the attribute the container was opened from.
            ParentObjectHolder.Session.ObjectDataManager.RemoveChildren(ParentObjectHolder.Id,
              ObjectContainerView.ObjectContainer.ContainerAttribute.Tag, oids.ToArray());
  
            ObjectContainerView.Reload();
            _UpdateActions();
          }
          finally
          {
            objectContainerDataGrid.StopPainting = false;
          }
        }
      }
      catch (Exception ex)
      {
        // Any failure in removal or reload ends here; by then painting has been restored and the
        // wait cursor disposed.
        ExceptionForm.ShowException(ex, Resources.DeleteCaption);
      }
    }

    #endregion
    
    #region _InitialiseColumns
    /// <summary>
    /// Initialize column in DataGrid object container. 
    /// </summary>
    void _InitializeColumns()
    {
      // FindCategories returns one result per requested name, so [0] is the system category.
      ICategoryDescriptionHolder category = _Session.CategoriesManager.FindCategories
        (new string[]{ "JalmeZo.System.Category" }) [0];
      // The new provider is built around the control's existing provider and then replaces it.
      ColumnValueProvider columnValueProvider = new ColumnValueProvider(_ObjectContainerControl.ColumnValueProvider);
      _ObjectContainerControl.ColumnValueProvider = columnValueProvider;
      
      _ObjectContainerControl.Columns.Add(category[ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID]);

      // Assumes the grid starts with no columns, so the category column is at index 0 and Display
      // name at index 1, which then fills the remaining width.
      _ObjectContainerControl.Columns.Add(category["Display name"]);// display the name as the last colum. (Name column)
      ((IFieldSettings)(_ObjectContainerControl.Columns[1])).Resizable = false;
      _ObjectContainerControl.Columns[1].DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
    }
    #endregion
    
    /// <summary>
    /// Shutdown class - unregisters the popup menu handler, clears actions and releases the object container and holders.
    /// </summary>
    public void Shutdown()
    {
      // The container goes first, while the holders it came from still exist.
      _ShutdownObjectContainer();

      // A new delegate for the same method and target compares equal, so this removes the handler
      // added in _InitializePopupMenu.
      _ContextMenuStrip.Opening -= new CancelEventHandler(_ContextMenuStrip_Opening);
      _ActionManager.Clear();
      
      // Each field is passed by ref, so the helper can reset it, and the lazy getters would then
      // open fresh holders if used again.
      Disposable.TryDisposeAndClear(ref _Department);
      Disposable.TryDisposeAndClear(ref _RoutesTemplates);
      Disposable.TryDisposeAndClear(ref _UserTemplates);
      Disposable.TryDisposeAndClear(ref _RouteManager);
      _Session = null;
    }
    #endregion
    
    #region object container
    
    /// <summary>
    /// Updates the content of object-container.
    /// </summary>
    void _UpdateObjectContainer()
    {
      IObjectHolder objectHolder = null;
      // While settings are being applied here, a button that becomes checked calls this method
      // again; the nested call skips the reload because of the guard and fills the grid, and this
      // outer call then rebuilds it once more.
      if (_DefferedLoadComponentSettings)
        LoadComponentSettings();

      _ShutdownObjectContainer();
      
      // Each test overwrites the previous one, so if several buttons report Checked, Private wins
      // over Department and Department over Shared. ParentObjectHolder is updated with the holder
      // so deletion targets the same source.
      if (_RadioButton_SharedRoutes.Checked)
        objectHolder = ParentObjectHolder = this.RoutesTemplates;
      if (_RadioButton_DepatrmentRoutes.Checked)
        objectHolder = ParentObjectHolder = this.Department;
      if (_RadioButton_PrivatRoutes.Checked)
        objectHolder = ParentObjectHolder = this.UserTemplates;
      
      // Null when no button is checked or when the user's department cannot be resolved; the grid
      // stays empty because the old container was already released.
      if (objectHolder == null)
        return; // nothing to display
      IObjectPropertyHolder containerPropertyHelder = objectHolder[ExternalRoutes.Schema.RoutesTemplates.Attributes.Routes.Tag];

      _ObjectContainer =  _ObjectContainerControl.ObjectContainer = containerPropertyHelder.OpenChildrenObjectsContainer();
      // Clears the selection left over from the previous container before the new rows are sorted
      // and restricted.
      _ObjectContainerControl.Selection.ResetSelection();
      DS.PropertySort propertySort = new DS.PropertySort();
      propertySort.SetPropertyTag(ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName);
      // Rows are sorted by display name in ascending order.
      _ObjectContainerControl.ObjectContainer.SortOrders.Add( new DS.SortOrder(propertySort, DS.TABLE_SORT_ASCEND.ConstVal));
      TableRestrictionHelper tableRestrictionHelper = RouteTemplatesContainerHelper.GetRouteTemplatesContainerRestriction(this._DocumentTypeOID);
      // When the helper returns no restriction for this document type, an empty TableRestriction
      // is passed in its place.
      DS.TableRestriction restriction = (tableRestrictionHelper == null) ? new DS.TableRestriction()
                                                                         : (DS.TableRestriction)(tableRestrictionHelper);
      _ObjectContainerControl.RestrictObjectContainer(restriction);
      _UpdateActions();
    }
    /// <summary>
    /// Free instances of IObjectContainer and set it to null;
    /// </summary>
    void _ShutdownObjectContainer()
    {
      // The view is detached first so it never holds a container that has already been disposed.
      ObjectContainerView.ObjectContainer =  null;
      Disposable.TryDisposeAndClear(ref _ObjectContainer);
    }
    
    /// <summary>
    /// Object represents object-holder which is child of elements contained in object container.
    /// </summary>
    public IObjectHolder ParentObjectHolder { get; protected set; }
    
    /// <summary>
    /// Provides object holder of department of current user.
    /// </summary>
    IObjectHolder Department
    {
      get
      {
        if (_Department == null)
        {
          // Reads the Department attribute of the employee the session acts as.
          DS.ObjectProperty[] properties = _Session.ObjectDataManager.GetProperties(_Session.ActAsUserOID, Schema.Employee.Attributes.Department.Tag);
          // A missing result or a property of another type yields null without caching, so the
          // lookup is tried again on the next access.
          if (properties == null || properties[0].PropertyTag.Type != Schema.Employee.Attributes.Department.Tag.Type)
            return null;
          _Department = _Session.OpenObject(properties[0].Value.GetoidVal());
          _PrepareObjectHolder(_Department);
        }
        return _Department;
      }
    }
    
    /// <summary>
    /// Predefines properties in objectholder.
    /// </summary>
    void _PrepareObjectHolder(IObjectHolder objectHolder)
    {
      // Calls ReSetFetchedAttributes with the Routes tag, the same tag _UpdateObjectContainer
      // later reads from the holder.
      objectHolder.ReSetFetchedAttributes(ExternalRoutes.Schema.RoutesTemplates.Attributes.Routes.Tag);
    }
    
    /// <summary>
    /// Provides object holder of elements which contains route templates.
    /// </summary>
    IObjectHolder RoutesTemplates
    {
      get 
      {
        if (_RoutesTemplates == null) 
        {
          _RoutesTemplates = _Session.OpenObject(ExternalRoutes.Schema.RoutesTemplates.OID);
          _PrepareObjectHolder(_RoutesTemplates);
        }
        return _RoutesTemplates;
      }
    }

    /// <summary>
    /// Provides object holder of elements whith contains user templates.
    /// </summary>
    IObjectHolder UserTemplates
    {
      get 
      {
        if (_UserTemplates == null) 
        { 
          // The server route manager supplies the OID of the user's own template folder, which is
          // then opened as a holder.
          ExternalRoutes.IRouteManager3 serverRouteManager3 = RouteManager.ServerRouteManager as ExternalRoutes.IRouteManager3;
          _UserTemplates = _Session.OpenObject(serverRouteManager3.GetUserRouteTemplatesFolder());
          _PrepareObjectHolder(_UserTemplates);
        }
        return _UserTemplates;
      }
    }

    RouteManager RouteManager
    {
      get
      {
        if (_RouteManager == null)
        {
          _RouteManager = new RouteManager( _Session );
        }
        return _RouteManager;
      }
    }
    
    
    #region page appearence
    /// <summary>
    /// CheckedChanged fires for both the button losing its check and the one gaining it, so each
    /// handler reacts only when its button becomes checked and the grid reloads once per switch.
    /// </summary>
    void _RadioButton_DepatrmentRoutes_CheckedChanged(object sender, EventArgs e)
    {
      if (!_RadioButton_DepatrmentRoutes.Checked)
        return;
      _UpdateObjectContainer();
    }

    void _RadioButton_SharedRoutes_CheckedChanged(object sender, EventArgs e)
    {
      if (!_RadioButton_SharedRoutes.Checked)
        return;
      _UpdateObjectContainer();
    }

    void _RadioButton_PrivatRoutes_CheckedChanged(object sender, EventArgs e)
    {
      if (!_RadioButton_PrivatRoutes.Checked)
        return;
      _UpdateObjectContainer();
    }

    /// <summary>
    /// Buttons not in the panel are skipped, so after LoadComponentSettings has cleared all three,
    /// hidden buttons stay unchecked.
    /// </summary>
    void _ApplyCheckStatus(RadioButton radioButton, bool checkState)
    {
      if (!_PanelRadioButtons.Controls.Contains(radioButton))
        return;
      radioButton.Checked = checkState;
    }

    /// <summary>
    /// Example: the panel holds Shared and Department and the saved settings only had Private
    /// checked. After loading, nothing in the panel is checked, so Shared, the first radio button
    /// in the panel, is checked. That fires its handler and fills the grid.
    /// </summary>
    void _ValidateAnyRadioButtonChecked()
    {
      RadioButton first = null;
      for (int i = 0; i < _PanelRadioButtons.Controls.Count; i++)
      {
        RadioButton radioButton = _PanelRadioButtons.Controls[i] as RadioButton;
        if (radioButton != null)
        {
          if (radioButton.Checked)
            return;

          if (first == null) first = radioButton;
        }
      }

      if (first != null)
        first.Checked = true;
    }

    #endregion
    
    #region IPersistComponentSettings members
    /// <summary>
    /// Loads component settings.
    /// </summary>
    public void LoadComponentSettings()
    {
      // prevent recursion
      if (_InLoadComponentSettings)
        return;
      _InLoadComponentSettings = true;
      try
      {
        // must have _Session initialized
        if (_Session == null)
        {
          // LoadControl later reaches _UpdateObjectContainer, which sees this flag and calls this
          // method again with a session.
          _DefferedLoadComponentSettings = true;
          return;
        }

        try
        {
          // All three are cleared before the saved states are applied, so no earlier check
          // survives. The buttons share one panel, so checking one unchecks the others.
          _RadioButton_PrivatRoutes.Checked = false;
          _RadioButton_DepatrmentRoutes.Checked = false;
          _RadioButton_SharedRoutes.Checked = false;
          
          _ApplyCheckStatus(_RadioButton_PrivatRoutes, _Settings.RadioButton_PrivatRoutes_Checked);
          _ApplyCheckStatus(_RadioButton_DepatrmentRoutes, _Settings.RadioButton_DepatrmentRoutes_Checked);
          _ApplyCheckStatus(_RadioButton_SharedRoutes, _Settings.RadioButton_SharedRoutes_Checked);

          _ValidateAnyRadioButtonChecked();
        }
        finally
        {
          // The deferred flag is reset even if applying the settings throws, so the load is not
          // replayed on every later rebuild.
          _DefferedLoadComponentSettings = false;
        }
      }
      finally
      {
        _InLoadComponentSettings = false;
      }
    }

    /// <summary>
    /// Resets component settings
    /// </summary>
    public void ResetComponentSettings()
    {
      _Settings.Reset();
    }

    /// <summary>
    /// Saves component-settings.
    /// </summary>
    public void SaveComponentSettings()
    {
      // Stores the state of all three buttons, including any not shown in the panel.
      _Settings.RadioButton_PrivatRoutes_Checked = _RadioButton_PrivatRoutes.Checked;
      _Settings.RadioButton_DepatrmentRoutes_Checked = _RadioButton_DepatrmentRoutes.Checked;
      _Settings.RadioButton_SharedRoutes_Checked = _RadioButton_SharedRoutes.Checked;

      _Settings.Save();
    }

    /// <summary>
    /// Designer serialization enabled for the '_Settings.SaveSettings'
    /// </summary>
    [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
    [Browsable( false )]
    public bool SaveSettings
    {
      get
      {
        // Always reports false, and the setter below ignores any assigned value.
        return false;
      }
      set {}
    }

    /// <summary>
    /// Designer serialization enabled for the '_Settings.SettingsKey'
    /// </summary>
    [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
    [Browsable( false )]
    public string SettingsKey
    {
      get
      {
        // Delegates to _Settings, so the key picks which stored settings Load and Save use.
        return _Settings.SettingsKey;
      }
      set
      {
        _Settings.SettingsKey = value;
      }
    }
    #endregion
    
    
    /// <summary>
    /// Required by the edit action; it is never assigned inside this class.
    /// </summary>
    public IFormManager FormManager { get; set; }

    public IActionManager ActionManager { get { return _ActionManager; } }

    public Control Control { get { return this; } }
    
    /// <summary>
    /// Exposes the designer's object-container control, which the menu, actions and selection logic
    /// here all go through.
    /// </summary>
    public IObjectContainerView ObjectContainerView { get { return _ObjectContainerControl; } }

    #endregion
  }
}
