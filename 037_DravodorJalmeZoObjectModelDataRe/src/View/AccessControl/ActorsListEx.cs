/*
 * A Windows Forms control that lists the user and group actors of a session and lets the user
 * filter, sort and select them by OID. Load clears earlier state, stores the session, and reads
 * actors into two cached item lists. It then applies the saved show-disabled setting and rebuilds
 * the visible list from those caches. Typing in the filter box restarts a 400 ms timer, so the
 * list is rebuilt once typing pauses, and column clicks re-sort the caches before rebuilding. The
 * current sort mode lives in the list view's Tag, and the selection methods map selected rows back
 * to OIDs through the ActorsInfo in each item's Tag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl
{
  public class ActorsListEx : UserControl, IPersistComponentSettings, ISelectionProvider2, ISelectionProvider
  {
    #region public types
    /// <summary>
    /// Chooses which actors _LoadActors reads and whether the disabled-users check box is shown;
    /// _ShowItems also skips groups when only users are chosen.
    /// </summary>
    public enum ActorsVisibilityEnum
    {
      /// <summary>
      /// Both actors are shown
      /// </summary>
      AllActors,
      /// <summary>
      /// Only user actors are shown
      /// </summary>
      User,
      /// <summary>
      /// Only group actors are shown
      /// </summary>
      Group
    }
    #endregion // public types

    #region private members
    /// <summary>
    /// Persists only ShowDisabledUsers; the SettingsKey property reads and writes this object's
    /// key.
    /// </summary>
    private Settings _Settings = new Settings();
    /// <summary>
    /// Debounce timer for the filter box, so the list is not rebuilt on every keystroke.
    /// </summary>
    private System.Windows.Forms.Timer _Timer;
    /// <summary>
    /// Cache of every user item that passed the load-time filters; text filtering picks from here
    /// and never queries the session again.
    /// </summary>
    List<System.Windows.Forms.ListViewItem> _AllUsers = new List<System.Windows.Forms.ListViewItem>();
    List<System.Windows.Forms.ListViewItem> _AllGroups = new List<System.Windows.Forms.ListViewItem>();
    /// <summary>
    /// Applied only while users are read; Unspecified means no filter, and a new value takes effect
    /// on the next Load or Reload.
    /// </summary>
    DS.OID _FilterCategoryOID = OID.Unspecified, _FilterDepartmentOID = OID.Unspecified;

    /// <summary>
    /// OIDs excluded at load time; it stays null until HideActors first runs, and null means
    /// nothing is hidden.
    /// </summary>
    Dictionary<DS.OID, object> _HideOID;

    private IJalmeZoSession _Session;
    private ActorsVisibilityEnum _ActorsVisibility;
    private bool _ShowDisabledUsers;

    /// <summary>
    /// When false, _InternalLoadSettings leaves the check box alone; Shutdown sets it back to true,
    /// so an override lasts only until the next Load.
    /// </summary>
    bool _NeedLoadSettings = true;
    bool _SaveSettings = true;
    #endregion // private members

    #region constructors
    /// <summary>
    /// In design mode only the layout and image list are set up; at run time administrator hiding
    /// defaults on, the filter pane is collapsed, and the filter box and timer are wired.
    /// </summary>
    public ActorsListEx()
    {
      InitializeComponent();
      _ActorsList.SmallImageList = IconManager.ImageList; 
      if (this.DesignMode)
        return;

      HideAdministrator = true;
      HideAdministratorsGroup = true;
      ShowFilter = false;
      _FilterTextBox.TextChanged += new EventHandler(_FilterTextBox_TextChanged);
      _FilterTextBox.KeyDown += new KeyEventHandler(_FilterTextBox_KeyDown);
      _FilterTextBox.Focus();
      _Timer = new System.Windows.Forms.Timer();
      _Timer.Interval = 400;
      _Timer.Tick += new EventHandler(_Timer_Tick);
    } 
    #endregion // constructors

    #region public methods
    /// <summary>
    /// The steps run in order: caches are cleared, actors are read, the saved setting is pushed
    /// into the check box, and then the list is rebuilt. The final _ShowItems still rebuilds when
    /// the check box value did not change and raised no event. The Tag value matches the
    /// name-ascending sort that the read methods apply, so a first click on the name column
    /// switches to descending.
    /// </summary>
    public void Load(IJalmeZoSession session)
    {
      if (this.DesignMode)
        return;
      _ActorsList.Tag = FilterTypeEnum.FilterByUserColumn;
      Shutdown();
      _Session = session;
      _LoadActors();
      _InternalLoadSettings();
      _UpdateControlsVisibility();
      _ShowItems();
    }
    #endregion // public methods

    #region private methods
    private void _LoadActors()
    {
      // AllActors satisfies both tests, so users and groups are both read.
      if(_ActorsVisibility == ActorsVisibilityEnum.User || _ActorsVisibility == ActorsVisibilityEnum.AllActors)
        _ReadUsers();
      if(_ActorsVisibility == ActorsVisibilityEnum.Group || _ActorsVisibility == ActorsVisibilityEnum.AllActors)
        _ReadGroups();
    }

    private void _ReadUsers()
    {
      // Users are the children of the users-and-groups dictionary under the user-container tag.
      DS.OID[] users = _Session.ObjectDataManager.GetChildren(JalmeZo.ExternalModules.BusinessLogic.Schema.Objects.UsersAndGroupsDictionaryOID, ApplicationServer.AccessControl.Schema.PropertyTags.UserContainer);

      // read users..
      var props = _Session.GetObjectsProperties(users, new DS.TPropertyTag[]
        {
          ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName,
          ApplicationServer.ObjectDataManagment.Schema.PropertyTags.Description,
          ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID,
          JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Attributes.Department.Tag,
          ApplicationServer.AccessControl.Schema.PropertyTags.AccountOptions
        }
      );

      // props[i] belongs to users[i], and its columns follow the requested tag order: name,
      // description, category, department, account options. Absent values keep their defaults of
      // empty text, Unspecified and not disabled.
      for (int i = 0; i < users.Length; i++)
      {
        var val = props[i];
        // A null row is skipped, so that user gets no item.
        if (val == null)
          continue;
        string name = string.Empty, description = string.Empty;
        DS.OID categoryOID = OID.Unspecified, depOid = OID.Unspecified;
        bool disabled = false;
        if (val[0].Exists)
          name = val[0].Property.GetstrVal();
        if (val[1].Exists)
          description = val[1].Property.GetstrVal();
        if (val[2].Exists)
          categoryOID = val[2].Property.GetoidVal();
        if (val[3].Exists)
          depOid = val[3].Property.GetoidVal();
        if (val[4].Exists)
        {
          // A user is marked disabled when bit value 8 is set, e.g. options 9 gives disabled and
          // options 7 does not.
          int actAccess = val[4].Property.GetlVal();
          if ((actAccess & 8) != 0)
            disabled = true;
          else
            disabled = false;
        }

        // ignore admininstrator
        if (HideAdministrator && DS.OIDExtensions.IsEquals(users[i], ApplicationServer.AccessControl.Schema.Objects.AdministratorUserOID))
          continue;

        // With a category filter set, a user with another category, or with no category at all, is
        // dropped.
        if (!DS.OIDExtensions.IsEquals(_FilterCategoryOID, OID.Unspecified) && (!DS.OIDExtensions.IsEquals(_FilterCategoryOID, categoryOID)))
          continue;

        // Same rule for department: a filter set to one department drops users whose department is
        // missing or different.
        if (!DS.OIDExtensions.IsEquals(_FilterDepartmentOID, OID.Unspecified) && (!DS.OIDExtensions.IsEquals(_FilterDepartmentOID, depOid)))
          continue;

        // Actors passed to HideActors are left out of the cache entirely, not merely hidden from
        // view.
        if (_HideOID != null && _HideOID.ContainsKey(users[i]))
          continue;

        var lvi = new System.Windows.Forms.ListViewItem(new string[] { name, description });
        lvi.ImageIndex = IconManager.GetIconIndex(_Session, categoryOID);
        // ActorsInfo carries the OID, description and disabled flag that _ShowItems, the
        // description sort and the selection methods read back.
        lvi.Tag = new ActorsInfo(users[i], categoryOID, depOid, name, description, disabled);
        _AllUsers.Add(lvi);
      }
      // sort
      _AllUsers.Sort(delegate(System.Windows.Forms.ListViewItem b1, System.Windows.Forms.ListViewItem b2)
      {
          // string.Compare is culture-sensitive here; ascending name order matches the
          // FilterByUserColumn state that Load stores.
          return string.Compare(b1.Text, b2.Text);
      });
    }
    private void _ReadGroups()
    {
      DS.OID[] groups = _Session.ObjectDataManager.GetChildren(JalmeZo.ExternalModules.BusinessLogic.Schema.Objects.UsersAndGroupsDictionaryOID,
                                                             ApplicationServer.AccessControl.Schema.PropertyTags.GroupContainer);
      // Groups request only three properties, so they never have a department and are never
      // disabled; the category and department filters do not apply to them.
      var props = _Session.GetObjectsProperties(groups, new DS.TPropertyTag[]
        {
          ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName,
          ApplicationServer.ObjectDataManagment.Schema.PropertyTags.Description,
          ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID,
     }
     );

      for (int i = 0; i < groups.Length; i++)
      {
        var val = props[i];
        if (val == null)
          continue;
        string name = string.Empty, description = string.Empty;
        DS.OID categoryOID = OID.Unspecified;
        if (val[0].Exists)
          name = val[0].Property.GetstrVal();
        if (val[1].Exists)
          description = val[1].Property.GetstrVal();
        if (val[2].Exists)
          categoryOID = val[2].Property.GetoidVal();
        // The dictionary object itself is listed as a group and takes the localized Everyone name
        // instead of its display name.
        if (DS.OIDExtensions.IsEquals(groups[i], JalmeZo.ExternalModules.BusinessLogic.Schema.Objects.UsersAndGroupsDictionaryOID))
          name = Resource.EveryoneGroupName;

        if (HideAdministratorsGroup && DS.OIDExtensions.IsEquals(groups[i], ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID))
          continue;

        // The hide set applies to groups too, including the Everyone entry.
        if (_HideOID != null && _HideOID.ContainsKey(groups[i]))
          continue;

        var lvi = new System.Windows.Forms.ListViewItem(new string[] { name, description });
        lvi.ImageIndex = IconManager.GetIconIndex(_Session, categoryOID);
        lvi.Tag = new ActorsInfo(groups[i], categoryOID, OID.Unspecified, name, description, false);
        _AllGroups.Add(lvi);
      }
      // sort
      _AllGroups.Sort(delegate(System.Windows.Forms.ListViewItem b1, System.Windows.Forms.ListViewItem b2)
      {
        return string.Compare(b1.Text, b2.Text);
      });
      // Run after sorting so Everyone is first whatever its name.
      _UpEveryone();
    }

    /// <summary>
    /// Stopping first makes each pause in typing trigger exactly one rebuild.
    /// </summary>
    void _Timer_Tick(object sender, EventArgs e)
    {
      _Timer.Stop();
      _ShowItems();
    }

    /// <summary>
    /// Restarting resets the interval: with keystrokes 300 ms apart the rebuild waits until 400 ms
    /// after the last one.
    /// </summary>
    void _FilterTextBox_TextChanged(object sender, EventArgs e)
    {
      _Timer.Stop();
      _Timer.Start();
    }

    /// <summary>
    /// Rebuilds the visible rows from the caches in cache order, users first and then groups. A row
    /// matches on a case-insensitive substring of its name, and an empty filter matches all, since
    /// IndexOf of an empty string returns 0. BeginUpdate and EndUpdate hold back repainting during
    /// the rebuild.
    /// </summary>
    private void _ShowItems()
    {
      _ActorsList.BeginUpdate();

      _ActorsList.Items.Clear(); 
      foreach (System.Windows.Forms.ListViewItem lvi in _AllUsers)
      {
        // Disabled users are skipped unless ShowDisabledUsers is on; groups carry Disabled false
        // anyway.
        if(!(!_ShowDisabledUsers && ((ActorsInfo)lvi.Tag).Disabled))
        {
        // do we need to show this..
          if (lvi.Text.IndexOf(_FilterTextBox.Text, StringComparison.OrdinalIgnoreCase)>=0)
          {
            if(!_ActorsList.Items.Contains(lvi))
              _ActorsList.Items.Add(lvi);
          }
          else
          {
            if(_ActorsList.Items.Contains(lvi))
              _ActorsList.Items.Remove(lvi);
          }
        }
      }
      // Group rows follow all user rows, so Everyone appears right after the last user.
      if (_ActorsVisibility == ActorsVisibilityEnum.Group || _ActorsVisibility == ActorsVisibilityEnum.AllActors)
        foreach (System.Windows.Forms.ListViewItem lvi in _AllGroups)
        {
          // do we need to show this..
          if (lvi.Text.IndexOf(_FilterTextBox.Text, StringComparison.OrdinalIgnoreCase)>=0)
          {
            if(!_ActorsList.Items.Contains(lvi))
              _ActorsList.Items.Add(lvi);
          }
          else
          {
            if(_ActorsList.Items.Contains(lvi))
              _ActorsList.Items.Remove(lvi);
          }
        }
      _ActorsList.EndUpdate();
    }

    /// <summary>
    /// Moves Everyone to index 0 of the group cache and does nothing when it is absent, e.g. hidden
    /// or groups not read.
    /// </summary>
    private void _UpEveryone()
    {
      System.Windows.Forms.ListViewItem lvie = _AllGroups.Find(delegate(System.Windows.Forms.ListViewItem x)
      {
        return DS.OIDExtensions.IsEquals(((ActorsInfo)x.Tag).OId,
                      JalmeZo.ExternalModules.BusinessLogic.Schema.Objects.UsersAndGroupsDictionaryOID);
      });

      if (lvie != null)
      {
        _AllGroups.Remove(lvie);
        _AllGroups.Insert(0, lvie);
      }
    }

    /// <summary>
    /// Values kept in _ActorsList.Tag to record the current sort column and direction.
    /// </summary>
    private enum FilterTypeEnum
    {
      FilterByUserColumn = 0,
      FilterByUserColumnDesc = 1,
      FilterByDescriptionColumn = 2,
      FilterByDescriptionColumnDesc = 3
    }
 #endregion // private methods

    /// <summary>
    /// Each column toggles between its own two states: a click on column 0 gives name ascending
    /// unless the list is already name ascending, and then it gives descending. For example, from a
    /// description sort three name clicks give ascending, descending, ascending. Column 1 sorts by
    /// ActorsInfo.Description.
    /// </summary>
    private void ActorsList_ColumnClick(object sender, ColumnClickEventArgs e)
    {
      if (e.Column == 0)
      {
        // Relies on Load having replaced the designer's empty-string Tag with a FilterTypeEnum
        // value.
        if ((FilterTypeEnum)_ActorsList.Tag != FilterTypeEnum.FilterByUserColumn)
        {
          _ActorsList.Tag = FilterTypeEnum.FilterByUserColumn;
          _AllUsers.Sort(delegate(System.Windows.Forms.ListViewItem b1, System.Windows.Forms.ListViewItem b2)
          {
            return string.Compare(b1.Text, b2.Text);
          });

         _AllGroups.Sort(delegate(System.Windows.Forms.ListViewItem b1, System.Windows.Forms.ListViewItem b2)
          {
             return string.Compare(b1.Text, b2.Text);
          });
        }
        else
        {
          _ActorsList.Tag = FilterTypeEnum.FilterByUserColumnDesc;
          _AllUsers.Sort(delegate (System.Windows.Forms.ListViewItem b1, System.Windows.Forms.ListViewItem b2)
          {
            return string.Compare(b2.Text, b1.Text);
          });

          _AllGroups.Sort(delegate(System.Windows.Forms.ListViewItem b1, System.Windows.Forms.ListViewItem b2)
          {
            return string.Compare(b2.Text, b1.Text);
          });
        }
      }
      if (e.Column == 1)
      {
        if ((FilterTypeEnum)_ActorsList.Tag != FilterTypeEnum.FilterByDescriptionColumn)
        {
          _ActorsList.Tag = FilterTypeEnum.FilterByDescriptionColumn;
          _AllUsers.Sort(delegate(System.Windows.Forms.ListViewItem b1, System.Windows.Forms.ListViewItem b2)
            {
              return string.Compare(((ActorsInfo)b1.Tag).Description, ((ActorsInfo)b2.Tag).Description);
            });
          _AllGroups.Sort(delegate(System.Windows.Forms.ListViewItem b1, System.Windows.Forms.ListViewItem b2)
            {
              return string.Compare(((ActorsInfo)b1.Tag).Description, ((ActorsInfo)b2.Tag).Description);
            });
        }
        else
        {
          _ActorsList.Tag = FilterTypeEnum.FilterByDescriptionColumnDesc;
          _AllUsers.Sort(delegate (System.Windows.Forms.ListViewItem b1, System.Windows.Forms.ListViewItem b2)
          {
            return string.Compare(((ActorsInfo)b2.Tag).Description, ((ActorsInfo)b1.Tag).Description);
          });

          _AllGroups.Sort(delegate(System.Windows.Forms.ListViewItem b1, System.Windows.Forms.ListViewItem b2)
          {
            return string.Compare(((ActorsInfo)b2.Tag).Description, ((ActorsInfo)b1.Tag).Description);
          });
        }
      }
      // Sorting moves Everyone, so it is pinned first again before the rebuild.
      _UpEveryone();
      _ShowItems();
    }

    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    protected IJalmeZoSession Session
    {
      get { return _Session; }
    }
    
    [Browsable(true)]
    [Description("Event raisied when selection is changed")]
    public event EventHandler SelectionChanged;

    /// <summary>
    /// Passes list selection changes on to SelectionChanged subscribers.
    /// </summary>
    private void ActorsList_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (SelectionChanged != null)
        SelectionChanged(this, EventArgs.Empty);
    }

    /// <summary>
    /// The setter only updates check box visibility; call Load or Reload for the new visibility to
    /// change which actors are read.
    /// </summary>
    [DefaultValue(ActorsVisibilityEnum.AllActors)]
    public ActorsVisibilityEnum ActorsVisibility
    {
      get{return _ActorsVisibility;}
      set
      {
        _ActorsVisibility = value;
        if (this.DesignMode)
          return;
        _UpdateControlsVisibility();
      }
    }

    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool ShowDisabledUsers
    {
      get
      {
        return _ShowDisabledUsers;
      }
      set
      {
        _ShowDisabledUsers = value;
        _ShowItems();
      }
    }
    /// <summary>
    /// Write-only; the value is used the next time users are read.
    /// </summary>
    public DS.OID FilterCategoryOID
    {
      set
      {
        _FilterCategoryOID = value;
      }
    }
    public DS.OID FilterDepartmentOID
    {
      set
      {
        _FilterDepartmentOID = value;
      }
    }
    public bool HideAdministrator {get; set;}
    public bool HideAdministratorsGroup {get; set;}

    /// <summary>
    /// Calls add to the set and never remove; the set is used on the next Load or Reload.
    /// </summary>
    public void HideActors(params DS.OID[] actorOIDs)
    {
      if(_HideOID==null)
        _HideOID = new Dictionary<DS.OID, Object>(OID.EqualityComparer.Instance);
      Sets.FillDictionary(_HideOID, actorOIDs);
    }

    /// <summary>
    /// Maps to collapsing the split container's first pane, which holds the filter box.
    /// </summary>
    public bool ShowFilter
    {
      get { return !_SplitContainer.Panel1Collapsed; }
      set { _SplitContainer.Panel1Collapsed = !value; }
    }

    /// <summary>
    /// Reloads stored values, then pushes them into the check box; ShowDisabledUsers follows only
    /// when the check box is visible.
    /// </summary>
    public void LoadComponentSettings()
    {
      _Settings.Reload();
      _InternalLoadSettings();
    }

    private void _InternalLoadSettings()
    {
      if (_NeedLoadSettings) 
      {
        _ShowDisabledUsersCheckBox.Checked = _Settings.ShowDisabledUsers;
      }
    }

    /// <summary>
    /// Sets the check box and stops later setting loads from overwriting it until the next Load.
    /// </summary>
    public void SetShowDisabledUsersCheckState(bool checkState)
    {
      _ShowDisabledUsersCheckBox.Checked = checkState;
      _NeedLoadSettings = false;
    }
    
    public void ResetComponentSettings()
    {
      _Settings.Reset();
      _InternalLoadSettings();
    }

    /// <summary>
    /// Saves the property value, which can differ from the check box while the check box is hidden.
    /// </summary>
    public void SaveComponentSettings()
    {
      _Settings.ShowDisabledUsers = ShowDisabledUsers;
      _Settings.Save();
    }

    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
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

    /// <summary>
    /// Returns this control as the provider.
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public ISelectionProvider2 SelectionProvider
    {
      get
      {
        return this;
      }
    }

    public event System.ComponentModel.CancelEventHandler SelectedObjectsChoosed;

    /// <summary>
    /// Raised only when a row is selected and a handler is attached; a handler must not set Cancel,
    /// because doing so throws NotSupportedException.
    /// </summary>
    private void ActorsList_DoubleClick(object sender, EventArgs e)
    {
      if (_ActorsList.SelectedItems.Count <= 0 || SelectedObjectsChoosed == null)
        return;

      CancelEventArgs cea = new CancelEventArgs();
      SelectedObjectsChoosed(this, cea);

      if (cea.Cancel)
      {
        throw new NotSupportedException("Cancellation not supported");
      }
    }

    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string SettingsKey
    {
      get { return _Settings.SettingsKey; }
      set { _Settings.SettingsKey = value; }
    }

    public SelectionModeEnum SelectionMode
    {
      get 
      { 
        return SelectionModeEnum.None; 
      }
      // MultiSelect turns on multi-row selection; None and SingleSelect both limit the list to one
      // row.
      set
      {
        switch (value)
        {
          case SelectionModeEnum.MultiSelect: 
            _ActorsList.MultiSelect = true;
            break;
          case SelectionModeEnum.None:
          case SelectionModeEnum.SingleSelect:
            _ActorsList.MultiSelect = false;
            break;
        }
      }
    }

    /// <summary>
    /// Both accessors throw NotSupportedException, so callers must not use this property.
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public Nullable<DS.TableRestriction> ContentsRestriction
    {
      get { throw new NotSupportedException(); }
      set { throw new NotSupportedException(); }
    }

    /// <summary>
    /// Throws NotSupportedException on every read.
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool AreAllSelected
    {
      get { throw new NotSupportedException(); }
    }

	  /// <summary>
	  /// Changes made while the check box is hidden are ignored, so setting loads do not alter
	  /// filtering for group-only lists.
	  /// </summary>
	  void _ShowDisabledUsersCheckBox_CheckedChanged(object sender, EventArgs e)
    {
      if (!_ShowDisabledUsersCheckBox.Visible)
      {
        return;
      }

      ShowDisabledUsers = _ShowDisabledUsersCheckBox.Checked;
    }

	  /// <summary>
	  /// The Down key moves focus from the filter box to the list and selects its first row.
	  /// </summary>
	  void _FilterTextBox_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Down && _ActorsList.Items.Count > 0)
      {
        _ActorsList.Focus();
        _ActorsList.Items[0].Selected = true;
      }
    }

    /// <summary>
    /// Hiding the check box here does not reset ShowDisabledUsers;
    /// SetShowDisabledUsersCheckBoxVisible does.
    /// </summary>
    private void _UpdateControlsVisibility()
    {
      switch (ActorsVisibility)
      {
        case ActorsVisibilityEnum.AllActors:
        case ActorsVisibilityEnum.User:
        {
          _ShowDisabledUsersCheckBox.Visible = true;
          break;
        }
        case ActorsVisibilityEnum.Group:
        {
          _ShowDisabledUsersCheckBox.Visible = false;
          break;
        }
      }
    }

    /// <summary>
    /// Hiding also sets ShowDisabledUsers to false, which rebuilds the list without disabled users.
    /// </summary>
    public void SetShowDisabledUsersCheckBoxVisible(bool visible)
    {
      _ShowDisabledUsersCheckBox.Visible = visible;
      if (visible)
      {
        return;
      }

      ShowDisabledUsers = false;
    }

	   protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Clears the caches and visible rows and re-arms setting loads; the filters, hide set and
    /// filter text are kept.
    /// </summary>
    private void Shutdown()
    {
      _NeedLoadSettings = true;
      _AllGroups.Clear();
      _AllUsers.Clear();
      _ActorsList.Items.Clear();
    }

    /// <summary>
    /// Returns the Index of the first entry in SelectedItems, or -1 when nothing is selected.
    /// </summary>
    public int GetFirstSelectedIndex()
    {
      foreach (System.Windows.Forms.ListViewItem lvi in _ActorsList.SelectedItems)      
        return lvi.Index;
      return -1;
    }

    public int GetSelectedRowCount()
    {
      return _ActorsList.SelectedItems.Count;
    }

    /// <summary>
    /// Lets callers walk the selection: with rows 2, 5 and 7 selected, a call from 2 returns 5,
    /// from 5 returns 7, and from 7 returns -1.
    /// </summary>
    public int GetNextSelectedIndex(int startIndex)
    {
      foreach (System.Windows.Forms.ListViewItem lvi in _ActorsList.SelectedItems)
        if (lvi.Index > startIndex)
          return lvi.Index;
      return -1;
    }

    /// <summary>
    /// Looks only among selected rows; the index of an unselected row yields Unspecified.
    /// </summary>
    public DS.OID GetObjectOID(int selectedIndex)
    {
      foreach (System.Windows.Forms.ListViewItem lvi in _ActorsList.SelectedItems)
      {
        if (selectedIndex == lvi.Index)
          return ((ActorsInfo)(lvi.Tag)).OId;
      }
      return OID.Unspecified;
    }

    /// <summary>
    /// Adds to the current selection without clearing it, and only rows now visible can be
    /// selected.
    /// </summary>
    public void SetSelection(DS.OID[] objectOIDs)
    {
      Dictionary<DS.OID, Object> oidToSelect = new Dictionary<DS.OID, Object>(OID.EqualityComparer.Instance);
      Sets.FillDictionary(oidToSelect, objectOIDs);
      foreach (System.Windows.Forms.ListViewItem lvi in _ActorsList.Items)
      {
        if (oidToSelect.ContainsKey(((ActorsInfo)(lvi.Tag)).OId))
        {
          lvi.Selected = true;
        }
      }
    }

    public void SelectAll()
    {
      foreach (System.Windows.Forms.ListViewItem lvi in _ActorsList.Items)
      {
        lvi.Selected = true;
      }
    }

    public void ResetSelection()
    {
      foreach (System.Windows.Forms.ListViewItem lvi in _ActorsList.Items)
      {
        lvi.Selected = false;
      }
    }

    /// <summary>
    /// Does nothing before the first Load; otherwise it reads actors again with the current filters
    /// and hide set, and keeps the filter text and settings.
    /// </summary>
    public void Reload()
    {
      if (_Session == null)
      {
        return;
      }

      _AllGroups.Clear();
      _AllUsers.Clear();
      _LoadActors();
      _ShowItems();
    }

    /// <summary>
    /// Splits the width evenly and subtracts 15 from each column, e.g. a width of 330 gives two
    /// columns of 150.
    /// </summary>
    private void ActorsList_SizeChanged(object sender, EventArgs e)
    {
      int width = (_ActorsList.Width / 2) - 15;
      _ActorsList.Columns[0].Width = width;
      _ActorsList.Columns[1].Width = width;
    }

    #region Component Designer generated code
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.CheckBox _ShowDisabledUsersCheckBox;
    private System.Windows.Forms.SplitContainer _SplitContainer;
    private System.Windows.Forms.Panel _FilterPanel;
    private System.Windows.Forms.TextBox _FilterTextBox;
    private System.Windows.Forms.Label _FilterLabel;
    private Dravodor.FUIS.Controls.DoubleBufferedListView _ActorsList;
    private System.Windows.Forms.ColumnHeader columnHeader1;
    private System.Windows.Forms.ColumnHeader columnHeader2;
    private System.Windows.Forms.ImageList imageList1;

    /// <summary>
    /// Layout values come from resources; the filter panel sits in the split container's fixed
    /// first pane, the list view in the second, and the list view events are wired to the handlers
    /// above.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActorsListEx));
      this._SplitContainer = new System.Windows.Forms.SplitContainer();
      this._FilterPanel = new System.Windows.Forms.Panel();
      this._FilterTextBox = new System.Windows.Forms.TextBox();
      this._FilterLabel = new System.Windows.Forms.Label();
      this._ActorsList = new Dravodor.FUIS.Controls.DoubleBufferedListView();
      this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
      this._ShowDisabledUsersCheckBox = new System.Windows.Forms.CheckBox();
      this.imageList1 = new System.Windows.Forms.ImageList(this.components);
      ((System.ComponentModel.ISupportInitialize)(this._SplitContainer)).BeginInit();
      this._SplitContainer.Panel1.SuspendLayout();
      this._SplitContainer.Panel2.SuspendLayout();
      this._SplitContainer.SuspendLayout();
      this._FilterPanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // _SplitContainer
      // 
      resources.ApplyResources(this._SplitContainer, "_SplitContainer");
      this._SplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
      this._SplitContainer.Name = "_SplitContainer";
      // 
      // _SplitContainer.Panel1
      // 
      resources.ApplyResources(this._SplitContainer.Panel1, "_SplitContainer.Panel1");
      this._SplitContainer.Panel1.Controls.Add(this._FilterPanel);
      // 
      // _SplitContainer.Panel2
      // 
      resources.ApplyResources(this._SplitContainer.Panel2, "_SplitContainer.Panel2");
      this._SplitContainer.Panel2.Controls.Add(this._ActorsList);
      // 
      // _FilterPanel
      // 
      resources.ApplyResources(this._FilterPanel, "_FilterPanel");
      this._FilterPanel.Controls.Add(this._FilterTextBox);
      this._FilterPanel.Controls.Add(this._FilterLabel);
      this._FilterPanel.Name = "_FilterPanel";
      // 
      // _FilterTextBox
      // 
      resources.ApplyResources(this._FilterTextBox, "_FilterTextBox");
      this._FilterTextBox.Name = "_FilterTextBox";
      // 
      // _FilterLabel
      // 
      resources.ApplyResources(this._FilterLabel, "_FilterLabel");
      this._FilterLabel.Name = "_FilterLabel";
      // 
      // _ActorsList
      // 
      resources.ApplyResources(this._ActorsList, "ActorsList");
      this._ActorsList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
      this._ActorsList.Cursor = System.Windows.Forms.Cursors.Default;
      this._ActorsList.FullRowSelect = true;
      this._ActorsList.HideSelection = false;
      this._ActorsList.Name = "ActorsList";
      this._ActorsList.ShowItemToolTips = true;
      this._ActorsList.Tag = "";
      this._ActorsList.UseCompatibleStateImageBehavior = false;
      this._ActorsList.View = System.Windows.Forms.View.Details;
      this._ActorsList.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.ActorsList_ColumnClick);
      this._ActorsList.SelectedIndexChanged += new System.EventHandler(this.ActorsList_SelectedIndexChanged);
      this._ActorsList.SizeChanged += new System.EventHandler(this.ActorsList_SizeChanged);
      this._ActorsList.DoubleClick += new System.EventHandler(this.ActorsList_DoubleClick);
      // 
      // columnHeader1
      // 
      resources.ApplyResources(this.columnHeader1, "columnHeader1");
      // 
      // columnHeader2
      // 
      resources.ApplyResources(this.columnHeader2, "columnHeader2");
      // 
      // _ShowDisabledUsersCheckBox
      // 
      resources.ApplyResources(this._ShowDisabledUsersCheckBox, "_ShowDisabledUsersCheckBox");
      this._ShowDisabledUsersCheckBox.Name = "_ShowDisabledUsersCheckBox";
      this._ShowDisabledUsersCheckBox.UseVisualStyleBackColor = true;
      this._ShowDisabledUsersCheckBox.CheckedChanged += new System.EventHandler(this._ShowDisabledUsersCheckBox_CheckedChanged);
      // 
      // imageList1
      // 
      this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
      resources.ApplyResources(this.imageList1, "imageList1");
      this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
      // 
      // ActorsListEx
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this._SplitContainer);
      this.Controls.Add(this._ShowDisabledUsersCheckBox);
      this.Name = "ActorsListEx";
      this._SplitContainer.Panel1.ResumeLayout(false);
      this._SplitContainer.Panel2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this._SplitContainer)).EndInit();
      this._SplitContainer.ResumeLayout(false);
      this._FilterPanel.ResumeLayout(false);
      this._FilterPanel.PerformLayout();
      this.ResumeLayout(false);
    }
    #endregion
  }
}
