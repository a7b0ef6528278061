/*
 * Property page that edits two attributes of the object in ObjectHolder: a flag for automatic
 * numerator updates and the date those updates start. ActivateRoutine detaches the change
 * handlers, loads both values into the check box and date picker, and stores them as the baseline.
 * It then reattaches the handlers, so loading is not counted as an edit. Later user changes go to
 * ProcessValueChanged or ProcessDateTimeValueChanged, and Dirty compares the controls with the
 * baseline, which SaveCompleted resets. ManagerUpdatingNUmeratorsInfo describes the page to the
 * plugin host and creates it in place.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Properties;
using Forms = Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Numerator
{
    [ToolboxItem(false)]
    [Browsable(false)]
    public partial class ManagerUpdatingNumerators : BasePropertiesControl
    {
	  #region Конструктор

	  public ManagerUpdatingNumerators()
	  {
		InitializeComponent();
	  }

	  #endregion
	  #region Обработка событий формы

	  protected override void ActivateRoutine()
	  {
		base.ActivateRoutine();
		// Handlers are removed before the controls are filled, so the Checked and Value
		// assignments below are not reported as user edits.
		this._UnsubcribeEvents();

		IObjectPropertyHolder prop  = ObjectHolder[NumeratorDictionary.Attributes.AutomaticNumerators.Tag];

		// The baseline and the check box both default to false, so a missing or nonexistent
		// attribute reads as automatic updating off.
		_FirstCheckedValue = _AutomaticUpdate.Checked = false;
		if (prop    != null && prop.Exists)
		{
		    _FirstCheckedValue = _AutomaticUpdate.Checked = prop.BoolValue;
		}

		IObjectPropertyHolder dtprop  = ObjectHolder[NumeratorDictionary.Attributes.DateUpdateNumerators.Tag];

		if (dtprop    != null && dtprop.Exists)
		    _DateStartUpdateNumerators.Value  = _FirstDateTimeValue = dtprop.DateValue;
		else
		{
		    // With no stored date, the default is 1 January of the year after the session's UTC
		    // time. For example, a session time in 2024 gives 1 January 2025. This default is also
		    // the baseline, so on its own it does not make the page dirty.
		    _DateStartUpdateNumerators.Value  = _FirstDateTimeValue = new DateTime(ObjectHolder.Session.Session.UTCTime.Year + 1, 1, 1);
		}

		this._SubcribeEvents();
		// This runs after the handlers are reattached, so the picker's enabled state matches the
		// loaded flag.
		_UpdateControls();
	  }

	  private void _SubcribeEvents()
	  {
		this._AutomaticUpdate.CheckedChanged          += this._AutomaticUpdate_CheckedChanged;
		this._DateStartUpdateNumerators.ValueChanged  += this._DateStartUpdateNumerators_ValueChanged;
		this._LinkLabelURL.LinkClicked                += this._LinkLabelURL_LinkClicked;
	  }

	  private void _LinkLabelURL_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	  {
		        // Any exception from opening the help page is caught and ignored.
		        try
		        {
			        Process.Start("https://help.example/sed-docs/docs-numbers#auto-numbering");
		        }
		        catch( Exception )
		        {
		        }
	  }

	  /// <summary>
	  /// The link handler is detached here along with the two value handlers.
	  /// </summary>
	  private void _UnsubcribeEvents()
	  {
		this._AutomaticUpdate.CheckedChanged          -= this._AutomaticUpdate_CheckedChanged;
		this._DateStartUpdateNumerators.ValueChanged  -= this._DateStartUpdateNumerators_ValueChanged;
		this._LinkLabelURL.LinkClicked                -= this._LinkLabelURL_LinkClicked;
	  }

	  private void _UpdateControls()
	  {
            // The start date can be edited only while automatic updating is checked.
            this._DateStartUpdateNumerators.Enabled       = this._AutomaticUpdate.Checked;
	  }

	  private void _AutomaticUpdate_CheckedChanged(object sender, EventArgs e)
	  {
          ProcessValueChanged(NumeratorDictionary.Attributes.AutomaticNumerators.Tag, _FirstCheckedValue, _AutomaticUpdate.Checked);
          // When the flag differs from its loaded value, the picker's current date is also passed
          // on. Turning updating on therefore reports a date even if the picker is never touched.
          if (_FirstCheckedValue.Equals(this._AutomaticUpdate.Checked) == false)
          {
              ProcessDateTimeValueChanged(_DateStartUpdateNumerators, NumeratorDictionary.Attributes.DateUpdateNumerators.Tag);
          }
		    _UpdateControls();
	  }

	  private void _DateStartUpdateNumerators_ValueChanged(object sender, EventArgs e)
	  {
          // Date changes are forwarded only while automatic updating is checked.
          if (_AutomaticUpdate.Checked)
          {
              ProcessDateTimeValueChanged(_DateStartUpdateNumerators, NumeratorDictionary.Attributes.DateUpdateNumerators.Tag);
          }
	  }

	  public override void SaveCompleted()
	  {
          base.SaveCompleted();

          // After a save, the current control values become the new baseline, so this page's own
          // dirty check is false until the next edit.
          _FirstCheckedValue = this._AutomaticUpdate.Checked;
          _FirstDateTimeValue = _DateStartUpdateNumerators.Value;
	  }

	  #endregion

	  #region Переменные

	  public static string UniqueName = "ManagerUpdatingNumerators";

	  private bool _FirstCheckedValue;
	  private DateTime _FirstDateTimeValue;
	  #endregion

	  #region Свойства установки модификации данных

	  public override bool Dirty
	  {
		get
		{
                // The page is dirty if the base reports changes, or if either control differs from
                // the baseline taken at activation or at the last save.
                return base.Dirty || this._GetDirtyState();
		}
	  }

	  private bool _GetDirtyState()
	  {
            return _FirstCheckedValue.Equals(this._AutomaticUpdate.Checked) == false ||
                   _FirstDateTimeValue.Equals(this._DateStartUpdateNumerators.Value) == false;
	  }
	  #endregion

	  #region IView Members

	  protected override string[] StandardActionNamesToHide
	  {
		get
		{
		    // The standard delete action is hidden for this page.
		    return new string[]
			   {
				 StandardActionNames.ActionDeleteObject
			   };
		}
	  }

	  protected override string FormUniqueName
	  {
		get
		{
		    return ManagerUpdatingNumerators.UniqueName;
		}
	  }

	  public override Icon FormIcon
	  {
		get
		{
		    return Resources.document_time;
		}
		set
		{
		}
	  }

	  public override void Shutdown()
	  {
		// Handlers are detached before the base shutdown, so the controls no longer call into this
		// page.
		this._UnsubcribeEvents();
		base.Shutdown();
	  }
	  #endregion
    }

    /// <summary>
    /// Describes the page to the plugin host: it opens in place with normal priority, overrides no
    /// other forms, and offers the base property control actions.
    /// </summary>
    class ManagerUpdatingNUmeratorsInfo: Forms.IFormInfoOverride, Forms.IFormInfo, IExtensionContextInfo, Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.ICommandsInfo
	{
	  #region IFormInfo Members

	  public string[] OverridenFromsUniqueNames
	  {
		get
		{
		    return null;
		}
	  }

	  public Forms.FormContext Context
	  {
		get
		{
		    return Forms.FormContext.Inplace;
		}
	  }

	  public Forms.FormPriority Priority
	  {
		get
		{
		    return Forms.FormPriority.Normal;
		}
	  }
	  #endregion

	  #region IFormInfo Members
	  /// <summary>
	  /// Each call creates a new page instance.
	  /// </summary>
	  public Forms.IForm CreateInstance()
	  {
		return new ManagerUpdatingNumerators();
	  }

	  public Forms.IFormInfo Clone()
	  {
		return null;
	  }
	  #endregion

	  #region ISubsystemItem Members

	  public Image Icon
	  {
		get
		{
		    return null;
		}
	  }

	  public string UniqueName
	  {
		get
		{
		    return "ManagerUpdatingAllNumerators";
		}
	  }

	  public string Name
	  {
		get
		{
		    return Resources.SettingForUpdateNumerators;
		}
	  }

	  public string Description
	  {
		get
		{
		    return Resources.SettingForUpdateNumerators;
		}
	  }

	  public string[] CategoryNames
	  {
		get
		{
		    return new string[] { "JalmeZo.Business logic.Numerator dictionary" };
		}
	  }

	  public string[] GetCategoryAttributeNames(string categoryName)
	  {
		return null;
	  }

	  public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo[] ActionInfos
	  {
		get
		{
		    // A new array is built on every read, filled from
		    // BasePropertiesControlActions.ActionInfos.
		    System.Collections.Generic.List<Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo> list = new System.Collections.Generic.List<Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo>();
		    list.AddRange(BasePropertiesControlActions.ActionInfos);

		    return list.ToArray();
		}
	  }
	  #endregion
    }
}
