/*
 * Defines the report form control and the description the host uses to list and create it.
 * ExecutionControlDocumentsFormInfo returns the form's UniqueName as its extension key and reports
 * an in-place context with normal priority. It names the document card in-place form as the one it
 * overrides, and CreateInstance builds a new form on each call. Its ActionInfos builds the toolbar
 * entries whose names ExecutionControlDocumentsForm.ActionPerform dispatches on.
 */
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.EDMS.Reporting.Plugin.BaseReportForm;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Document.Attributes;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard;
using EDMSPropertyTags = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_Task;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.ExecutionControlDocuments
{
  [System.ComponentModel.ToolboxItem(false)]
  [System.ComponentModel.Browsable(false)]
  public partial class ExecutionControlDocumentsForm : Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BasePropertiesControl
  {
    /// <summary>
    /// The key is the type's full name, so renaming the class or its namespace changes the name the
    /// info class reports.
    /// </summary>
    public static readonly string UniqueName = typeof(Dravodor.JalmeZo.EDMS.Reporting.Plugin.ExecutionControlDocuments.ExecutionControlDocumentsForm).FullName;

    public ExecutionControlDocumentsForm()
    {
      // Layout is built first, so the period control already exists when the shared font is
      // applied to the form.
      InitializeComponent();

      FontApplier.ApplyFont(this);

    }
  }

  public class ExecutionControlDocumentsFormInfo : Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IFormInfoOverride
  {
    #region IFormInfo Members

    public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.FormContext Context
    {
      get { return Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.FormContext.Inplace; }
    }

    public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.FormPriority Priority
    {
      get { return Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.FormPriority.Normal; }
    }

    public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IForm CreateInstance()
    {
      return new Dravodor.JalmeZo.EDMS.Reporting.Plugin.ExecutionControlDocuments.ExecutionControlDocumentsForm();
    }

    public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IFormInfo Clone()
    {
      return null;
    }

    #endregion

    #region IExtensionContextInfo Members

    public System.Drawing.Image Icon
    {
      get { return null; }
    }

    /// <summary>
    /// Implemented explicitly, so this key is reachable only through IExtensionContextInfo, and it
    /// always equals the form's UniqueName.
    /// </summary>
    string Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.IExtensionContextInfo.UniqueName
    {
      get { return Dravodor.JalmeZo.EDMS.Reporting.Plugin.ExecutionControlDocuments.ExecutionControlDocumentsForm.UniqueName; }
    }

    public string Name
    {
      // Name and Description both return the same resource text.
      get { return Resources.ExecutionControlDocumentsFormName; }
    }

    public string Description
    {
      get { return Resources.ExecutionControlDocumentsFormName; }
    }

    public string[] CategoryNames
    {
      // A single fixed category string; GetCategoryAttributeNames returns null for every category.
      get { return new[] { "JalmeZo.EDMS.Reporting.Custom script report" }; }
    }

    public string[] GetCategoryAttributeNames(string categoryName)
    {
      return null;
    }

    public string[] OverridenFromsUniqueNames
    {
      // A new one-element array on each read, holding the document card in-place form name that
      // IFormInfoOverride asks for.
      get { return new string[] { FormNames.DocumentCardInplaceForm }; }
    }
    #endregion

    #region ICommandsInfo Members

    public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo[] ActionInfos
    {
      // Builds a fresh list on each read: the base control's standard actions first, then select
      // document types, select employees and generate report under the File menu, with the values
      // 1, 2 and 3 in both numeric positions in turn.
      get
      {
        var list = new List<Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo>();
        list.AddRange(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BasePropertiesControlActions.ActionInfos);

        // The unique names come from the form's static fields, which is what lets ActionPerform
        // recognise each action.
        var selectDocTypes = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.ActionInfo(
          ExecutionControlDocumentsForm.ActionSelectDocTypesName, Resources.SelectDocTypesText, Resources.SelectDocTypesText,
          Resources.image_DocumentOK, 1, System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText, true, ObjectModel.DataRepresentation.Plugins.StandardMenuNames.MenuItemFile, null, false, System.Windows.Forms.Shortcut.None, 1);
        list.Add(selectDocTypes);

        var selectEmployees = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.ActionInfo(
          ExecutionControlDocumentsForm.ActionSelectEmployeesName, Resources.SelectEmployeesText, Resources.SelectEmployeesText,
          Resources.image_UsersPreferences, 2, System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText, true, ObjectModel.DataRepresentation.Plugins.StandardMenuNames.MenuItemFile, null, false, System.Windows.Forms.Shortcut.None, 2);
        list.Add(selectEmployees);

        // Unlike the two selection actions, this one takes its text and image from Resource rather
        // than Resources.
        var generateReport = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.ActionInfo(
          ExecutionControlDocumentsForm.ActionGenerateReportName, Dravodor.JalmeZo.EDMS.Reporting.Plugin.Resource.ActionGenerateReport_Description,
          Dravodor.JalmeZo.EDMS.Reporting.Plugin.Resource.ActionGenerateReport_Description, Resource.ImageBuildReport, 3, System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText, true, ObjectModel.DataRepresentation.Plugins.StandardMenuNames.MenuItemFile, null, false, System.Windows.Forms.Shortcut.None, 3);
        list.Add(generateReport);

        return list.ToArray();
      }
    }
    #endregion
  }
}
