/*
 * Describes the classification-reports-by-type form to the plugin host: it opens in place with
 * normal priority, creates a new ClassificationReportsByType for each instance, and is identified
 * by that type's full name. Name and Description read the same resource string, while Clone, Icon
 * and GetCategoryAttributeNames return null. The action list is the base properties-control
 * actions followed by a generate-report action and a save-report action, both placed under the
 * File menu.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.EDMS.Reporting.Plugin.ReportOnControl;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.ClassificationReportsByType
{
  public class ClassificationReportsByTypeInfo: IFormInfo
  {            public FormContext Context { get { return global::Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.FormContext.Inplace; } }
    public FormPriority Priority { get { return global::Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.FormPriority.Normal; } }
    public IForm CreateInstance() { return new ClassificationReportsByType(); }
    public IFormInfo Clone() { return null; }
    public Image Icon { get { return null; } }
    public string UniqueName { get { return typeof(ClassificationReportsByType).FullName; } }
    public string Name { get { return Resource.ClassificationReportsByTypeDescription; } }
    public string Description { get { return Resource.ClassificationReportsByTypeDescription; } }
    public string[] CategoryNames
    {
      get
      {
        // The form is listed under one category, given as a fixed string rather than a resource.
        return new string[]
          {
            "JalmeZo.EDMS.Reporting.Classification reports by type",
          };
      }
    }

    public string[] GetCategoryAttributeNames(string categoryName)
    {
      return null;
    }

    public IActionInfo[] ActionInfos
    {
      get
      {
        List<IActionInfo> list = new List<IActionInfo>();
        // The base actions go in first, so the two report actions come after them in the returned
        // array.
        list.AddRange(BasePropertiesControlActions.ActionInfos);

        // The generate and save actions differ only in name, texts, image and two numeric
        // arguments (20 and 1 here, 21 and 2 below); the names come from constants on the form so
        // the form can match the actions it handles.
        ActionInfo gen = new ActionInfo(ClassificationReportsByType.ActionGenerateReportName,
                                        Resource.ActionGenerateReport_Description, Resource.ActionGenerateReport_Description,
                                        ReportOnControl.Resource.document_gear,
                                        20, ToolStripItemDisplayStyle.ImageAndText, true,
                                        StandardMenuNames.MenuItemFile, null, false, Shortcut.None, 1);


        ActionInfo save = new ActionInfo(ClassificationReportsByType.ActionSaveReportName,
                                        Resource.ActionSaveReportDesciption, Resource.ActionSaveReportDesciption,
                                        ReportOnControl.Resource.save_report,
                                        21, ToolStripItemDisplayStyle.ImageAndText, true,
                                        StandardMenuNames.MenuItemFile, null, false, Shortcut.None, 2);
        list.Add(gen);
        list.Add(save);
        // A new array is built on every read of the property.
        return list.ToArray();
      }
    }
  }
}
