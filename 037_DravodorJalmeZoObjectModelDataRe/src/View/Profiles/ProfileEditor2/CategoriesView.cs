/*
 * Defines a profile-editor page that lists a profile's categories and lets the user switch each
 * attribute's visibility on or off for the Hierarchy and Contents query contexts. Edits are not
 * written to the profile at once. They are held in two pending maps: one of removed category
 * names, and one keyed category name, then attribute, then context, giving a visibility. Load
 * fills the list from the profile. Selecting a category fills the grid, and clicking a check box
 * records a change. Save replays removals and then changes onto the profile, and SaveCompleted
 * empties both maps, which clears Dirty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using Dravodor.FUIS;

using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Profiles;
using Dravodor.JalmeZo.ObjectModel.Data.Collections;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Profiles.ProfileEditor2
{
  [Browsable(false), ToolboxItem(false)]
  internal class CategoriesView : BasePropertiesControl, IPersistProfileForm
  {
    #region Designer			

    /// <summary>
    /// Action names compared in ActionPerform to dispatch to the add or remove handler;
    /// UpdateActionsButtons looks up the remove action by this name.
    /// </summary>
    public static string ActionAddCategoryName = "_ActionAddCategory";
    public static string ActionRemoveCategoryName = "_ActionRemoveCategory";

    /// <summary>
    /// Returned by FormUniqueName as this form's identity.
    /// </summary>
    public static readonly string UniqName = "{3AFE10D3-CC23-486c-98A3-B705FFC0C03C}";

    private GroupBox groupBox1;
    private SplitContainer splitContainer1;
    private ListView _CategoriesListView;
    private ColumnHeader columnHeader1;
    private GroupBox groupBox2;
    private Label label1;
    private TextBox _NameTextBox;
    private DataGridView _AttributesDataGridView;

    #endregion

    #region Constructor

    public CategoriesView()
    {
      InitializeComponent();

      _CategoriesListView.SmallImageList = IconManager.ImageList;

      // CellContentClick fires for check-box clicks; the handler ignores column 0, which holds the
      // read-only attribute name.
      _AttributesDataGridView.CellContentClick += new DataGridViewCellEventHandler(_AttributesDataGridView_CellClick);

      // The click handler casts these tags back to AttributesQueryContext, so columns 1 and 2 must
      // keep them; an untagged check-box column would fail that cast.
      _AttributesDataGridView.Columns[1].Tag = AttributesQueryContext.Hierarchy;     // set the column tag to appropriate attribute query context
      _AttributesDataGridView.Columns[2].Tag = AttributesQueryContext.Contents;      // set the column tag to appropriate attribute query context
    }

    #endregion

    #region Private fields

    private Profile _Profile = null;

    /// <summary>
    /// Pending attribute edits keyed category name, then attribute holder, then context; a later
    /// click on the same cell overwrites the earlier entry.
    /// </summary>
    private Dictionary<string, Dictionary<IAttributeDescriptionHolder, Dictionary<AttributesQueryContext, Visibility>>> _ModifiedCategories = new Dictionary<string, Dictionary<IAttributeDescriptionHolder, Dictionary<AttributesQueryContext, Visibility>>>();
    /// <summary>
    /// Used as a set of removed category names; the values are always null.
    /// </summary>
    private Dictionary<string, object> _RemovedCategories = new Dictionary<string, object>();

    #endregion

    #region Actions & action events handlers

    /// <summary>
    /// Remove is enabled only while a category is selected, because its handler reads
    /// SelectedItems[0].
    /// </summary>
    protected override void UpdateActionsButtons()
    {
      IAction action = _FindActionByName(ActionRemoveCategoryName);

      if (action != null)
        action.Enabled = (_CategoriesListView.SelectedItems.Count != 0);

      base.UpdateActionsButtons();
    }

    private IAction _FindActionByName(string name)
    {
      // With no action manager, null is returned and callers skip enabling.
      if (_ActionManager == null) return null;

      return _ActionManager.FindAction(name);
    }

    private void _ActionRemoveCategory_Perform()
    {
      // Requires a selection; the list is single-select, so item 0 is the only one.
      ICategoryDescriptionHolder cHolder = _CategoriesListView.SelectedItems[0].Tag as ICategoryDescriptionHolder;
      if (cHolder == null) return;

      // Add the category description to the removed categories
      _RemovedCategories[cHolder.Name] = null;
      // Remove the category from the modified categories
      _ModifiedCategories.Remove(cHolder.Name);
      // Remove the list item
      _CategoriesListView.Items.Remove(_CategoriesListView.SelectedItems[0]);      
      // The view is now dirty
      RaiseDirtyChanged(EventArgs.Empty);
    }

    private void _ActionAddCategory_Perform()
    {
      // The wait cursor stays up while the schema and storage are queried, and it is shown again
      // after the modal browser closes.
      using (new SystemWaitCursor())
      {
        IViewSite2 viewSite = ViewSite as IViewSite2;
        if (viewSite == null) return;

        using (ISelectionHelper selection = viewSite.CreateSelectionHelper())
        {
          selection.BrowserForm.Text = Resources.SelectCats;

          // The browser only allows objects of the category-of-categories type; if that type
          // cannot be found, the schema counts as broken and an exception is thrown.
          ICategoryDescriptionHolder[] categoryCategory = ObjectHolder.Session.CategoriesManager.GetCategories(new DS.OID[] { Categories.CategoryCategoryOID });

          if (categoryCategory == null || categoryCategory.Length == 0 || categoryCategory[0] == null)
            throw new InvalidOperationException("Invalid database schema!");

          selection.SetSelectionRestrictCategory(categoryCategory[0], true);


          // The browser tree is rooted at the category storage object, which is disposed when this
          // block ends.
          using (IObjectHolder rootNode = ObjectHolder.Session.OpenObject(Objects.CategoriesStorageOID))
          {
            CategoriesNamesCollection names = new CategoriesNamesCollection();
            names.Add("JalmeZo.System.Category storage");

            rootNode.SetRoot();

            selection.BrowserForm.ObjectsTree.AppendRootObject(rootNode, names);

            // Load settings
            IPersistComponentSettings persist = selection.BrowserForm as IPersistComponentSettings;

            if (persist != null)
            {
              // Browser layout settings are stored per view type, so they are loaded before the
              // form is shown and saved after it closes.
              persist.SettingsKey = GetType().FullName;
              persist.LoadComponentSettings();
            }

            selection.BrowserForm.ShowModal();

            using (new SystemWaitCursor())
            {
              // Save settings
              if (persist != null) persist.SaveComponentSettings();

              // Cancelling the browser leaves the list unchanged and does not raise DirtyChanged.
              if (!selection.SelectionOccured) return;

              ICategoryDescriptionHolder[] categories = ObjectHolder.Session.CategoriesManager.GetCategories(selection.SelectedOIDs);

              selection.BrowserForm.ObjectsTree.Clear();

              for (int i = 0; i < categories.Length; i++)
              {
                if (categories[i] != null)
                {
                  _AddCategoryToListView(categories[i]);
                  // Re-adding a category that was removed earlier takes it out of the pending
                  // removals, so Save no longer strips its attributes.
                  _RemovedCategories.Remove(categories[i].Name);

                  IAttributeDescriptionHolder[] ai = categories[i].CloseAttributes;
                }
              }

              // Indicate that the profile changed
              RaiseDirtyChanged(EventArgs.Empty);
            }
          }

        }
      }
    }

    #endregion

    #region Overrides

    protected override string MessageBoxCaption
    {
      get { return Resources.CategoriesViewName; }
    }

    protected override void ActivateRoutine()
    {
      _NameTextBox.Text = ObjectHolder.DisplayName;

      base.ActivateRoutine();
    }

    public override bool Dirty
    {
      get
      {
        // Pending removals or attribute edits make the view dirty on their own, whatever the base
        // state is.
        return (_ModifiedCategories.Count != 0 || _RemovedCategories.Count != 0 || base.Dirty);
      }
    }

    #endregion

    #region IPersistProfileForm 

    void IPersistProfileForm.Load(IProfile profile)
    {
      // Only a concrete Profile is accepted; for any other IProfile the method returns before the
      // list and grid are cleared. The stored profile is later used to compute check-box states.
      _Profile = profile as Profile;
      if (_Profile == null) return;

      _CategoriesListView.Items.Clear();
      _AttributesDataGridView.Rows.Clear();

      string[] categoryProfiles = profile.GetProfiledCategories();

      // A profile with no categories leaves the list empty.
      if (categoryProfiles == null || categoryProfiles.Length == 0) return;

      // Categories are looked up by the names the profile returns; names that do not resolve come
      // back as null entries and are skipped.
      ICategoryDescriptionHolder[] categories = ObjectHolder.Session.CategoriesManager.FindCategories(categoryProfiles);

      for (int i = 0; i < categories.Length; i++)
      {
        if (categories[i] != null)
        {
          _AddCategoryToListView(categories[i]);
        }
      }

      _CategoriesListView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
      _CategoriesListView.Sort();
    }

    private void _AddCategoryToListView(ICategoryDescriptionHolder cCategory)
    {
      // Each list item's Tag holds the category holder; the selection, remove and click handlers
      // all depend on it.
      if (cCategory == null) throw new ArgumentNullException("cCategory");

      ListViewItem newItem = new ListViewItem(cCategory.DisplayName, IconManager.GetIconIndex(ObjectHolder.Session, cCategory, IconManager.IconTypes.CategoryObject));
      newItem.Tag = cCategory;

      _CategoriesListView.Items.Add(newItem);
      // The list sorts ascending by display name, so the list is re-sorted after each insert.
      _CategoriesListView.Sort();
    }

    void IPersistProfileForm.Save(IProfile profile)
    {
      Profile pr = profile as Profile;

      // Remove the removed categories
      foreach (KeyValuePair<string, object> removedEntry in _RemovedCategories)
      {
        string[] atts = pr.GetProfiledAttributes(removedEntry.Key);

        if (atts != null)
        {
          for (int i = 0; i < atts.Length; i++)
          {
            pr.RemoveAttribute(removedEntry.Key, atts[i], AttributesQueryContext.Contents);
            pr.RemoveAttribute(removedEntry.Key, atts[i], AttributesQueryContext.Hierarchy);
          }
        }
      }

      // Store modified categories
      foreach (KeyValuePair<string, Dictionary<IAttributeDescriptionHolder, Dictionary<AttributesQueryContext, Visibility>>> categoryEntry in _ModifiedCategories)
      {
        foreach (KeyValuePair<IAttributeDescriptionHolder, Dictionary<AttributesQueryContext, Visibility>> attributeEntry in categoryEntry.Value)
        {
          foreach (KeyValuePair<AttributesQueryContext, Visibility> queryContextEntry in attributeEntry.Value)
          {
            if (queryContextEntry.Value == Visibility.Invisible)
            {
              pr.RemoveAttribute(attributeEntry.Key, queryContextEntry.Key);
            }
            else
            {
              pr.AddAttribute(attributeEntry.Key, queryContextEntry.Key, queryContextEntry.Value);
            }
          }
        }
      }
    }

    /// <summary>
    /// Called after a successful save so that Dirty drops back to the base state.
    /// </summary>
    void IPersistProfileForm.SaveCompleted()
    {
      _ModifiedCategories.Clear();
      _RemovedCategories.Clear();
    }

    #endregion

    #region IUserInterfacePlugin Members

    protected override string FormUniqueName
    {
      get { return UniqName; }
    }
    #endregion

    #region Designer

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CategoriesView));
      splitContainer1 = new System.Windows.Forms.SplitContainer();
      _CategoriesListView = new System.Windows.Forms.ListView();
      columnHeader1 = new System.Windows.Forms.ColumnHeader();
      _AttributesDataGridView = new System.Windows.Forms.DataGridView();
      Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      _TreeViewColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
      _ContentsColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
      groupBox1 = new System.Windows.Forms.GroupBox();
      groupBox2 = new System.Windows.Forms.GroupBox();
      _NameTextBox = new System.Windows.Forms.TextBox();
      label1 = new System.Windows.Forms.Label();
      this.splitContainer1.Panel1.SuspendLayout();
      this.splitContainer1.Panel2.SuspendLayout();
      this.splitContainer1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this._AttributesDataGridView)).BeginInit();
      groupBox1.SuspendLayout();
      groupBox2.SuspendLayout();
      this.SuspendLayout();
      // 
      // splitContainer1
      // 
      resources.ApplyResources(this.splitContainer1, "splitContainer1");
      this.splitContainer1.Name = "splitContainer1";
      // 
      // splitContainer1.Panel1
      // 
      this.splitContainer1.Panel1.Controls.Add(this._CategoriesListView);
      // 
      // splitContainer1.Panel2
      // 
      this.splitContainer1.Panel2.Controls.Add(this._AttributesDataGridView);
      // 
      // _CategoriesListView
      // 
      this._CategoriesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
      resources.ApplyResources(this._CategoriesListView, "_CategoriesListView");
      this._CategoriesListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
      this._CategoriesListView.MultiSelect = false;
      this._CategoriesListView.Name = "_CategoriesListView";
      this._CategoriesListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
      this._CategoriesListView.UseCompatibleStateImageBehavior = false;
      this._CategoriesListView.View = System.Windows.Forms.View.Details;
      this._CategoriesListView.SelectedIndexChanged += new System.EventHandler(this._CategoriesListView_SelectedIndexChanged);
      // 
      // columnHeader1
      // 
      resources.ApplyResources(this.columnHeader1, "columnHeader1");
      // 
      // _AttributesDataGridView
      // 
      this._AttributesDataGridView.AllowUserToAddRows = false;
      this._AttributesDataGridView.AllowUserToDeleteRows = false;
      this._AttributesDataGridView.BackgroundColor = System.Drawing.SystemColors.ButtonHighlight;
      this._AttributesDataGridView.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this._AttributesDataGridView.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
      this._AttributesDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this._AttributesDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this._TreeViewColumn,
            this._ContentsColumn});
      resources.ApplyResources(this._AttributesDataGridView, "_AttributesDataGridView");
      this._AttributesDataGridView.MultiSelect = false;
      this._AttributesDataGridView.Name = "_AttributesDataGridView";
      this._AttributesDataGridView.RowHeadersVisible = false;
      this._AttributesDataGridView.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
      this._AttributesDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
      // 
      // Column1
      // 
      resources.ApplyResources(this.Column1, "Column1");
      this.Column1.Name = "Column1";
      this.Column1.ReadOnly = true;
      // 
      // _TreeViewColumn
      // 
      resources.ApplyResources(this._TreeViewColumn, "_TreeViewColumn");
      this._TreeViewColumn.Name = "_TreeViewColumn";
      // 
      // _ContentsColumn
      // 
      resources.ApplyResources(this._ContentsColumn, "_ContentsColumn");
      this._ContentsColumn.Name = "_ContentsColumn";
      // 
      // groupBox1
      // 
      resources.ApplyResources(groupBox1, "groupBox1");
      groupBox1.Controls.Add(this.splitContainer1);
      groupBox1.Name = "groupBox1";
      groupBox1.TabStop = false;
      // 
      // groupBox2
      // 
      resources.ApplyResources(groupBox2, "groupBox2");
      groupBox2.Controls.Add(this._NameTextBox);
      groupBox2.Controls.Add(label1);
      groupBox2.Name = "groupBox2";
      groupBox2.TabStop = false;
      // 
      // _NameTextBox
      // 
      resources.ApplyResources(this._NameTextBox, "_NameTextBox");
      this._NameTextBox.Name = "_NameTextBox";
      this._NameTextBox.TextChanged += new System.EventHandler(this._NameTextBox_TextChanged);
      // 
      // label1
      // 
      resources.ApplyResources(label1, "label1");
      label1.Name = "label1";
      // 
      // CategoriesView
      // 
      this.Controls.Add(groupBox2);
      this.Controls.Add(groupBox1);
      this.Name = "CategoriesView";
      resources.ApplyResources(this, "$this");
      this.splitContainer1.Panel1.ResumeLayout(false);
      this.splitContainer1.Panel2.ResumeLayout(false);
      this.splitContainer1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this._AttributesDataGridView)).EndInit();
      groupBox1.ResumeLayout(false);
      groupBox2.ResumeLayout(false);
      groupBox2.PerformLayout();
      this.ResumeLayout(false);

		}

		#endregion

		private void _NameTextBox_TextChanged( object sender, EventArgs e )
		{
      // Name edits, including the one made by ActivateRoutine when it sets the text, go through
      // the base class's string-change handling under the key "Display name".
      ProcessStringValueChanged( _NameTextBox.Text, "Display name" );
		}

    /// <summary>
    /// Set while the grid is being refilled so that CellContentClick does not record changes during
    /// population.
    /// </summary>
    private bool _PopulatingDataGrid = false;
    private DataGridViewCheckBoxColumn _TreeViewColumn;
    private DataGridViewCheckBoxColumn _ContentsColumn;
    private DataGridViewTextBoxColumn Column1;

    private void _CategoriesListView_SelectedIndexChanged(object sender, EventArgs e)
    {
      try
      {
        IAction removeAction = _FindActionByName(ActionRemoveCategoryName);

        // The finally block resets the flag even on the early return below.
        _PopulatingDataGrid = true;

        // Clear current rows
        _AttributesDataGridView.Rows.Clear();

        if (_CategoriesListView.SelectedItems.Count != 0)
        {
          
          if (removeAction != null) removeAction.Enabled = true;

          foreach (ListViewItem item in _CategoriesListView.SelectedItems)
          {            
            ICategoryDescriptionHolder categoryHolder = item.Tag as ICategoryDescriptionHolder;
            if (categoryHolder == null)
            {
              // An item without a category tag leaves the grid empty.
              return;
            }

            foreach (IAttributeDescriptionHolder atHolder in categoryHolder.Attributes)
            {              
              // Process only attributes
              if (atHolder.Tag.Type != 7936) continue;

              // Each check box is checked when the profile's displayability result for that
              // attribute and context, cast to int, is negative.
              int rowId = _AttributesDataGridView.Rows.Add(new object[] { atHolder.DisplayName,
                    (int)_Profile.IsAttributesDisplayable(AttributesQueryContext.Hierarchy, categoryHolder, new IAttributeDescriptionHolder[] { atHolder })[0] < 0,
                    (int)_Profile.IsAttributesDisplayable(AttributesQueryContext.Contents, categoryHolder, new IAttributeDescriptionHolder[] { atHolder })[0] < 0 });

              // The row Tag holds the attribute holder that the click handler passes to
              // _ModifyAttribute.
              _AttributesDataGridView.Rows[rowId].Tag = atHolder;
            }
          }
        }
        else
        {
          if (removeAction != null) removeAction.Enabled = false;
        }
      }
      finally
      {
        _PopulatingDataGrid = false;
      }
    }

    public override void Shutdown()
    {
      // Clears the UI and discards any unsaved pending edits before the base shutdown runs.
      _CategoriesListView.Items.Clear();
      _AttributesDataGridView.Rows.Clear();

      _ModifiedCategories.Clear();
      _RemovedCategories.Clear();

      base.Shutdown();
    }

    private void _AttributesDataGridView_CellClick(object sender, DataGridViewCellEventArgs e)
    {
      // Clicks made during population, on the header row (index -1) or on the name column (index
      // 0) are ignored.
      if (_PopulatingDataGrid || e.RowIndex < 0 || e.ColumnIndex <= 0) return;
      
      bool currentValue = (bool)_AttributesDataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;

      // The read value is inverted: a cell reading true records Invisible and one reading false
      // records Visible, for the context in that column's tag.
      _ModifyAttribute((_CategoriesListView.SelectedItems[0].Tag as ICategoryDescriptionHolder), (_AttributesDataGridView.Rows[e.RowIndex].Tag as IAttributeDescriptionHolder), (AttributesQueryContext)_AttributesDataGridView.Columns[e.ColumnIndex].Tag, (currentValue ? Visibility.Invisible : Visibility.Visible));

      RaiseDirtyChanged(EventArgs.Empty);
    }

    private void _ModifyAttribute(ICategoryDescriptionHolder cHodler, IAttributeDescriptionHolder aHolder, AttributesQueryContext queryContext, Visibility visibility)
    {
      if (cHodler == null) return;

      // Get collection of modified attributes for the category, if none exist, create new one
      Dictionary<IAttributeDescriptionHolder, Dictionary<AttributesQueryContext, Visibility>> modifiedAttributes = null;
      // The category entry is created even when aHolder is null, so the category then counts as
      // modified.
      if (!_ModifiedCategories.TryGetValue(cHodler.Name, out modifiedAttributes))
      {
        modifiedAttributes = (_ModifiedCategories[cHodler.Name] = new Dictionary<IAttributeDescriptionHolder, Dictionary<AttributesQueryContext, Visibility>>());
      }
      
      if (aHolder == null) return;
      
      Dictionary<AttributesQueryContext, Visibility> attContext = null;

      if (!modifiedAttributes.TryGetValue(aHolder, out attContext))
      {
        attContext = (modifiedAttributes[aHolder] = new Dictionary<AttributesQueryContext, Visibility>());
      }
      
      // Only the latest choice per attribute and context is kept.
      attContext[queryContext] = visibility;
    }

    public override void ActionPerform(string actionUniqueName)
    {
      // The base class handles the action first; then only the two known names are dispatched
      // here.
      base.ActionPerform(actionUniqueName);

      if (actionUniqueName == ActionAddCategoryName)
      {
        _ActionAddCategory_Perform();
        return;
      }

      if (actionUniqueName == ActionRemoveCategoryName)
      {
        _ActionRemoveCategory_Perform();
        return;
      }
    }
  }
}
