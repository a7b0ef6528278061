using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Utils;
using System;

namespace Dravodor.JalmeZo.ExternalModules.DigitalSignature.Import.FindFile
{
    /// <summary>Поиск файла</summary>
    internal class FileSearch : IFileSearch
    {
        /// <summary>Доступ к объектной модели базы данных</summary>
        private IObjectDataManager _Obj;

        /// <summary>Конструктор</summary>
        /// <param name="obj">Доступ к объектной базе данных</param>
        public FileSearch(IObjectDataManager obj)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");

            this._Obj = obj;
        }

        #region IFileSearch Members

        /// <summary>Поиск файлов с заданным именем в заданном документе</summary>
        /// <param name="documentID">ID объекта обьектной базы данных, в котором осуществляется поиск</param>
        /// <param name="fileName"> имя файла</param>
        public OID[] FindFiles(OID documentID, string fileName)
        {
            // Matching is by exact equality on the long file name, so the caller must pass the
            // name as stored.
            PropertyRestrictionHelper nameRestrictionH = new PropertyRestrictionHelper(Attachment.PR_ATTACH_LONG_FILENAME, fileName, DS.relopEQ.ConstVal);
            TableRestrictionHelper tblRestrictionH = new TableRestrictionHelper(DS.resAND.ConstVal, new IRestrictionHelper[] { nameRestrictionH });

            // Only the direct attachments of the given document are searched; several matches are
            // all returned, and none gives whatever the data manager returns for no hits.
            OID[] foundOIDs = _Obj.GetChildren(new OID[] { documentID }, new TPropertyTag[] { Message.PR_MESSAGE_ATTACHMENTS }, tblRestrictionH, true, true);

            return foundOIDs;
        }

        #endregion
    }
}
