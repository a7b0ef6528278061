/*
 * Describes the 2020 citizen requests report form to the host: it opens in place at normal
 * priority, is tied to two category names and is listed as overriding the document card in-place
 * form. It also declares one action, whose name ReportForm uses to start a build and to enable or
 * disable it.
 */
using System.Collections.Generic;
using System.Drawing;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard;


namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.CitizenRequestsReport2020
{
  /// <summary>
  /// Report form info.
  /// </summary>
  public class ReportFormInfo : IFormInfoOverride, IFormInfo, IExtensionContextInfo, ICommandsInfo
  {
    #region Concsts
    public const string CATEGORY_NAME_OLD1 = "Звіти Valrivio ОДА.Звіт__Довідка_щодо_роботи_із_зверненнями_громадян_.x1114082";
    public const string CATEGORY_NAME = "JalmeZo.EDMS.Reporting.Phisical persons request.Dovidka 2020";

    /// <summary>
    /// Must equal the literal in ReportForm._UpdateControls and ActionPerform, or the action
    /// neither starts a build nor follows the busy state.
    /// </summary>
    public const string ACTION_GENERATE_REPORT = "ActionGenerateReport_CN_CitizenRequests2020";

    #endregion Concsts

    #region Properties

    #region IFormInfoOverride Members

    public FormContext Context
    {
      get { return FormContext.Inplace; }
    }

    public FormPriority Priority
    {
      get { return FormPriority.Normal; }
    }

    #endregion IFormInfoOverride Members

    #region IFormInfo Members

    #region IExtensionContextInfo Members

    public IForm CreateInstance()
    {
      // Each call creates a new form.
      return new ReportForm();
    }

    public IFormInfo Clone()
    {
      return null;
    }

    public Image Icon
    {
      get { return null; }
    }

    string IExtensionContextInfo.UniqueName
    {
      // Explicitly implemented, so it is reachable only through IExtensionContextInfo; the value
      // is ReportForm's full type name.
      get { return typeof(ReportForm).FullName; }
    }

    public string Name
    {
      get { return Resource.ReportCitizenRequests2020; }
    }

    public string Description
    {
      get { return string.Empty; }
    }

    #endregion IExtensionContextInfo Members

    #region ICategoriesInfo Members

    public string[] CategoryNames
    {
      // A new array is built on every read, with the current category name first and the older one
      // second, so both names map to this form.
      get { return new string[] { CATEGORY_NAME, CATEGORY_NAME_OLD1 }; }
    }

    public string[] GetCategoryAttributeNames(string categoryName)
    {
      return null;
    }

    #endregion ICategoriesInfo Members

    public string[] OverridenFromsUniqueNames
    {
      get
      {
        return new string[] { FormNames.DocumentCardInplaceForm };
      }
    }
    #endregion IFormInfo Members

    #region ICommandsInfo Members

    public IActionInfo[] ActionInfos
    {
      get
      {
        var actionInfos = new List<IActionInfo>();

        // The action uses the BuildReport text and image, shows both image and text, and is placed
        // under StandardMenuNames.MenuItemFile; the remaining arguments pass to ActionInfo as they
        // stand.
        ActionInfo generateAct = new ActionInfo(
          ACTION_GENERATE_REPORT,
          Resource.BuildReport,
          Resource.BuildReport,
          Resource.ImageBuildReport,
          20,
          System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText,
          true,
          StandardMenuNames.MenuItemFile,
          null, false, System.Windows.Forms.Shortcut.None, 1);

        actionInfos.Add(generateAct);

        return actionInfos.ToArray();
      }
    }

    #endregion ICommandsInfo Members

    #endregion Properties
  }
}
