using System;
using System.Collections.Generic;
using System.IO;

namespace Dravodor.JalmeZo.QRCodes.Plugin.Data.FileNameCompose
{
    /// <summary>
    /// Makes a name not present in a given set by appending " (n)" to the base name.
    /// </summary>
    public class UniqFileNameComposer : IUniqFileNameComposer
    {

        public UniqFileNameComposer()
        {
        }

        /// <summary>
        /// Получить правильное имя файла, если файл находится в Dictionary<string, object> existingFiles.
        /// При этом добавляет к названию файла индекс со скобками,если такой же файл уже есть в списке.
        /// </summary>
        /// <param name="existingFiles">Имена уже существующих файлов</param>
        /// <param name="fileName">Имя файла, по которому проверяется уникальность</param>
        /// <returns>Уникальное для списка имя файла</returns>
        public string GetUniqueFileName(Dictionary<string, object> existingFiles, string fileName)
        {
            if (existingFiles == null)
                throw new ArgumentNullException("existingFiles");

            if (string.IsNullOrEmpty(fileName))
                throw new ArgumentNullException("fileName");

            // Lookup uses the dictionary's own comparer, so case rules depend on how the caller
            // built it.
            if (!existingFiles.ContainsKey(fileName))
                return fileName;

            //Correcting name of file with the same name (add index in brackets)
            string ext = Path.GetExtension(fileName);
            string fileNameWithoutExt = Path.GetFileNameWithoutExtension(fileName);
            // Tries " (1)" through " (10)": "a.pdf" becomes "a (1).pdf", then "a (2).pdf" and so
            // on.
            for (int i = 0; i < 10; i++)
            {
                int iOneBased = i + (int)1;
                string newFileName = (fileNameWithoutExt + string.Format(" ({0})", iOneBased) + ext);
                if (!existingFiles.ContainsKey(newFileName))
                    return newFileName;
            }

            // After ten taken slots, a 32 hex digit GUID is appended instead, giving "a
            // 3f2c....pdf" without probing further.
            string guid = System.Guid.NewGuid().ToString().Replace("-", string.Empty);
            return (fileNameWithoutExt + " " + guid + ext);
        }
    }
}
