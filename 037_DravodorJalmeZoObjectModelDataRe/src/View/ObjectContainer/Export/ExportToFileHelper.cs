/*
 * Saves a message, exported as EML, or an attachment's body to a file in a given directory. Each
 * save first creates the directory if needed. It then picks a path that does not yet exist by
 * adding "(n)" before the extension, and copies the source stream into a newly created file. When
 * no free name is found, the save does nothing.
 */
using System.IO;

using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.Export
{
    public static class ExportToFileHelper
    {
        /// <summary>
        /// fileName must already be a valid file name. This method only avoids collisions with
        /// existing files.
        /// </summary>
        public static void SaveMessageToEMLFile(IJalmeZoSession jalmeZoSession, DS.OID messageOID, string fileName, string directoryPath)
        {
            _ValidateFolder(directoryPath);
            string validPath = _GetValidPath(directoryPath, fileName);
            // An empty path means every candidate name is taken, so nothing is exported and no
            // error is raised.
            if (string.IsNullOrEmpty(validPath)) return;
            // The exported stream and the file stream are disposed by nested using blocks, even if
            // the copy throws.
            using (Stream fileStream = StreamAccessOptimizer.WrapStream(jalmeZoSession.Session.MessagingManager.ImportExport.ExportToEML(messageOID)))
            {
                using (FileStream emlStream = File.Create(validPath))
                {
                    Dravodor.JalmeZo.ApplicationServer.Converters.StreamCopy.Perform(fileStream, emlStream, 512 * 1024);
                }
            }
        }
        public static void SaveAttachmentToFile(IJalmeZoSession jalmeZoSession, DS.OID attachmentOID, string fileName, string directoryPath)
        {
            _ValidateFolder(directoryPath);
            string validPath = _GetValidPath(directoryPath, fileName);
            if (string.IsNullOrEmpty(validPath)) return;
            using (IObjectHolder attachment = jalmeZoSession.OpenObject(attachmentOID))
            {
                // An attachment with no Body value produces no file.
                if (!attachment[AttachedFile.Attributes.Body.Tag].Exists) return;
                using (Stream attachmentStream = attachment[AttachedFile.Attributes.Body.Tag].OpenStream(BinaryStreamAccessMode.Read, true))
                {
                    using (FileStream fileStream = File.Create(validPath))
                    {
                        Dravodor.JalmeZo.ApplicationServer.Converters.StreamCopy.Perform(attachmentStream, fileStream, 512 * 1024);
                    }
                }
            }
        }
        private static void _ValidateFolder(string directoryPath)
        {
            if (!Directory.Exists(directoryPath)) Directory.CreateDirectory(directoryPath);
        }
        /// <summary>
        /// Returns the plain combined path if it is free. Otherwise it tries numbered variants: for
        /// "a.eml" it tries "a(1).eml" through "a(9999).eml".
        /// </summary>
        private static string _GetValidPath(string directoryPath, string fileName)
        {
            string successPath = Path.Combine(directoryPath, fileName);
            if (!File.Exists(successPath)) return successPath;
            string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(fileName);
            string extension = Path.GetExtension(fileName);
            for (int i = 1; i < 10000; i++)
            {
                string currentFileName = string.Format("{0}({1}){2}", fileNameWithoutExtension, i, extension);
                string currentPath = Path.Combine(directoryPath, currentFileName);
                if (!File.Exists(currentPath)) return currentPath;
            }
            // An empty string tells the callers that all 10000 candidates exist.
            return string.Empty;
        }
    }
}
