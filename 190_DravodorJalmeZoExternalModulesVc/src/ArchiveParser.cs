/*
 * Downloads one document's archive from the remote service into the temp folder as a zip and
 * unpacks it. Each file entry goes into an "AllFiles" staging folder; entry names are checked so
 * they cannot point outside that folder, and names whose full path fails a write probe are
 * shortened. The files directly in "AllFiles" are then sorted: ".p7s" files go to "Signatures",
 * "Kvytantsiia.pdf" stays where it is, and all others go to "File". The constructor only stores
 * connection data, Extract does the work through _GetArchive and _IsRelativeInsideFolder, and
 * FileFolderPath and SignsPath get their values from Extract, so read them only after it returns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Ionic.Zip;
using System.Net.Http;
using System.Net;
using Dravodor.JalmeZo.ApplicationServer;

namespace Dravodor.JalmeZo.ExternalModules.Vchasno
{
    /// <summary>
    /// Класс для распаковки полученного архива с файлами 
    /// </summary>
    internal class ArchiveParser
    {
        /// <summary>
        /// Path length at or above which a target path is probed for writability; it is also the
        /// length budget when a shortened name is built.
        /// </summary>
        private const int _MAX_PATH = 250;

        /// <summary>
        /// Builds the HTTP client, with the token, for each download request.
        /// </summary>
        private IWebRequestFactory _WebReqFactoryForSendAndDownload;

        private string _URL;
        private string _Token;
        private string _DocID;

        private string _TempFolder;

        /// <summary>
        /// Stays null until Extract sets it; Extract overwrites any value assigned through the
        /// property.
        /// </summary>
        private string _FileFolderPath = null;
        /// <summary>
        /// Путь к папке с файлом
        /// </summary>
        public string FileFolderPath
        {
            get { return _FileFolderPath; }
            set { _FileFolderPath = value; }
        }

        private string _SignsPath = null;
        /// <summary>
        /// Путь к папке с подписями
        /// </summary>
        public string SignsPath
        {
            get { return _SignsPath; }
            set { _SignsPath = value; }
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="webReqFactoryForSendAndDownload">Фабрика для создания http-клиентов</param>
        /// <param name="url">URL-адрес подразделения</param>
        /// <param name="token">Токен</param>
        /// <param name="docID">Идентификатор документа</param>
        /// <param name="tempFolder">Путь к временному каталогу</param>
        public ArchiveParser(IWebRequestFactory webReqFactoryForSendAndDownload, string url, string token, string docID, string tempFolder)
        {
            _WebReqFactoryForSendAndDownload = webReqFactoryForSendAndDownload;
            _URL = url;
            _Token = token;
            _DocID = docID;
            _TempFolder = tempFolder;
        }

        /// <summary>
        /// Распаковка архива с последующим разбором
        /// </summary>
        public void Extract()
        {
            // The download runs before any folder is created, so a failed request throws a
            // JalmeZoException and leaves no staging folders behind.
            string archiveFileName = _GetArchive(_URL, _Token, _DocID, _TempFolder);

            // Staging folder that every entry is extracted into before the files are sorted.
            string filesInArchiveFolderPath = Path.Combine(_TempFolder, "AllFiles");
            Directory.CreateDirectory(filesInArchiveFolderPath);

            _FileFolderPath = Path.Combine(_TempFolder, "File");
            Directory.CreateDirectory(_FileFolderPath);
            _SignsPath = Path.Combine(_TempFolder, "Signatures");
            Directory.CreateDirectory(_SignsPath);

            using (ZipFile extractedZipFile = new ZipFile(archiveFileName))
            {
                foreach (ZipEntry en in extractedZipFile)
                {
                    // Directory entries are skipped; the folders they describe are created later
                    // from the file paths of their entries.
                    if (en.IsDirectory)
                    {
                        continue;
                    }
                    string filenameInArchive = en.FileName;
                    // The first bad name aborts the whole Extract with an ApplicationException,
                    // and files already extracted stay on disk.
                    if (!_IsRelativeInsideFolder(filenameInArchive))
                    {
                        throw new ApplicationException("Invalid file name in archive:" + filenameInArchive);
                    }
                    string filePathInTempFolder = Path.Combine(filesInArchiveFolderPath, filenameInArchive);

                    // A long path is probed by writing one byte and deleting it. If the probe
                    // succeeds, the original path is kept. An IOException, including
                    // PathTooLongException, switches to a shortened name, and other exceptions
                    // propagate.
                    if (filePathInTempFolder.Length >= _MAX_PATH)
                    {
                        try
                        {
                            File.WriteAllBytes(filePathInTempFolder, new byte[1]);
                            File.Delete(filePathInTempFolder);
                        }
                        catch (IOException)
                        {
                            string filenameExtension = Path.GetExtension(filenameInArchive);
                            // Only the file name part is kept, so the entry's subfolders are
                            // dropped and the shortened file lands directly in "AllFiles", where
                            // the sorting step will find it.
                            string filenameWithoutExt = Path.GetFileNameWithoutExtension(filenameInArchive);

                            // A GUID without its dashes gives 32 uppercase hex characters, which
                            // keeps the shortened names distinct.
                            string addition = Guid.NewGuid().ToString().Replace("-", string.Empty).ToUpper();

                            // Example: a 150-character folder path, 32 characters of GUID and the
                            // extension ".pdf" (4) leave 250 - 150 - 32 - 4 = 64 characters of the
                            // original base name.
                            int availableLengthForFilenameInArchive = _MAX_PATH - filesInArchiveFolderPath.Length - addition.Length - filenameExtension.Length;
                            // The value is negative when the folder path alone leaves no room for
                            // the GUID and the extension.
                            if (availableLengthForFilenameInArchive < 0)
                            {
                                throw new ApplicationException("Too long filesInArchiveFolderPath path:" + filesInArchiveFolderPath);
                            }

                            string newFilenameInArchive = filenameWithoutExt.Substring(0, availableLengthForFilenameInArchive) + addition + filenameExtension;
                            filePathInTempFolder = Path.Combine(filesInArchiveFolderPath, newFilenameInArchive);
                        }
                    }

                    // Creates the intermediate folders of nested entries, because directory
                    // entries were skipped.
                    Directory.CreateDirectory(Path.GetDirectoryName(filePathInTempFolder));
                    // File.Create overwrites, so if two entries map to the same path, the later
                    // one wins.
                    using (FileStream fileStreamInTempFolder = File.Create(filePathInTempFolder))
                    {
                        en.Extract(fileStreamInTempFolder);
                        fileStreamInTempFolder.Flush();
                    }
                }
            }

            // Directory.GetFiles is not recursive, so only top-level files are sorted and files in
            // subfolders of "AllFiles" stay there.
            string[] fileNames = Directory.GetFiles(filesInArchiveFolderPath);
            if (fileNames != null && fileNames.Length != 0)
            {
                for (int count = 0; count < fileNames.Length; count++)
                {
                    string filename = Path.GetFileName(fileNames[count]);

                    // This is an exact, case-sensitive match, so the receipt file is neither moved
                    // to "File" nor to "Signatures" and remains in "AllFiles".
                    if (filename.CompareTo("Kvytantsiia.pdf") != 0)
                    {
                        // The extension test ignores case, so both "a.P7S" and "a.p7s" go to
                        // "Signatures". File.Move throws if the destination already holds a file
                        // with that name.
                        if (filename.EndsWith(".p7s", StringComparison.CurrentCultureIgnoreCase))
                        {
                            File.Move(fileNames[count], Path.Combine(_SignsPath, filename));
                        }
                        else
                        {
                            File.Move(fileNames[count], Path.Combine(_FileFolderPath, filename));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Проверка, что имя файла в архиве указывает внутрь папки распаковки
        /// </summary>
        /// <param name="filenameInArchive">Имя файла в архиве</param>
        /// <returns>Да/Нет</returns>
        private static bool _IsRelativeInsideFolder(string filenameInArchive)
        {
            // Null, empty and rooted names such as "C:\x" or "/x" are rejected outright.
            if (string.IsNullOrEmpty(filenameInArchive) || Path.IsPathRooted(filenameInArchive))
            {
                return false;
            }
            // Both separator styles are split, so "a\..\b" is caught as well as "a/../b". Only a
            // whole ".." segment fails, so a name like "a..b" passes.
            foreach (string segment in filenameInArchive.Split('/', '\\'))
            {
                if (segment == "..")
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Получить архив из внешней системы Вчасно
        /// </summary>
        /// <param name="url">URL-адрес подразделения</param>
        /// <param name="token">Токен</param>
        /// <param name="docID">Идентификатор документа</param>
        /// <param name="tempFolder">Путь к временному каталогу</param>
        /// <returns>Имя архива</returns>
        private string _GetArchive(string url, string token, string docID, string tempFolder)
        {
            string archivePath = string.Empty;
            HttpResponseMessage responseMessage = null;

            // /api/v2/documents/{id}/archive
            var builder = new UriBuilder(string.Format("{0}/api/v2/documents/{1}/archive?with_instruction=0&with_xml_preview=0", url, docID));
            var client = _WebReqFactoryForSendAndDownload.CreateHttpClient(token, false, TimeSpan.Zero);
            // The call blocks on .Result, so a transport failure surfaces as an AggregateException
            // rather than as a JalmeZoException.
            responseMessage = client.GetAsync(builder.Uri).Result;

            // Only 200 OK counts as success; every other status is handled as an error below.
            if (responseMessage.StatusCode == HttpStatusCode.OK)
            {
                // получение архива
                archivePath = Path.Combine(tempFolder, string.Format("{0}.zip", docID));
                // The response body is written to "{docID}.zip" in the temp folder, and that path
                // is returned to Extract.
                using (var stream = responseMessage.Content.ReadAsStreamAsync().Result)
                {
                    using (var fileStream = File.OpenWrite(archivePath))
                    {
                        stream.CopyTo(fileStream);
                    }
                }
                return archivePath;
            }

            // Архив не получен
            ErrorResult errorResult = Newtonsoft.Json.JsonConvert.DeserializeObject<ErrorResult>(responseMessage.Content.ReadAsStringAsync().Result);
            // The body is parsed as a JSON ErrorResult, and its reason is used when present. An
            // empty body yields null and falls back to the HTTP reason phrase, while a body that
            // is not JSON makes DeserializeObject throw instead.
            if (errorResult != null && !string.IsNullOrEmpty(errorResult.reason))
            {
                throw new JalmeZoException(string.Format(Resource.GettingArchiveError, docID, (int)responseMessage.StatusCode, errorResult.reason));
            }
            else
            {
                throw new JalmeZoException(string.Format(Resource.GettingArchiveError, docID, (int)responseMessage.StatusCode, responseMessage.ReasonPhrase));
            }
        }
    }
}
