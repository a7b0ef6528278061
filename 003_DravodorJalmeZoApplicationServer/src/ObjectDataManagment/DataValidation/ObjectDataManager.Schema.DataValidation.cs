using System;


namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DataValidation
{
    /// <summary>
    /// Данные объекта
    /// </summary>
    [Serializable]
    public class ObjectData
    {

        /// <summary>
        /// Идентификатор коллекции, в которой находится объект.
        /// OID.Undefined - для объектов на верхнем уровне иерархии
        /// </summary>   
        public readonly DS.OID ParentOID;

        /// <summary>
        /// Тэг свойства объекта отвечающего
        /// за организацию иерархии компонентов объекта.
        /// </summary>
        /// 
        public readonly DS.TPropertyTag Hierarchy;

        /// <summary>
        /// Идентификатор объекта.
        /// </summary>
        public readonly DS.OID ObjectOID;

        /// <summary>
        /// Идентификатор категории объектов к которому принадлежит 
        /// данный объект.
        /// </summary>
        public readonly DS.OID CategoryOID;

        /// <summary>
        /// Массив свойств, которым обладает объект.
        /// </summary>
        public DS.ObjectProperty[] Properties;


        /// <summary>
        /// The properties array is stored by reference, not copied.
        /// </summary>
        public ObjectData(
            DS.OID containerOID,
            DS.TPropertyTag hierarchy,
            DS.OID oid,
            DS.OID categoryOID,
            params DS.ObjectProperty[] properties)
        {
            ParentOID = containerOID;
            Hierarchy = hierarchy;
            ObjectOID = oid;
            CategoryOID = categoryOID;
            Properties = properties;
        }

    }

}
