/*
 * Declares the remote interfaces a client uses to reach the server: the access root that is also
 * the authentication entry point, authentication contexts, pingable and reference-counted objects,
 * the user session, and the external-module manager and module contract. An IAccessRoot, being
 * also an IAuthentication, lists AuthMethod values and hands out an IContext for a method id. The
 * context exchanges data through Step and yields an untyped result object through
 * GetWorkingInterface. IUserSession gathers several service interfaces in one object, and
 * IExternalModule receives one in GetInterface, Start and Stop. The attributes fix each IDL name,
 * repository ID, string width and declared exception, so they must match the server's IDL.
 */
#pragma warning disable 1591

namespace DSA {
    using System;
    using Ch.Elca.Iiop.Idl;
    
    
    [RepositoryIDAttribute("IDL:DSA/IAuthentication:1.0")]
    [InterfaceTypeAttribute(IdlTypeInterface.ConcreteInterface)]
    public interface IAuthentication : IIdlEntity {
        
        /// <summary>
        /// A read-only IDL attribute: the getter goes out as the operation
        /// _get_AuthenticationMethods, and the IdlSequence attributes on the property and its
        /// return value make the array travel as an IDL sequence.
        /// </summary>
        [FromIdlNameAttribute("AuthenticationMethods")]
        [IdlSequenceAttribute(0)]
        AuthMethod[] AuthenticationMethods {
            [FromIdlNameAttribute("_get_AuthenticationMethods")]
            [return: IdlSequenceAttribute(0)]
            get;
        }
        
        /// <summary>
        /// Two user exceptions are declared, ServerIsInMaintainceMode and BadMethod, so callers
        /// must be ready for either; MethodId travels as a wide IDL string.
        /// </summary>
        [FromIdlNameAttribute("GetAuthenticationContext")]
        [ThrowsIdlExceptionAttribute(typeof(DSA.ServerIsInMaintainceMode))]
        [ThrowsIdlExceptionAttribute(typeof(DSA.BadMethod))]
        IContext GetAuthenticationContext([WideCharAttribute(true)] [StringValueAttribute()] string MethodId);
    }
    
    /// <summary>
    /// Extends XInterface, so a context also carries AddRef, RemoveRef, Destroy, LifeTime and
    /// Dispose on top of its own two operations.
    /// </summary>
    [RepositoryIDAttribute("IDL:DSA/IContext:1.0")]
    [InterfaceTypeAttribute(IdlTypeInterface.ConcreteInterface)]
    public interface IContext : IIdlEntity, FD.XInterface {
        
        /// <summary>
        /// The C# name has a leading underscore, but FromIdlName keeps the wire name Step. Data is
        /// an IDL any passed by ref, i.e. inout: the value sent is replaced by what the server
        /// returns, so read Data after the call together with the returned Status. No user
        /// exception is declared, so an outcome reaches the caller through Status or as a system
        /// exception.
        /// </summary>
        [FromIdlNameAttribute("Step")]
        DSA.IContext_package.Status _Step([ObjectIdlTypeAttribute(IdlTypeObject.Any)] ref object Data);
        
        /// <summary>
        /// Returns an untyped remote object reference that the caller must cast to the interface it
        /// expects; Failure is the only declared user exception.
        /// </summary>
        [FromIdlNameAttribute("GetWorkingInterface")]
        [ThrowsIdlExceptionAttribute(typeof(DSA.Failure))]
        System.MarshalByRefObject GetWorkingInterface();
    }
    
    namespace IContext_package {
        
        /// <summary>
        /// Result of one Step, valued 0 to 5 in declaration order; asSuccess is 0 and thus also the
        /// default of an unassigned field.
        /// </summary>
        [SerializableAttribute()]
        [IdlEnumAttribute()]
        [RepositoryIDAttribute("IDL:DSA/IContext/Status:1.0")]
        public enum Status {
            
            asSuccess,
            
            asFailure,
            
            asContinue,
            
            asExpired,
            
            asAccountDisabled,
            
            asChangePassword,
        }
    }
}

namespace EXT {
    using System;
    using System.Runtime.Remoting.Messaging;
    using Ch.Elca.Iiop.Idl;
    
    
    /// <summary>
    /// Inherits IPingable but not XInterface, so a module object answers Ping and OnewayPing yet
    /// has no reference-counting operations.
    /// </summary>
    [RepositoryIDAttribute("IDL:EXT/IExternalModule:1.0")]
    [InterfaceTypeAttribute(IdlTypeInterface.ConcreteInterface)]
    public interface IExternalModule : FD.IPingable {
        
        /// <summary>
        /// A narrow IDL string (WideChar false), unlike the wide strings used for names and
        /// location strings elsewhere in this contract.
        /// </summary>
        [FromIdlNameAttribute("UniqueInstanceIdentifier")]
        [WideCharAttribute(false)]
        [StringValueAttribute()]
        string UniqueInstanceIdentifier {
            [FromIdlNameAttribute("_get_UniqueInstanceIdentifier")]
            [return: WideCharAttribute(false)]
            [return: StringValueAttribute()]
            get;
        }
        
        /// <summary>
        /// Takes the caller's session, the interface name and the module's location string, and
        /// returns an untyped object reference; BadSolution and InterfaceRetrievingError are its
        /// declared user exceptions.
        /// </summary>
        [FromIdlNameAttribute("GetInterface")]
        [ThrowsIdlExceptionAttribute(typeof(EXT.BadSolution))]
        [ThrowsIdlExceptionAttribute(typeof(EXT.InterfaceRetrievingError))]
        System.MarshalByRefObject GetInterface(FD.IUserSession UserSession, [WideCharAttribute(true)] [StringValueAttribute()] string InterfaceName, [WideCharAttribute(true)] [StringValueAttribute()] string ExternalModuleLocationString);
        
        /// <summary>
        /// Declares four user exceptions; CyclicDependency, UnknownExternalModule and
        /// InterfaceRetrievingError are also declared by IManager.GetExternalModuleInterface.
        /// </summary>
        [FromIdlNameAttribute("Start")]
        [ThrowsIdlExceptionAttribute(typeof(EXT.BadSolution))]
        [ThrowsIdlExceptionAttribute(typeof(EXT.CyclicDependency))]
        [ThrowsIdlExceptionAttribute(typeof(EXT.UnknownExternalModule))]
        [ThrowsIdlExceptionAttribute(typeof(EXT.InterfaceRetrievingError))]
        void Start(FD.IUserSession InternalSession, [WideCharAttribute(true)] [StringValueAttribute()] string LocationString);
        
        /// <summary>
        /// The C# name _Stop maps to the IDL operation Stop. It is a normal two-way call, so the
        /// caller waits for it to finish, while OnewayStop takes the same arguments without
        /// waiting.
        /// </summary>
        [FromIdlNameAttribute("Stop")]
        void _Stop(FD.IUserSession InternalSession, [WideCharAttribute(true)] [StringValueAttribute()] string LocationString);
        
        /// <summary>
        /// OneWay makes this fire-and-forget: no reply comes back, so the caller learns nothing of
        /// the outcome and sees no exception the server raises.
        /// </summary>
        [OneWay()]
        [FromIdlNameAttribute("OnewayStop")]
        void OnewayStop(FD.IUserSession InternalSession, [WideCharAttribute(true)] [StringValueAttribute()] string LocationString);
    }
    
    /// <summary>
    /// Most operations address a registered module by its location string; Name and URL appear in
    /// registration, in the lookups that map them to a location string, in
    /// GetExternalModuleInterface and in the two setters.
    /// </summary>
    [RepositoryIDAttribute("IDL:EXT/IManager:1.0")]
    [InterfaceTypeAttribute(IdlTypeInterface.ConcreteInterface)]
    public interface IManager : IIdlEntity {
        
        /// <summary>
        /// A read-only sequence of wide strings; ExternalModuleLocationStrings below is the
        /// matching read-only list of location strings.
        /// </summary>
        [FromIdlNameAttribute("ExternalModuleNames")]
        [IdlSequenceAttribute(0)]
        [WideCharAttribute(true)]
        [StringValueAttribute()]
        string[] ExternalModuleNames {
            [FromIdlNameAttribute("_get_ExternalModuleNames")]
            [return: IdlSequenceAttribute(0)]
            [return: WideCharAttribute(true)]
            [return: StringValueAttribute()]
            get;
        }
        
        [FromIdlNameAttribute("ExternalModuleLocationStrings")]
        [IdlSequenceAttribute(0)]
        [WideCharAttribute(true)]
        [StringValueAttribute()]
        string[] ExternalModuleLocationStrings {
            [FromIdlNameAttribute("_get_ExternalModuleLocationStrings")]
            [return: IdlSequenceAttribute(0)]
            [return: WideCharAttribute(true)]
            [return: StringValueAttribute()]
            get;
        }
        
        /// <summary>
        /// Name is a wide string and URL a narrow one, and the result comes back wide. All four
        /// Register operations share this signature, and none of the first two declares a user
        /// exception.
        /// </summary>
        [FromIdlNameAttribute("RegisterExternalModule")]
        [return: WideCharAttribute(true)]
        [return: StringValueAttribute()]
        string RegisterExternalModule([WideCharAttribute(true)] [StringValueAttribute()] string Name, [WideCharAttribute(false)] [StringValueAttribute()] string URL);
        
        [FromIdlNameAttribute("RegisterRequiredExternalModule")]
        [return: WideCharAttribute(true)]
        [return: StringValueAttribute()]
        string RegisterRequiredExternalModule([WideCharAttribute(true)] [StringValueAttribute()] string Name, [WideCharAttribute(false)] [StringValueAttribute()] string URL);
        
        /// <summary>
        /// Only this operation and RegisterRequiredExternalModuleWithUniqueURL declare
        /// ExternalModuleURLNotUnique, so that user exception can reach the caller only from these
        /// two.
        /// </summary>
        [FromIdlNameAttribute("RegisterExternalModuleWithUniqueURL")]
        [return: WideCharAttribute(true)]
        [return: StringValueAttribute()]
        [ThrowsIdlExceptionAttribute(typeof(EXT.IManager_package.ExternalModuleURLNotUnique))]
        string RegisterExternalModuleWithUniqueURL([WideCharAttribute(true)] [StringValueAttribute()] string Name, [WideCharAttribute(false)] [StringValueAttribute()] string URL);
        
        [FromIdlNameAttribute("RegisterRequiredExternalModuleWithUniqueURL")]
        [return: WideCharAttribute(true)]
        [return: StringValueAttribute()]
        [ThrowsIdlExceptionAttribute(typeof(EXT.IManager_package.ExternalModuleURLNotUnique))]
        string RegisterRequiredExternalModuleWithUniqueURL([WideCharAttribute(true)] [StringValueAttribute()] string Name, [WideCharAttribute(false)] [StringValueAttribute()] string URL);
        
        [FromIdlNameAttribute("UnregisterExternalModule")]
        void UnregisterExternalModule([WideCharAttribute(true)] [StringValueAttribute()] string LocationString);
        
        [FromIdlNameAttribute("GetExternalModuleLocationStringByName")]
        [return: WideCharAttribute(true)]
        [return: StringValueAttribute()]
        string GetExternalModuleLocationStringByName([WideCharAttribute(true)] [StringValueAttribute()] string Name);
        
        /// <summary>
        /// The parameter is named Name but is declared narrow (WideChar false), matching URLs
        /// rather than the wide names taken by GetExternalModuleLocationStringByName.
        /// </summary>
        [FromIdlNameAttribute("GetExternalModuleLocationStringByURL")]
        [return: WideCharAttribute(true)]
        [return: StringValueAttribute()]
        string GetExternalModuleLocationStringByURL([WideCharAttribute(false)] [StringValueAttribute()] string Name);
        
        [FromIdlNameAttribute("GetExternalModuleURL")]
        [return: WideCharAttribute(false)]
        [return: StringValueAttribute()]
        string GetExternalModuleURL([WideCharAttribute(true)] [StringValueAttribute()] string LocationString);
        
        [FromIdlNameAttribute("StartExternalModule")]
        void StartExternalModule([WideCharAttribute(true)] [StringValueAttribute()] string LocationString);
        
        [FromIdlNameAttribute("StopExternalModule")]
        void StopExternalModule([WideCharAttribute(true)] [StringValueAttribute()] string LocationString);
        
        /// <summary>
        /// OneWay: the call returns without a reply, unlike StopExternalModule, so errors on the
        /// server side do not reach the caller.
        /// </summary>
        [OneWay()]
        [FromIdlNameAttribute("OnewayStopExternalModule")]
        void OnewayStopExternalModule([WideCharAttribute(true)] [StringValueAttribute()] string LocationString);
        
        [FromIdlNameAttribute("RestartExternalModule")]
        void RestartExternalModule([WideCharAttribute(true)] [StringValueAttribute()] string LocationString);
        
        /// <summary>
        /// Identifies the module by Name rather than by location string, and returns an untyped
        /// object reference the caller must cast.
        /// </summary>
        [FromIdlNameAttribute("GetExternalModuleInterface")]
        [ThrowsIdlExceptionAttribute(typeof(EXT.CyclicDependency))]
        [ThrowsIdlExceptionAttribute(typeof(EXT.UnknownExternalModule))]
        [ThrowsIdlExceptionAttribute(typeof(EXT.InterfaceRetrievingError))]
        System.MarshalByRefObject GetExternalModuleInterface([WideCharAttribute(true)] [StringValueAttribute()] string Name, [WideCharAttribute(true)] [StringValueAttribute()] string InterfaceName);
        
        [FromIdlNameAttribute("IsExternalModuleRequired")]
        bool IsExternalModuleRequired([WideCharAttribute(true)] [StringValueAttribute()] string LocationString);
        
        /// <summary>
        /// Requirity travels as a plain IDL boolean; IsExternalModuleRequired above takes the same
        /// location string and returns a bool.
        /// </summary>
        [FromIdlNameAttribute("SetExternalModuleRequirity")]
        void SetExternalModuleRequirity([WideCharAttribute(true)] [StringValueAttribute()] string LocationString, bool Requirity);
        
        [FromIdlNameAttribute("SetExternalModuleName")]
        void SetExternalModuleName([WideCharAttribute(true)] [StringValueAttribute()] string LocationString, [WideCharAttribute(true)] [StringValueAttribute()] string Name);
        
        [FromIdlNameAttribute("SetExternalModuleURL")]
        void SetExternalModuleURL([WideCharAttribute(true)] [StringValueAttribute()] string LocationString, [WideCharAttribute(false)] [StringValueAttribute()] string URL);
    }
}

namespace FD {
    using System;
    using Ch.Elca.Iiop.Idl;
    
    
    /// <summary>
    /// Combines IAuthentication and IPingable, so the root object both answers pings and hands out
    /// authentication contexts; its own members are three read-only attributes.
    /// </summary>
    [RepositoryIDAttribute("IDL:FD/IAccessRoot:1.0")]
    [InterfaceTypeAttribute(IdlTypeInterface.ConcreteInterface)]
    public interface IAccessRoot : DSA.IAuthentication, IPingable {
        
        [FromIdlNameAttribute("Version")]
        FD.TVersion Version {
            [FromIdlNameAttribute("_get_Version")]
            get;
        }
        
        [FromIdlNameAttribute("ServerUID")]
        DS.DCEUUID ServerUID {
            [FromIdlNameAttribute("_get_ServerUID")]
            get;
        }
        
        [FromIdlNameAttribute("ServerName")]
        [WideCharAttribute(true)]
        [StringValueAttribute()]
        string ServerName {
            [FromIdlNameAttribute("_get_ServerName")]
            [return: WideCharAttribute(true)]
            [return: StringValueAttribute()]
            get;
        }
    }
    
    [RepositoryIDAttribute("IDL:FD/IPingable:1.0")]
    [InterfaceTypeAttribute(IdlTypeInterface.ConcreteInterface)]
    public interface IPingable : IIdlEntity {
        
        /// <summary>
        /// A two-way call with no arguments or result, so it returns only after the server has
        /// handled it, and a failure to reach the server surfaces to the caller.
        /// </summary>
        [FromIdlNameAttribute("Ping")]
        void Ping();
        
        [FromIdlNameAttribute("OnewayPing")]
        void OnewayPing();
    }
    
    /// <summary>
    /// One remote object implements XInterface plus the storage, advise, external-module manager
    /// and access-control interfaces, so a single reference reaches all of them; UserId and
    /// AccessRoot are read-only.
    /// </summary>
    [RepositoryIDAttribute("IDL:FD/IUserSession:1.0")]
    [InterfaceTypeAttribute(IdlTypeInterface.ConcreteInterface)]
    public interface IUserSession : XInterface, DS.IDataStoragesManager, DS.IAdviseManager, EXT.IManager, AAC.IAAC {
        
        [FromIdlNameAttribute("UserId")]
        DS.OID UserId {
            [FromIdlNameAttribute("_get_UserId")]
            get;
        }
        
        [FromIdlNameAttribute("AccessRoot")]
        FD.IAccessRoot AccessRoot {
            [FromIdlNameAttribute("_get_AccessRoot")]
            get;
        }
    }
    
    /// <summary>
    /// Besides IPingable and System.IDisposable, declares three IDL operations and a read-write
    /// LifeTime attribute.
    /// </summary>
    [RepositoryIDAttribute("IDL:FD/XInterface:1.0")]
    [InterfaceTypeAttribute(IdlTypeInterface.ConcreteInterface)]
    public interface XInterface : IPingable, System.IDisposable {
        
        [FromIdlNameAttribute("AddRef")]
        void AddRef();
        
        [FromIdlNameAttribute("RemoveRef")]
        void RemoveRef();
        
        [FromIdlNameAttribute("Destroy")]
        void Destroy();
        
        /// <summary>
        /// The only read-write attribute in this file: the getter and setter go out as
        /// _get_LifeTime and _set_LifeTime, and the value is a 32-bit IDL long.
        /// </summary>
        [FromIdlNameAttribute("LifeTime")]
        int LifeTime {
            [FromIdlNameAttribute("_get_LifeTime")]
            get;
            [FromIdlNameAttribute("_set_LifeTime")]
            set;
        }
    }
}

#pragma warning restore 1591
