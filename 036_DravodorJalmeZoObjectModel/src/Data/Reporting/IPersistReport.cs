/*
 * Describes where a report takes its data from: a source object and its container, an optional
 * container attribute or tag, a contents restriction, source report files and a file report OID.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

namespace Dravodor.JalmeZo.ObjectModel.Data.Reporting
{
  public interface IPersistReport
  {
    IObjectHolder SourceDataObject { get; set; }

    IObjectContainer SourceDataObjectContainer { get; set; }

    /// <summary>
    /// if not null override field container
    /// </summary>
    IAttributeDescriptionHolder SourceContainerAttribute { get; set; }

    string[] SourceReportFiles { get; set; }

    /// <summary>
    /// Saves the report to the given path in the named file type, reports progress through
    /// progressInfo, and returns a string.
    /// </summary>
    string SaveToFile(string path, string fileType, IProgressInfo progressInfo);

    TPropertyTag ContainerTag { get; set; }

    TableRestriction ContentsRestriction { get; set; }

    OID FileReportOID { get; set; }
  }
}
