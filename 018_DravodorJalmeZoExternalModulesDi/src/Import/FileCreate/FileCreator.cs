using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Utils;
using System;

namespace Dravodor.JalmeZo.ExternalModules.DigitalSignature.Import.FileCreate
{
    /// <summary>Создание файла</summary>
    internal class FileCreator : IFileCreator
    {
        /// <summary>Доступ к объектной модели базы данных</summary>
        private IObjectDataManager _Obj;

        /// <summary>Конструктор</summary>
        /// <param name="obj">Доступ к объектной базе данных</param>
        public FileCreator(IObjectDataManager obj)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");

            this._Obj = obj;
        }

        #region IFileCreator Members

        /// <summary>Создание файла</summary>
        /// <param name="documentID">ID объекта обьектной базы данных, в котором производится создание файла</param>
        /// <param name="fileName">Имя создаваемого файла</param>
        public OID CreateFile(OID documentID, string fileName)
        {
            // The attachment is created empty under the document; only the name is set here.
            Attach file = new Attach(fileName);

            file.CreateAttach(this._Obj, documentID, false);

            // The ID is read after CreateAttach, since that call is what creates the object in the
            // database.
            return file.ID;
        }

        #endregion
    }

}
