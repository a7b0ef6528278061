/*
 * Bit flags recording what a document check found; several problems can be combined in one value.
 */
using System;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.ExportImportDocumentXML
{
  [Flags]
  public enum DocumentCheckResult
  {
    /// <summary>
    /// Success is zero, so HasFlag(Success) is true for every value; only equality with zero shows
    /// that no flag is set.
    /// </summary>
    Success = 0x00000000,
    Error = 0x00000001,
    DigitalSignaturesNotFoundForSomeFiles = 0x00000002,
    UnsupportedDocumentType = 0x00000004,
    SomeFieldsNotSpecified = 0x00000008
  }
}
