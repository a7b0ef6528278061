/*
 * Property page for a recurrent task that edits its display name and the name of its responsible
 * external module, and hands the schedule itself to an embedded settings control. ActivateRoutine
 * resets the cached baselines and fills the module combo with unique names from the session's
 * external module manager. For an existing object it also loads both stored values, then attaches
 * the change handlers. The handlers report each edit to the base class, measured against the
 * baselines. Load, save, dirty state and shutdown each run the base step and then the same step on
 * the settings control. SaveCompleted moves the baselines to the saved values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using Schema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using ScheduleSchema = Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema.PropertyTags;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.RecurrentTasks.RecurrentControls;
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.RecurrentTasks
{
  [Browsable(false)]
  [ToolboxItem(false)]
  public partial class RecurrentTaskForm : BasePropertiesControl
  {
    public const string UniqueName = "{36DA49CE-8C74-4CAA-8ACF-DCEFC973F7F5}";
    protected override string FormUniqueName
    {
      get
      {
        return RecurrentTaskForm.UniqueName;
      }
    }
    protected override string MessageBoxCaption
    {
      get
      {
        return Resources.RecurrentTask;
      }
    }
    protected override string CreationFormText
    {
      get
      {
        return Resources.CreateRecurrentTask;
      }
    }
    /// <summary>
    /// These hold the name and module values as loaded or last saved. The change handlers pass them
    /// as the original values, and SaveCompleted refreshes them.
    /// </summary>
    private string _Name = string.Empty;
    private string _ExternalModuleName = string.Empty;
    public RecurrentTaskForm()
    {
      this.InitializeComponent();
      FontApplier.ApplyFont(this);
    }
    protected override void ActivateRoutine()
    {
      base.ActivateRoutine();
      // Clearing the baselines and the module list here means a later activation starts empty
      // rather than keeping the previous object's values.
      this._RecurrentSettings.Activate();
      this._Name = string.Empty;
      this._ExternalModuleName = string.Empty;
      this._ComboBox_ExternalModuleName.Items.Clear();
      this._ComboBox_ExternalModuleName.Text = string.Empty;
      IManager externalModuleManager = base.Session.ExternalModuleManager;
      DS.OID[] externalModuleOIDs = externalModuleManager.ExternalModuleOIDs;
      // If the manager returns a null or empty list, the combo gets no items; null entries in the
      // list are also skipped.
      if (externalModuleOIDs != null && externalModuleOIDs.Length != 0)
      {
        IEnumerable<ExternalModuleInformation> externalModules = externalModuleManager.GetExternalModules(externalModuleOIDs);
        foreach (ExternalModuleInformation current in externalModules)
        {
          if (current != null)
            this._ComboBox_ExternalModuleName.Items.Add(current.UniqueName);
        }
      }
      if (!base.IsNew)
      {
        IObjectPropertyHolder objectPropertyHolder = base.ObjectHolder[Schema.DisplayName];
        if (objectPropertyHolder != null && objectPropertyHolder.Exists)
          this._Name = objectPropertyHolder.StringValue;
        IObjectPropertyHolder objectPropertyHolder2 = base.ObjectHolder[ScheduleSchema.ResponsibleExternalModuleName];
        if (objectPropertyHolder2 != null && objectPropertyHolder2.Exists)
        {
          this._ExternalModuleName = objectPropertyHolder2.StringValue;
          this._ComboBox_ExternalModuleName.Text = this._ExternalModuleName;
        }
      }
      this._TextBox_Name.Text = this._Name;
      // Handlers are attached only after the boxes are filled, so these first text assignments do
      // not reach them as edits.
      this._SubscribeEvents();
    }
    private void _SubscribeEvents()
    {
      this._TextBox_Name.TextChanged += new EventHandler(this._TextBox_Name_TextChanged);
      this._ComboBox_ExternalModuleName.TextChanged += new EventHandler(this._ComboBox_ExternalModuleName_TextChanged);
      this._RecurrentSettings.DirtyChanged += new EventHandler(this._RcurrentSettings_DirtyChanged);
    }
    private void _UnsubscribeEvents()
    {
      this._TextBox_Name.TextChanged -= new EventHandler(this._TextBox_Name_TextChanged);
      this._ComboBox_ExternalModuleName.TextChanged -= new EventHandler(this._ComboBox_ExternalModuleName_TextChanged);
      this._RecurrentSettings.DirtyChanged -= new EventHandler(this._RcurrentSettings_DirtyChanged);
    }
    /// <summary>
    /// Passes the property tag, the baseline from activation or the last save, and the current text
    /// to the base class.
    /// </summary>
    private void _ComboBox_ExternalModuleName_TextChanged(object sender, EventArgs e)
    {
      base.ProcessValueChanged<string>(ScheduleSchema.ResponsibleExternalModuleName, this._ExternalModuleName, this._ComboBox_ExternalModuleName.Text);
    }
    private void _TextBox_Name_TextChanged(object sender, EventArgs e)
    {
      base.ProcessValueChanged<string>(Schema.DisplayName, this._Name, this._TextBox_Name.Text);
    }
    public override void InitNewObject(IObjectHolder newObject, IAttributeDescriptionHolder contextContainerAttribute, IObjectSite objectSite)
    {
      // The base class takes the object first, then the embedded settings control gets the same
      // object.
      base.InitNewObject(newObject, contextContainerAttribute, objectSite);
      this._RecurrentSettings.InitNewObject(newObject, contextContainerAttribute, objectSite);
    }
    public override void LoadObject(IObjectHolder loadedObject, IAttributeDescriptionHolder contextContainerAttribute, IObjectSite objectSite)
    {
      base.LoadObject(loadedObject, contextContainerAttribute, objectSite);
      this._RecurrentSettings.LoadObject(loadedObject, contextContainerAttribute, objectSite);
    }
    public override void Shutdown()
    {
      base.Shutdown();
      this._RecurrentSettings.Shutdown();
      this._UnsubscribeEvents();
    }
    protected override bool SaveAllowed
    {
      get
      {
        bool result;
        // Before activation nothing is validated, and saving is allowed.
        if (!base.Activated)
        {
          result = true;
        }
        else
        {
          // The checks run in order: name, then schedule settings, then base rules together with
          // the module name. The first check that fails returns false, and the later checks are
          // not evaluated.
          if (string.IsNullOrWhiteSpace(this._TextBox_Name.Text))
          {
            this.errorProvider.SetError(this._TextBox_Name, Resources.NameNotSpecified);
            this.errorProvider.SetIconPadding(this._TextBox_Name, -20);
            result = false;
          }
          else
          {
            this.errorProvider.SetError(this._TextBox_Name, null);
            if (!this._RecurrentSettings.CanSave)
            {
              result = false;
            }
            else
            {
              // The non-short-circuit & runs the module-name check even when base.SaveAllowed is
              // false, so the combo's error icon is refreshed either way.
              result = base.SaveAllowed & this._UpdateStatusComboBoxExternalModuleName();
            }
          }
        }
        return result;
      }
    }
    private bool _UpdateStatusComboBoxExternalModuleName()
    {
      bool result;
      // Only emptiness is checked; any non-empty text passes, whether or not it is one of the
      // listed modules.
      if (string.IsNullOrEmpty(this._ComboBox_ExternalModuleName.Text))
      {
        this.errorProvider.SetIconPadding(this._ComboBox_ExternalModuleName, -34);
        this.errorProvider.SetError(this._ComboBox_ExternalModuleName, Resources.FillThisFild);
        result = false;
      }
      else
      {
        this.errorProvider.SetError(this._ComboBox_ExternalModuleName, string.Empty);
        result = true;
      }
      return result;
    }
    protected override void SaveRoutine()
    {
      base.SaveRoutine();
      this._RecurrentSettings.Save();
    }
    public override bool Dirty
    {
      get
      {
        // Either the base state or the settings control can mark the form dirty.
        return base.Dirty || this._RecurrentSettings.Dirty;
      }
    }
    private void _RcurrentSettings_HeightControlChanged(object sender, EventArgs e)
    {
      Size size = this._RecurrentSettings.Size;
      // The width is kept and the height becomes the settings control's reported height plus 3;
      // for example, 120 becomes 123.
      size.Height = this._RecurrentSettings.ControlHeight + 3;
      this._RecurrentSettings.Size = size;
    }
    private void _RcurrentSettings_DirtyChanged(object sender, EventArgs e)
    {
      // The settings control's dirty notifications are re-raised as this form's own.
      this.RaiseDirtyChanged(e);
    }
    public override void SaveCompleted()
    {
      base.SaveCompleted();
      // With new baselines, later edits are compared against the values just saved.
      this._Name = this._TextBox_Name.Text;
      this._ExternalModuleName = this._ComboBox_ExternalModuleName.Text;
      this._RecurrentSettings.SaveCompleted();
    }
  }
}
