#pragma warning disable 1591

namespace DS {
    
    namespace Events {
        using System;
        using Ch.Elca.Iiop.Idl;
        
        
        /// <summary>
        /// Holds 48 members valued 0 through 47 with no gaps; every entry up to eLastItem is
        /// implicit, so its position alone sets the number a peer receives, e.g. eChildCreated is
        /// third and goes out as 2.
        /// </summary>
        [SerializableAttribute()]
        [IdlEnumAttribute()]
        [RepositoryIDAttribute("IDL:DS/Events/EventTypeEnum:1.0")]
        public enum EventTypeEnum {
            
            eDataStorageCreated,
            
            eDataStorageRemoved,
            
            eChildCreated,
            
            eObjectModified,
            
            eChildRemoved,
            
            eChildRefDeleted,
            
            eChildCopied,
            
            eChildMovedTo,
            
            eChildMovedFrom,
            
            eChildRefCopied,
            
            eObjectACLModified,
            
            eObjectParentChanged,
            
            eObjectOwnerChanged,
            
            eObjectDelegatedACLModified,
            
            eObjectACLInheritanceFlagChanged,
            
            eObjectACLDelegateeRemoved,
            
            eObjectACLParticipatingUserRemoved,
            
            eObjectACLParticipatingGroupRemoved,
            
            eObjectModificationStarted,
            
            eObjectModificationFinished,
            
            eUserLoggedIn,
            
            eUserLoggedOff,
            
            eUserCreated,
            
            eUserRemoved,
            
            eUserModified,
            
            eGroupCreated,
            
            eGroupRemoved,
            
            eGroupModified,
            
            eGroupChildUserAdded,
            
            eGroupChildUserRemoved,
            
            eGroupChildGroupAdded,
            
            eGroupChildGroupRemoved,
            
            eExternalModuleActivated,
            
            eExternalModuleDeactivated,
            
            eSolutionDeploymentStarted,
            
            eSolutionDeploymentFinished,
            
            eStartTask,
            
            eNewMail,
            
            eSessionCloned,
            
            /// <summary>
            /// Full data indexing was switched on or off. These two carry no event payload (the
            /// union has no branch for them; SetDefault sets them).
            /// </summary>
            eFullDataIndexEnabled,
            
            eFullDataIndexDisabled,
            
            /// <summary>
            /// There are 41 members before this one, so it goes out as 41. Adding any member ahead
            /// of it changes that number on the wire.
            /// </summary>
            eLastItem,
            /// <summary>
            /// The explicit values continue at 42, right after eLastItem's 41, keeping the run
            /// contiguous so each member's value still equals its position. If a member were
            /// inserted before eLastItem, eLastItem would become 42 and share that value with this
            /// member.
            /// </summary>
            eu_ActorsDictionaryModified = 42,
            eu_GroupsDictionaryModified = 43,
            eu_ActiveDirectoryConnectionModified = 44,
            eu_InternalADConnectionModified = 45,
            eu_ExternalModuleInstalled = 46,
            eu_ExternalModuleUninstalled = 47,
        }
        
        /// <summary>
        /// ePropertiesDelete is 0 and ePropertiesSet is 1, so an unset field reads as the delete
        /// case.
        /// </summary>
        [SerializableAttribute()]
        [IdlEnumAttribute()]
        [RepositoryIDAttribute("IDL:DS/Events/ObjectModificationInfo:1.0")]
        public enum ObjectModificationInfo {
            
            ePropertiesDelete,
            
            ePropertiesSet,
        }
        
        /// <summary>
        /// Six reasons valued 0 to 5 in declaration order; UserSessionExpired is 0 and is what an
        /// unassigned field holds.
        /// </summary>
        [SerializableAttribute()]
        [IdlEnumAttribute()]
        [RepositoryIDAttribute("IDL:DS/Events/UserKickByServerReason:1.0")]
        public enum UserKickByServerReason {
            
            UserSessionExpired,
            
            ServerShutdown,
            
            SecurityIntrusion,
            
            LicenseTermsViolated,
            
            TotalUserSessionCountExceededTheLimit,
            
            UserSessionCountForOneUserExceededTheLimit,
        }
        
        /// <summary>
        /// InitiatedByUser is 0, KickedByAnotherUser 1, KickedByServer 2.
        /// </summary>
        [SerializableAttribute()]
        [IdlEnumAttribute()]
        [RepositoryIDAttribute("IDL:DS/Events/UserLogoffType:1.0")]
        public enum UserLogoffType {
            
            InitiatedByUser,
            
            KickedByAnotherUser,
            
            KickedByServer,
        }
    }
}

#pragma warning restore 1591
