/*
 * Defines the IDL user exception EXT::IManager::ExternalModuleURLNotUnique as a .NET exception
 * that IIOP.NET can raise and marshal; it carries no fields of its own.
 */
namespace EXT.IManager_package {

    #region IDL exception: ExternalModuleURLNotUnique (IDL:EXT/IManager/ExternalModuleURLNotUnique:1.0)

    [global::Ch.Elca.Iiop.Idl.RepositoryIDAttribute("IDL:EXT/IManager/ExternalModuleURLNotUnique:1.0")]
    [global::System.Serializable()]
    public class ExternalModuleURLNotUnique : global::Ch.Elca.Iiop.AbstractUserException, global::Ch.Elca.Iiop.Idl.IIdlEntity {
        /// <summary>
        /// Adds nothing to the base serialization data, because the exception declares no fields.
        /// </summary>
        public override void GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) {
            base.GetObjectData(info, context);
        }
        
        /// <summary>
        /// The deserialization constructor that .NET runtime serialization calls to rebuild the
        /// exception from SerializationInfo.
        /// </summary>
        protected ExternalModuleURLNotUnique(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context) {
        }
        
        /// <summary>
        /// A parameterless constructor for raising the exception, since it needs no member values.
        /// </summary>
        public ExternalModuleURLNotUnique() {
        }
    }

    #endregion
}
