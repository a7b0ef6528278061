/*
 * Writes exported items to disk: either a message's EML content fetched from the session, or an
 * attachment's stored body. Both public methods first create the target directory if it is
 * missing. They then pick a free file name through _GetValidPath and skip the item when none is
 * found. Finally they copy the data with StreamCopy, passing a 524288-byte (512 KB) size.
 */
using System;
using System.IO;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.FileImport.Plugin.ExportWizard
{
  public static class ExportToFileHelper
  {
    public static void SaveMessageToEMLFile(IJalmeZoSession jalmeZoSession, DS.OID messageOID,
      string fileName, string directoryPath)
    {
      _ValidateFolder(directoryPath);

      // An empty result means the name and all its numbered variants are taken, and the message is
      // then skipped without an error.
      string filePath = _GetValidPath(directoryPath, fileName);

      if (string.IsNullOrEmpty(filePath))
      {
        return;
      }

      // The EML stream is opened once and used by both the normal write and the shorter-name retry
      // in the catch block.
      using (Stream content = jalmeZoSession.MessagingManager.ImportExport.ExportToEML(messageOID).WrapStream())
      {
        try
        {
          using (FileStream destination = File.Create(filePath))
          {
            StreamCopy.Perform(content, destination, 524288);
          }
        }
        catch(PathTooLongException)
        {
          //Если слишком длинный путь, то делаем имя короче, но так чтобы не повтоерялись имена.
          string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(filePath);
          // Keeps at most the first 200 characters before the extension, so a 300-character
          // subject becomes its first 200 characters plus ".eml". _GetValidPath then runs again,
          // so the shortened name still gets a numbered suffix if it is taken.
          fileNameWithoutExtension = fileNameWithoutExtension.Substring(0, Math.Min(200, fileNameWithoutExtension.Length));

          string extension = Path.GetExtension(filePath);
          filePath = _GetValidPath(directoryPath, fileNameWithoutExtension + extension);

          if (string.IsNullOrEmpty(filePath))
          {
            return;
          }


          using (FileStream destination = File.Create(filePath))
          {
            StreamCopy.Perform(content, destination, 524288);
          }
        }
      }
    }

    public static void SaveAttachmentToFile(IJalmeZoSession jalmeZoSession, AttachInfo attach,
      string directoryPath)
    {
      _ValidateFolder(directoryPath);

      // The attachment name is sanitized here, whereas message names arrive already cleaned by the
      // caller.
      string filePath = _GetValidPath(directoryPath, _ToFileName(attach.FileName));

      if (string.IsNullOrEmpty(filePath))
      {
        return;
      }

      using (var attachment = jalmeZoSession.OpenObject(attach.ID))
      {
        // An attachment without a Body value produces no file, although the directory may already
        // have been created above.
        if (!attachment[AttachedFile.Attributes.Body.Tag].Exists)
        {
          return;
        }

        using (Stream stream = attachment[AttachedFile.Attributes.Body.Tag].OpenStream(BinaryStreamAccessMode.Read, true))
        using (FileStream destination = File.Create(filePath))
        {
          StreamCopy.Perform(stream, destination, 524288);
        }

        // DateTime.MinValue stands for an unknown time, and in that case the file keeps the time
        // it was written.
        if (attach.ModificationTime != DateTime.MinValue)
        {
          File.SetLastWriteTime(filePath, attach.ModificationTime);
        }
      }
    }

    private static string _ToFileName(string fileName)
    {
      foreach (char c in Path.GetInvalidFileNameChars())
      {
        fileName = fileName.Replace(c, '_');
      }
      return fileName;
    }

    private static void _ValidateFolder(string directoryPath)
    {
      if (!Directory.Exists(directoryPath))
      {
        Directory.CreateDirectory(directoryPath);
      }
    }

    /// <summary>
    /// A free plain name is used as is. Otherwise suffixes (1) to (9999) are tried in order, so if
    /// "a.eml" and "a(1).eml" exist the result is "a(2).eml". When every candidate is taken the
    /// method returns an empty string.
    /// </summary>
    private static string _GetValidPath(string directoryPath, string fileName)
    {
      string filePath = Path.Combine(directoryPath, fileName);

      if (!File.Exists(filePath))
      {
        return filePath;
      }

      string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(fileName);
      string extension = Path.GetExtension(fileName);

      for (int i = 1; i < 10000; i++)
      {
        string newFileName = string.Format("{0}({1}){2}", fileNameWithoutExtension, i, extension);
        string newFilePath = Path.Combine(directoryPath, newFileName);

        if (!File.Exists(newFilePath))
        {
          return newFilePath;
        }
      }

      return string.Empty;
    }
  }
}
