/*
 * Registers the period report with the plugin host as an in-place form of normal priority in a
 * single category. Its unique name is the form type's full name, it creates a new form per
 * request, and it exposes the shared base report actions.
 */
using Dravodor.JalmeZo.EDMS.Reporting.Plugin.BaseReport2;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using System.Collections.Generic;
using System.Drawing;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.ExecutorsStatisticsByPeriod
{
  public class ExecutorsStatisticsByPeriodInfo : IFormInfo, IExtensionContextInfo, ICommandsInfo
  {
    public FormContext Context => FormContext.Inplace;

    public FormPriority Priority => FormPriority.Normal;

    public IForm CreateInstance() => (IForm) new Dravodor.JalmeZo.EDMS.Reporting.Plugin.ExecutorsStatisticsByPeriod.ExecutorsStatisticsByPeriod();

    public IFormInfo Clone() => (IFormInfo) null;

    public Image Icon => (Image) null;

    /// <summary>
    /// Derived from the type, so renaming or moving the form class changes the registered identity.
    /// </summary>
    public string UniqueName => typeof (Dravodor.JalmeZo.EDMS.Reporting.Plugin.ExecutorsStatisticsByPeriod.ExecutorsStatisticsByPeriod).FullName;

    public string Name => Resource.Description;

    public string Description => Resource.Description;

    public string[] CategoryNames => new string[1]
    {
      "JalmeZo.EDMS.Reporting.Executors statistics by period"
    };

    public string[] GetCategoryAttributeNames(string categoryName) => (string[]) null;

    public IActionInfo[] ActionInfos
    {
      get
      {
        // Each get copies the shared base action list into a fresh array, so callers cannot change
        // the source list through it.
        List<IActionInfo> ts = new List<IActionInfo>();
        ts.AddRange((IEnumerable<IActionInfo>) BaseReport2Actions.ActionInfos);
        return ts.ToArray();
      }
    }
  }
}
