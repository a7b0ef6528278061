using System;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces
{
    /// <summary>
    /// Import request: the user, the source object with the archive, and the destination folders;
    /// each setter records its field in Fields.
    /// </summary>
    [System.Serializable]
    public class ImportInfo
    {
       /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="userOID">Пользователь от имени которого запускается импорт</param>
        /// <param name="folderPathes">Папки в которые производится импорт</param>
        /// <param name="sourceObjectOID">OID объекта в котором храниться ZIP архив с содержимым ZIP'а первого архива</param>
        public ImportInfo(DS.OID userOID, DS.OID sourceObjectOID, params string[] folderPathes)
        {
            // Assigning through the properties sets all three flags, even when the values are null
            // or unspecified.
            UserOID = userOID;
            // With no paths passed, params gives an empty array, not null, and the flag is still
            // set.
            FolderPaths = folderPathes;
            SourceObjectOID = sourceObjectOID;
        }
        /// <summary>
        /// Поля значения которых определены
        /// </summary>
        public ImportInfoFields Fields
        {
            get
            {
                return this._Fields;
            }
            set
            {
                // Overwrites every flag; setting Fields after the properties can clear flags of
                // values that remain stored.
                this._Fields = value;
            }
        }
        /// <summary>
        /// Пути к папкам назначения
        /// </summary>
        public string[] FolderPaths
        {
            get
            {
                return this._FolderPaths;
            }
            set
            {
                // The flag means the value was assigned, not that it is non-null.
                this._Fields |= ImportInfoFields.FolderPaths;
                this._FolderPaths = value;
            }
        }
        /// <summary>
        /// OID пользователя от имени которого запускается импорт
        /// </summary>
        public DS.OID UserOID
        {
            get
            {
                return this._UserOID;
            }
            set
            {
                this._Fields |= ImportInfoFields.UserOID;
                this._UserOID = value;
            }
        }
        /// <summary>
        /// OID объекта в котором храниться ZIP архив с содержимым ZIP'а первого архива
        /// </summary>
        public DS.OID SourceObjectOID
        {
            get
            {
                return this._SourceObjectOID;
            }
            set
            {
                this._Fields |= ImportInfoFields.SourceObjectOID;
                this._SourceObjectOID = value;
            }
        }
                #region Protected Fields

        protected DS.OID _UserOID;
        protected DS.OID _SourceObjectOID;
        protected string[] _FolderPaths;
        protected ImportInfoFields _Fields;

        #endregion
    }
}
