using System;
using System.Linq;
using System.Windows.Forms;
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

namespace Dravodor.JalmeZo.ObjectModel.Data.Reporting
{
  /// <summary>
  /// Tells how many templates the source provides.
  /// </summary>
  public enum TempleateCount
  {
    One,
    None,
    MoreThanOne
  }

  /// <summary>
  /// If provided choose template source has many templates, choose template form can provide a way to choose a specific template
  /// </summary>
  public interface IReportChooseFrom
  {
    /// <summary>
    /// if source is from library or dictionary
    /// </summary>
    void Initialize(IObjectHolder templatesSource);

    /// <summary>
    /// Form in which the template can be choosen
    /// </summary>
    Form ChooseForm { get; }

    /// <summary>
    /// If not choose template - return OID.Null
    /// </summary>
    OID SelectedTemplateOID { get; }
    /// <summary>
    /// Identifies the chosen template in ways other than OID.
    /// </summary>
    Guid SelectedTemplateGUID { get; }
    TempleateCount TempleateCount { get; }
    string SelectedTemplatePath { get; }
  }
}
