using System;

namespace Dravodor.JalmeZo.ExternalModules.DigitalSignature.Import.FileRealName
{
    /// <summary>
    /// Вырабатывает имя файла на основании имени загруженной подписи
    /// </summary>
    internal class FileRealNameComposer : IFileRealNameComposer
    {
        /// <summary>
        /// Расширение p7s
        /// </summary>
        private const string _P7S_EXT = ".p7s";

        #region constructor
        public FileRealNameComposer()
        {
        }
        #endregion

        /// <summary>
        /// Вырабатывает имя файла на основании имени загруженной подписи
        /// </summary>
        /// <param name="fileName">Имя загруженного файла</param>
        /// <returns>Имя файла, которое должно содержаться в схеме документооборота</returns>
        /// <remarks>
        /// Если имя оканчивается на .p7s, это расширение отбрасывается, иначе имя возвращается без изменений.
        /// </remarks>
        public string ComposeFileName(string fileName)
        {
            // The extension compare ignores case, so ".P7S" is stripped too; any other extension
            // leaves the name unchanged.
            if (String.Compare(System.IO.Path.GetExtension(fileName), _P7S_EXT, true) != 0)
                return fileName;

            // Only the last extension is removed: "act.pdf.p7s" gives "act.pdf".
            string requiredFileName = System.IO.Path.GetFileNameWithoutExtension(fileName);

            return requiredFileName;
        }
    }

}
