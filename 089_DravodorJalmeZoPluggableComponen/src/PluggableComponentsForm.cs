/*
 * Shows the pluggable options offered by started external modules as a grid of check boxes, and
 * applies or removes them on save. ActivateRoutine fills one row per option and stores the option
 * object in the row's Tag. The selection and link handlers read that Tag to show the option's
 * description and URL. Check box events compare the grid with each option's Status to set _Dirty.
 * SaveRoutine applies newly checked options and then removes unchecked applied ones, SaveCompleted
 * copies the check states into Status, and Shutdown disposes every stored option before clearing
 * the rows.
 */
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Managment.PluggableOption;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.FUIS;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Security.Permissions;
using System.Windows.Forms;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.PluggableComponents.Plugin
{
  [ToolboxItem(false), Browsable(false)]
  public partial class PluggableComponentsForm : BasePropertiesControl
  {
    #region Constants

    /// <summary>
    /// Full name of the form type, including its namespace; PluggableComponentsFormInfo returns
    /// this same string, so both refer to one form.
    /// </summary>
    public static readonly string UniqueName = typeof(PluggableComponentsForm).ToString();

    #endregion Constants

    #region Fields

    /// <summary>
    /// True when the check boxes differ from the options' saved states; set by the check box
    /// handlers and reset by SaveCompleted.
    /// </summary>
    private bool _Dirty = false;

    #endregion Fields

    #region Constructors

    public PluggableComponentsForm()
    {
      InitializeComponent();
    }

    #endregion Constructors

    #region Properties

    public override Icon FormIcon
    {
      get { return Resources.DocumentPreferences; }
    }

    #endregion Properties

    #region Methods

    /// <summary>
    /// Builds the grid. Modules whose Status is Started are asked for an IPluggableOptionsManager,
    /// and each option becomes a row of check state, option name and module display name. Returns
    /// early, with an empty grid, when there are no modules or none is started.
    /// </summary>
    protected override void ActivateRoutine()
    {
      base.ActivateRoutine();
      using (new SystemWaitCursor())
      {
        //Сбор информации о внешних модулях учета
        List<ExternalModuleInformation> externalModulsInfo = new List<ExternalModuleInformation>();
        ExternalModuleInformation[] values = ((ISessionHolder)ObjectHolder).Session.ExternalModuleManager.GetExternalModules(((ISessionHolder)ObjectHolder).Session.ExternalModuleManager.ExternalModuleOIDs);
        if ((Object)values == null || values.Length == 0)
          return;

        for (int i = 0; i < values.Length; i++)
          if (values[i].Status == ExternalModuleInformation.StatusEnum.Started)
            externalModulsInfo.Add(values[i]);

        if (externalModulsInfo.Count == 0)
          return;

        for (int i = 0; i < externalModulsInfo.Count; i++)
        {
          ExternalModuleInformation extMIV = externalModulsInfo[i];

          try
          {
            // The manager is disposed after reading, while its options stay referenced by row Tags
            // until Shutdown. A module that throws InvalidOperationException or
            // NotSupportedException is skipped, and the loop moves on to the next one.
            using (IPluggableOptionsManager manager = (IPluggableOptionsManager)Session.ExternalModuleManager.GetExternalModuleInterface(extMIV.UniqueName, typeof(IPluggableOptionsManager).FullName))
            {
              IPluggableOption[] options = manager.GetOptions();
              if (options == null || options.Length == 0)
                continue;
              foreach (IPluggableOption option in options)
              {
                List<object> values2 = new List<object>();
                // Applied maps to Checked, while NotApplied and Unspecified both map to Unchecked,
                // so saving never calls Remove on an Unspecified option that is left unchecked.
                switch (option.Status)
                {
                  case PluggableOptionState.Applied: values2.Add(CheckState.Checked);
                    break;
                  case PluggableOptionState.NotApplied: values2.Add(CheckState.Unchecked);
                    break;
                  case PluggableOptionState.Unspecified: values2.Add(CheckState.Unchecked);
                    break;
                }
                values2.Add(option.Name);
                values2.Add(extMIV.DisplayName);
                int index = _ComponentsGridView.Rows.Add(values2.ToArray());
                _ComponentsGridView.Rows[index].Tag = option;
              }
            }
          }
          catch (InvalidOperationException)
          {
          }
          catch (NotSupportedException)
          {
          }
        }

        // Leaves no row selected, so the description and link start out empty.
        _ComponentsGridView.ClearSelection();
      }
    }

    /// <summary>
    /// Any text editing control is made read-only, so the name and module cells cannot be typed
    /// into.
    /// </summary>
    private void _ComponentsGridView_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
    {
      if (e.Control is TextBox) ((TextBox)e.Control).ReadOnly = true;
    }

    /// <summary>
    /// Clears the description and link first, so they stay empty when nothing is selected or the
    /// selected row holds no option.
    /// </summary>
    private void _ComponentsGridView_SelectionChanged(object sender, EventArgs e)
    {
      _DescriptionLabel.Text = String.Empty;
      _Link.Text = String.Empty;
      if (_ComponentsGridView.SelectedRows == null || _ComponentsGridView.SelectedRows.Count == 0) return;
      int index = _ComponentsGridView.SelectedRows[0].Index;
      IPluggableOption option = _ComponentsGridView.Rows[index].Tag as IPluggableOption;
      if ((Object)option == null) return;
      _DescriptionLabel.Text = option.Description;
      _Link.Text = option.URL;
    }

    /// <summary>
    /// Opens the selected option's URL through the shell. Throws JalmeZoException when no row is
    /// selected, and any failure from Process.Start is swallowed.
    /// </summary>
    private void _Link_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      if (_ComponentsGridView.SelectedRows == null || _ComponentsGridView.SelectedRows.Count == 0)
        throw new JalmeZoException("_ComponentsGridView.SelectedRows == null");
      try
      {
        int index = _ComponentsGridView.SelectedRows[0].Index;
        IPluggableOption option = _ComponentsGridView.Rows[index].Tag as IPluggableOption;
        if ((Object)option == null) return;

        if (!String.IsNullOrEmpty(option.URL))
          Process.Start(option.URL);
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// Calls Apply on each checked option that is not already Applied. EditedFormattedValue is
    /// read, so a check box edit that is not yet committed still counts.
    /// </summary>
    private void _ApplyPlugginComponent()
    {
      for (int i = 0; i < _ComponentsGridView.Rows.Count; i++)
      {
        if (Convert.ToBoolean(_ComponentsGridView.Rows[i].Cells[0].EditedFormattedValue))
        {
          IPluggableOption option = _ComponentsGridView.Rows[i].Tag as IPluggableOption;
          if ((Object)option == null) continue;
          if (option.Status == PluggableOptionState.Applied) continue;

          option.Apply();
        }
      }
    }

    /// <summary>
    /// Calls Remove only on unchecked options whose Status is Applied.
    /// </summary>
    private void _RemovePlugginComponent()
    {
      for (int i = 0; i < _ComponentsGridView.Rows.Count; i++)
      {
        if (!Convert.ToBoolean(_ComponentsGridView.Rows[i].Cells[0].EditedFormattedValue))
        {
          IPluggableOption option = _ComponentsGridView.Rows[i].Tag as IPluggableOption;
          if ((Object)option == null) continue;
          if (option.Status == PluggableOptionState.Unspecified || option.Status == PluggableOptionState.NotApplied) continue;

          option.Remove();
        }
      }
    }

    /// <summary>
    /// Disposes each option before Rows.Clear drops the Tags that reference them.
    /// </summary>
    public override void Shutdown()
    {
      for (int i = 0; i < _ComponentsGridView.Rows.Count; i++)
      {
        IPluggableOption option = _ComponentsGridView.Rows[i].Tag as IPluggableOption;
        if ((Object)option != null)
          ((IDisposable)option).Dispose();
      }

      _ComponentsGridView.Rows.Clear();
      base.Shutdown();
    }

    public override bool Dirty
    {
      get { return _Dirty; }
    }

    /// <summary>
    /// Recomputes _Dirty from scratch: after holds each row's current check state, and before holds
    /// true for each option whose Status is Applied. For example, if the user checks a single
    /// Unspecified option, before is [false] and after is [true], so _Dirty becomes true;
    /// unchecking it again makes the lists equal and clears it. DirtyChanged is raised on every
    /// call, even when _Dirty did not change.
    /// </summary>
    private void _ComponentsGridView_CellContentClick(object sender, DataGridViewCellEventArgs e)
    {
      if (e.ColumnIndex != StatusColumn.Index) return;
      if (_ComponentsGridView.Rows == null || _ComponentsGridView.Rows.Count == 0) return;

      List<Boolean> before = new List<bool>();
      List<Boolean> after = new List<bool>();

      for (int i = 0; i < _ComponentsGridView.Rows.Count; i++)
      {
        after.Add(Convert.ToBoolean(_ComponentsGridView.Rows[i].Cells[0].EditedFormattedValue));
        IPluggableOption option = _ComponentsGridView.Rows[i].Tag as IPluggableOption;
        if ((Object)option != null)
        {
          Boolean check = false;
          if (option.Status == PluggableOptionState.Applied) check = true;
          before.Add(check);
        }
      }

      _Dirty = !Sets.IsEquals<Boolean>(before.ToArray(), after.ToArray());
      RaiseDirtyChanged(new EventArgs());
    }

    /// <summary>
    /// Applies before removing, and each step skips options that are already in the target Status.
    /// </summary>
    protected override void SaveRoutine()
    {
      _ApplyPlugginComponent();
      _RemovePlugginComponent();
      base.SaveRoutine();
    }

    /// <summary>
    /// Copies each check state into Status, so the next dirty comparison uses the saved states as
    /// its baseline.
    /// </summary>
    public override void SaveCompleted()
    {
      base.SaveCompleted();
      for (int i = 0; i < _ComponentsGridView.Rows.Count; i++)
      {
        Boolean check = Convert.ToBoolean(_ComponentsGridView.Rows[i].Cells[0].EditedFormattedValue);
        IPluggableOption option = _ComponentsGridView.Rows[i].Tag as IPluggableOption;
        if ((Object)option == null) continue;
        if (check)
        {
          option.Status = PluggableOptionState.Applied;
        }
        else
        {
          option.Status = PluggableOptionState.NotApplied;
        }
      }
      _Dirty = false;
    }

    /// <summary>
    /// Header row events (RowIndex -1) are ignored; changes in the Status column rerun the dirty
    /// check.
    /// </summary>
    private void _ComponentsGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
    {
      if (e.RowIndex == -1) return;
      if (e.ColumnIndex == StatusColumn.Index)
      {
        _ComponentsGridView_CellContentClick(sender, e);
      }
    }

    /// <summary>
    /// A double click on a check box reuses the same dirty check as a single click.
    /// </summary>
    private void _ComponentsGridView_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
    {
      if (e.RowIndex == -1) return;
      if (e.ColumnIndex == StatusColumn.Index)
      {
        _ComponentsGridView_CellContentClick(sender, e);
      }
    }

    public override void ActionPerform(string actionUniqueName)
    {
      base.ActionPerform(actionUniqueName);
    }

    #endregion Methods
  }
}
