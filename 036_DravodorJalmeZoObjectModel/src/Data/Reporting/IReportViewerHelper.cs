/*
 * Gathers what a report run needs: mode, template OID, source object and container, container
 * attribute or tag, restriction, source files, parent form, temp path and progress sink. DoReport
 * then runs the report.
 */
using DS;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;

namespace Dravodor.JalmeZo.ObjectModel.Data.Reporting
{
  public interface IReportViewerHelper
  {
    ReportModeEnum ReportMode {get;set;}

    OID ReportTemplateOID {get;set;}

    IObjectHolder SourceDataObject {get;set;}

    IObjectContainer SourceDataObjectContainer {get;set;}

    string[] SourceReportFiles {get;set;}

    IAttributeDescriptionHolder SourceDataContainerAttribute { get; set; }

    IForm ParentForm {get;set;}

    string ReportTempPath {get;set;}

    /// <summary>
    /// Unlike SourceReportFiles, this has no setter, so callers can only read the resulting files.
    /// </summary>
    string[] ReportFiles {get;}

    IProgressInfo ProgressInfo { get; set; }

    void DoReport();

    TPropertyTag ContainerTag { get; set; }

    TableRestriction ContentsRestriction { get; set; }

    OID FileReportOID { get; set; }
  }
}
