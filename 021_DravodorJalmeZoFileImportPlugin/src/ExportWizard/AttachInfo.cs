/*
 * Carries one attachment's object ID, file name and last-modification time, which
 * ExportToFileHelper.SaveAttachmentToFile reads when writing that attachment to disk.
 */
using System;

namespace Dravodor.JalmeZo.FileImport.Plugin.ExportWizard
{
  public class AttachInfo
  {
    public AttachInfo(DS.OID id, string fileName, DateTime modificationTime)
    {
      ID = id;
      FileName = fileName;
      ModificationTime = modificationTime;
    }

    public DS.OID ID { get; protected set; }

    public string FileName { get; protected set; }

    public DateTime ModificationTime { get; protected set; }
  }
}
