#pragma warning disable 1591

namespace DS {
    using System;
    using Ch.Elca.Iiop.Idl;
    
    
    namespace IACLObject_package {
        
        [SerializableAttribute()]
        [IdlEnumAttribute()]
        [RepositoryIDAttribute("IDL:DS/IACLObject/ACLInheritedResetEnum:1.0")]
        public enum ACLInheritedResetEnum {
            
            eClearInheritedACL,
            
            eCopyInheritedACL,
            
            eSetInheritedACL,
        }
    }
    
    namespace IObject_package {
        
        /// <summary>
        /// eFullHierarchy is 0, so a NestingLevel field that is never assigned means the full
        /// hierarchy, not one level.
        /// </summary>
        [SerializableAttribute()]
        [IdlEnumAttribute()]
        [RepositoryIDAttribute("IDL:DS/IObject/NestingLevel:1.0")]
        public enum NestingLevel {
            
            eFullHierarchy,
            
            eOneLevelOnly,
        }
        
        [SerializableAttribute()]
        [IdlEnumAttribute()]
        [RepositoryIDAttribute("IDL:DS/IObject/PropertyAccessMode:1.0")]
        public enum PropertyAccessMode {
            
            eRead,
            
            eWrite,
            
            eCreate,
        }
    }
    
    namespace ISerializable_package {
        
        [SerializableAttribute()]
        [IdlEnumAttribute()]
        [RepositoryIDAttribute("IDL:DS/ISerializable/SerializeEnum:1.0")]
        public enum SerializeEnum {
            
            eImport,
            
            eExport,
        }
    }
    
    namespace ITransactiveEntity_package {
        
        /// <summary>
        /// Four states valued 0 to 3; eTransactionStatusFree is 0 and so is also the value of any
        /// unassigned field of this type.
        /// </summary>
        [SerializableAttribute()]
        [IdlEnumAttribute()]
        [RepositoryIDAttribute("IDL:DS/ITransactiveEntity/TransactionStatusEnum:1.0")]
        public enum TransactionStatusEnum {
            
            eTransactionStatusFree,
            
            eTransactionStatusNew,
            
            eTransactionStatusOnModificationByAnotherUser,
            
            eTransactionStatusOnModification,
        }
    }
}

#pragma warning restore 1591
