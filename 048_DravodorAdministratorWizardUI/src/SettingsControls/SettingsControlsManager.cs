/*
 * Registers settings control holders by unique name and merges them with administrator-form
 * entries into navigation list items. Show, save and shutdown requests are dispatched on the
 * runtime type of an item's `Tag`: an administrator form info goes to `AdministratorFormManager`,
 * and a settings holder is called directly. Rebuilding the list clears it, puts the home item
 * first, then adds visible holders followed by administrator forms. Disposing disposes every
 * registered holder and empties the registry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dravodor.AdministratorWizard.UI.NavigationList;
using Dravodor.JalmeZo.ApplicationServer.Connection.UI;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.AdministratorForm;

namespace Dravodor.AdministratorWizard.UI.SettingsControls
{
  public class SettingsControlsManager : IDisposable
  {
    private readonly IMainForm _MainForm;

    private readonly AdministratorFormManager _AdministratorFormManager;
    private ISettingsControlHolder _HomeSettingsControlInfo;

    private NavigationListItemInfo _HomeNavigationListItemInfo;

    /// <summary>
    /// Keyed by `UniqueName` with an invariant-culture, case-sensitive comparer. Registering a
    /// second holder with the same name replaces the first.
    /// </summary>
    private readonly Dictionary<string, ISettingsControlHolder> _SettingsControlHolders =
      new Dictionary<string, ISettingsControlHolder>(StringComparer.InvariantCulture);

    private readonly Dictionary<ISettingsControlHolder, System.Windows.Forms.Control> _SettingsControls = new Dictionary<ISettingsControlHolder, System.Windows.Forms.Control>();

    public SettingsControlsManager(IMainForm mainForm)
    {
      _MainForm = mainForm;
      _AdministratorFormManager = new AdministratorFormManager(mainForm.JalmeZoSession);
    }

    /// <summary>
    /// Setting a holder immediately builds its navigation item from the current image list. Setting
    /// null clears both the holder and the item.
    /// </summary>
    public ISettingsControlHolder HomeSettingsControlHolder
    {
      get { return _HomeSettingsControlInfo; }
      set
      {
        _HomeSettingsControlInfo = value;
        _HomeNavigationListItemInfo = value == null ? null : _HomeSettingsControlInfo.CreateNavigationListItemInfo(_MainForm.ImageList);
      }
    }

    /// <summary>
    /// A null array is ignored. Within the array, a later holder overwrites an earlier one with the
    /// same `UniqueName`.
    /// </summary>
    public void RegistrationSettingsControls(params ISettingsControlHolder[] settingsControlInfos)
    {
      if (settingsControlInfos == null)
        return;

      foreach (ISettingsControlHolder item in settingsControlInfos)
        _SettingsControlHolders[item.UniqueName] = item;
    }


    /// <summary>
    /// Builds new items on every read: holders whose `Visible` is false are skipped, and
    /// administrator-form items are appended after the holder items.
    /// </summary>
    public NavigationListItemInfo[] NavigationListItems
    {
      get
      {
        var result = _SettingsControlHolders.Where(item => item.Value.Visible).Select(item => item.Value.CreateNavigationListItemInfo(_MainForm.ImageList)).ToList();
        var adminInfos = _AdministratorFormManager.GetNavigationListItemInfos(_MainForm.ImageList);

        if (adminInfos != null && adminInfos.Length > 0)
          result.AddRange(adminInfos);

        return result.ToArray();
      }
    }

    /// <summary>
    /// Administrator form info is checked first. A `Tag` of neither type, or a null item, does
    /// nothing.
    /// </summary>
    public void ShowControl(NavigationListItemInfo navigationListItemInfo)
    {
      if (navigationListItemInfo == null)
        return;

      var adminInfo = navigationListItemInfo.Tag as IAdministratorFormInfo;
      if (adminInfo != null)
      {
        _AdministratorFormManager.ShowAdministratorForm(_MainForm, adminInfo);
        return;
      }

      var holder = navigationListItemInfo.Tag as ISettingsControlHolder;
      if (holder == null)
        return;

      holder.ShowControl();
    }

    /// <summary>
    /// Returns false for a null item or an unrecognised `Tag`; otherwise returns the result of the
    /// matching save.
    /// </summary>
    public bool SaveChanges(NavigationListItemInfo navigationListItemInfo)
    {
      if (navigationListItemInfo == null)
        return false;

      var adminInfo = navigationListItemInfo.Tag as IAdministratorFormInfo;
      if (adminInfo != null)
        return _AdministratorFormManager.SaveAdministratorForm(adminInfo);

      var holder = navigationListItemInfo.Tag as ISettingsControlHolder;
      if (holder == null)
        return false;

      return holder.SaveChanges();
    }


    /// <summary>
    /// The home item is re-added by `_ClearNavigationList`, so it stays first even when there are
    /// no other items.
    /// </summary>
    public void ReloadNavigationListView()
    {
      _ClearNavigationList();

      var items = NavigationListItems;
      if (items.Length == 0)
        return;

      foreach (var item in items)
        _MainForm.NavigationList.Items.Add(item.CreateListViewItem(_MainForm.ImageList));
    }

    private void _ClearNavigationList()
    {
      _MainForm.NavigationList.Items.Clear();

      if (_HomeNavigationListItemInfo != null)
        _MainForm.NavigationList.Items.Add(_HomeNavigationListItemInfo.CreateListViewItem(_MainForm.ImageList));
    }

    /// <summary>
    /// Null holder entries are skipped.
    /// </summary>
    public void Dispose()
    {
      foreach (KeyValuePair<string, ISettingsControlHolder> item in _SettingsControlHolders)
      {
        if (item.Value != null)
          item.Value.Dispose();
      }

      _SettingsControlHolders.Clear();
      _SettingsControls.Clear();
    }




    /// <summary>
    /// Only administrator forms are shut down; items backed by settings holders are ignored.
    /// </summary>
    public void ShutdownForm(NavigationListItemInfo navigationListItemInfo)
    {
      if (navigationListItemInfo == null)
        return;

      var adminInfo = navigationListItemInfo.Tag as IAdministratorFormInfo;
      if (adminInfo == null)
        return;
      
      _AdministratorFormManager.ShutdownForm(adminInfo);
    }
  }
}
