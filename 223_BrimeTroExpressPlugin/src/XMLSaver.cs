/*
 * Packs an outgoing header and its attachments into a single XML file. The header is serialized
 * into a folder created for the message ID and time. A memory loader in upload-from-disk mode is
 * then given every file path and processed. The serialized header is deleted afterwards, and the
 * path returned is that of the loader's result file.
 */
#region

using System;
using System.IO;
using System.Runtime.InteropServices;
using Dravodor.JalmeZo.ExternalModules.EDMS.SEV.HeaderLoader;

#endregion

namespace BrimeTro.Express.Plugin {
    using Header = Dravodor.JalmeZo.ExternalModules.EDMS.SEV.Header;

    /// <summary>Сохранение XML-документа</summary>
    [ComVisible(false)]
    internal class XMLSaver {
        /// <summary>
        /// Сохранить документ
        /// </summary>
        /// <param name="msg">ЭСЭД-сообщение</param>
        /// <param name="files">Присоединённые к документу файлы</param>
        /// <returns>XML документ</returns>
        public string SaveToFile(Header msg, DocumentFile[] files) {
            // Null and empty arrays both throw ArgumentException, before anything is written to
            // disk.
            if (files == null || files.Length == 0) {
                throw new ArgumentException("Files must be specifed", "files");
            }

            var documentCacheFolderOutgoing = new DocumentCacheFolderOutgoing();
            var folder = documentCacheFolderOutgoing.CreateFolder(msg.msg_id, msg.time);
            var xmlFileName = string.Format("document.{0}.xml", msg.msg_id);
            var filePath = Path.Combine(folder, xmlFileName);
            msg.Serialize(filePath);

            var loader = new HeaderEcoMemoryLoader(filePath) { UploadFilesFromDiskMode = true };

            foreach (var file in files) {
                // Files are passed by full path in array order; the loader reads them from disk
                // during Process.
                loader.AddFilePathInfo(file.FullFileName);
            }

            loader.Process();

            File.Delete(filePath); //удаляем сразу, чтыб не путался
            return loader.ResultXMLFileName;
        }
    }
}
