/*
 * Declares the .NET side of a set of remote IDL interfaces for an IIOP.NET ORB. Each interface
 * carries a CORBA repository id, and each member maps through attributes to an IDL operation or
 * attribute accessor name, so calls made on a proxy go over IIOP under those names.
 * IDataStoragesManager combines several other interfaces and returns IContainerTable, IDataStorage
 * and IObject references, while IContainerTable.Advise accepts an IContainerTableEvents object.
 * The marshalling metadata is the wire contract: sequence markers, wide or narrow strings, one-way
 * flags and declared exceptions must stay in step with the peer's IDL.
 */
namespace DS {
    using System;
    using System.Runtime.Remoting.Messaging;
    using Ch.Elca.Iiop.Idl;
    
    
    #region IDL Type: DS::IContainerTable
    /// <summary>
    /// The repository id is how the ORB names this type on the wire, so it must match the id in the
    /// peer's IDL exactly; changing it breaks type checks and narrowing against the remote side.
    /// AbstractInterface maps an IDL abstract interface, which CORBA lets a parameter carry as
    /// either an object reference or a valuetype.
    /// </summary>
    [RepositoryIDAttribute("IDL:DS/IContainerTable:1.0")]
    [InterfaceTypeAttribute(IdlTypeInterface.AbstractInterface)]
    public interface IContainerTable : Ch.Elca.Iiop.Idl.IIdlEntity, FD.XInterface {
        
        /// <summary>
        /// FromIdlName sets the operation name sent in the request, so the C# method can be renamed
        /// freely as long as this attribute keeps the IDL name.
        /// </summary>
        [FromIdlNameAttribute("Advise")]
        void Advise(DS.IContainerTableEvents TableEvents);
        
        /// <summary>
        /// ThrowsIdlException declares the IDL user exceptions the remote operation can raise; a
        /// user exception that isn't listed can't arrive as its own type.
        /// </summary>
        [FromIdlNameAttribute("Unadvise")]
        [ThrowsIdlExceptionAttribute(typeof(DS.InvalidParameter))]
        void Unadvise(DS.IContainerTableEvents TableEvents);
        
        /// <summary>
        /// IdlSequence(0) marks the array as an unbounded IDL sequence (bound 0), not a fixed-size
        /// array. Each accessor is a separate IDL operation, so the marker is repeated on the
        /// getter's return value and on the setter's parameter.
        /// </summary>
        [IdlSequenceAttribute(0)]
        [FromIdlNameAttribute("Columns")]
        DS.TPropertyTag[] Columns {
            [return: IdlSequenceAttribute(0)]
            [FromIdlNameAttribute("_get_Columns")]
            get;
            [param: IdlSequenceAttribute(0)]
            [FromIdlNameAttribute("_set_Columns")]
            set;
        }
        
        /// <summary>
        /// An IDL attribute maps to a pair of operations named _get_ and _set_ plus the attribute
        /// name, which is why each accessor carries its own FromIdlName; bool maps to IDL boolean.
        /// </summary>
        [FromIdlNameAttribute("PrefetchRowsOnRowCountQuery")]
        bool PrefetchRowsOnRowCountQuery {
            [FromIdlNameAttribute("_get_PrefetchRowsOnRowCountQuery")]
            get;
            [FromIdlNameAttribute("_set_PrefetchRowsOnRowCountQuery")]
            set;
        }
        
        /// <summary>
        /// Read-only IDL attribute: only _get_RowCount exists on the wire, so no setter may be
        /// added without changing the IDL. int corresponds to the 32-bit IDL long.
        /// </summary>
        [FromIdlNameAttribute("RowCount")]
        int RowCount {
            [FromIdlNameAttribute("_get_RowCount")]
            get;
        }
        
        /// <summary>
        /// The out parameter maps to an IDL out argument: nothing is sent for it, and its value
        /// comes back in the reply together with the completion of the call.
        /// </summary>
        [FromIdlNameAttribute("SeekRow")]
        [ThrowsIdlExceptionAttribute(typeof(DS.InvalidParameter))]
        void SeekRow(int Origin, int RowCount, out int RowsSought);
        
        /// <summary>
        /// float is the 32-bit IDL float, so a double passed in is narrowed before marshalling.
        /// </summary>
        [FromIdlNameAttribute("SeekRowApprox")]
        [ThrowsIdlExceptionAttribute(typeof(DS.InvalidParameter))]
        void SeekRowApprox(float Percentage);
        
        /// <summary>
        /// Both results come back as out arguments of one request, so they are read in a single
        /// round trip.
        /// </summary>
        [FromIdlNameAttribute("QueryPosition")]
        void QueryPosition(out int Row, out float Percentage);
        
        /// <summary>
        /// Two user exceptions are declared, and each is delivered as its own .NET exception type.
        /// </summary>
        [FromIdlNameAttribute("FindRow")]
        [ThrowsIdlExceptionAttribute(typeof(DS.RowNotFound))]
        [ThrowsIdlExceptionAttribute(typeof(DS.InvalidParameter))]
        void FindRow(DS.TableRestriction Restriction, int Origin, bool DirectionForward);
        
        [FromIdlNameAttribute("Restrict")]
        [ThrowsIdlExceptionAttribute(typeof(DS.TooComplex))]
        void Restrict(DS.TableRestriction Restriction);
        
        /// <summary>
        /// Returns a 32-bit integer with no exceptions declared; DeleteBookmark takes an int of the
        /// same width.
        /// </summary>
        [FromIdlNameAttribute("CreateBookmark")]
        int CreateBookmark();
        
        [FromIdlNameAttribute("DeleteBookmark")]
        [ThrowsIdlExceptionAttribute(typeof(DS.InvalidParameter))]
        void DeleteBookmark(int Position);
        
        [FromIdlNameAttribute("SetSortOrder")]
        [ThrowsIdlExceptionAttribute(typeof(DS.TooComplex))]
        void SetSortOrder(DS.SortOrderSet Order);
        
        [FromIdlNameAttribute("GetSortOrder")]
        DS.SortOrderSet GetSortOrder();
        
        /// <summary>
        /// Takes a whole unbounded sequence; GetObjectRules returns one of the same element type.
        /// </summary>
        [FromIdlNameAttribute("SetObjectRules")]
        void SetObjectRules([IdlSequenceAttribute(0)] DS.TableObjectRule[] TableObjectRuleSeq);
        
        [FromIdlNameAttribute("GetObjectRules")]
        [return: IdlSequenceAttribute(0)]
        DS.TableObjectRule[] GetObjectRules();
        
        /// <summary>
        /// The result is a sequence of sequences: IdlSequence(0) and IdlSequence(1) mark the outer
        /// and inner array levels as unbounded, so as far as the type goes each inner array can
        /// have its own length. Both markers are required; without the second, the inner level
        /// would not be mapped as a sequence.
        /// </summary>
        [FromIdlNameAttribute("QueryRows")]
        [ThrowsIdlExceptionAttribute(typeof(DS.InvalidParameter))]
        [ThrowsIdlExceptionAttribute(typeof(DS.TooComplex))]
        [return: IdlSequenceAttribute(0)]
        [return: IdlSequenceAttribute(1)]
        DS.ObjectProperty[][] QueryRows(int Count, bool NoAdvance);
    }
    #endregion
    
    
    #region IDL Type: DS::IContainerTableEvents
    /// <summary>
    /// Event sink interface; a client passes an object implementing it to IContainerTable.Advise
    /// and Unadvise.
    /// </summary>
    [RepositoryIDAttribute("IDL:DS/IContainerTableEvents:1.0")]
    [InterfaceTypeAttribute(IdlTypeInterface.AbstractInterface)]
    public interface IContainerTableEvents : Ch.Elca.Iiop.Idl.IIdlEntity {
        
        /// <summary>
        /// OneWay means the caller sends the request and continues without a reply: no return
        /// value, no out parameters, and exceptions raised by the receiver never reach the sender.
        /// </summary>
        [OneWay()]
        [FromIdlNameAttribute("OnTableReload")]
        void OnTableReload();
        
        /// <summary>
        /// Both arguments are unbounded sequences sent in one one-way message.
        /// </summary>
        [OneWay()]
        [FromIdlNameAttribute("OnRowsAdded")]
        void OnRowsAdded([IdlSequenceAttribute(0)] DS.OID[] rowOIDs, [IdlSequenceAttribute(0)] DS.TPropertyTag[] containerTags);
        
        [OneWay()]
        [FromIdlNameAttribute("OnRowsDeleted")]
        void OnRowsDeleted([IdlSequenceAttribute(0)] DS.OID[] rowOIDs, [IdlSequenceAttribute(0)] DS.TPropertyTag[] containerTags);
        
        /// <summary>
        /// modifiedTags is a sequence of sequences marked at levels 0 and 1; the types do not tie
        /// its length to that of rowOIDs.
        /// </summary>
        [OneWay()]
        [FromIdlNameAttribute("OnRowsModified")]
        void OnRowsModified([IdlSequenceAttribute(0)] DS.OID[] rowOIDs, [IdlSequenceAttribute(0)] [IdlSequenceAttribute(1)] DS.TPropertyTag[][] modifiedTags);
    }
    #endregion
    
    
    #region IDL Type: DS::IDataQueryManager
    /// <summary>
    /// Its four operations each take an IStreamIterator, paired as load and save for sort orders
    /// and for table restrictions.
    /// </summary>
    [RepositoryIDAttribute("IDL:DS/IDataQueryManager:1.0")]
    [InterfaceTypeAttribute(IdlTypeInterface.AbstractInterface)]
    public interface IDataQueryManager : Ch.Elca.Iiop.Idl.IIdlEntity {
        
        /// <summary>
        /// Returns a SortOrderSet, the same type IContainerTable.SetSortOrder accepts.
        /// </summary>
        [FromIdlNameAttribute("LoadSortOrder")]
        DS.SortOrderSet LoadSortOrder(DS.IStreamIterator StreamIterator);
        
        [FromIdlNameAttribute("SaveSortOrder")]
        void SaveSortOrder(DS.IStreamIterator StreamIterator, DS.SortOrderSet SortOrder);
        
        /// <summary>
        /// Returns a TableRestriction, the same type IContainerTable.Restrict and FindRow take.
        /// </summary>
        [FromIdlNameAttribute("LoadTableRestriction")]
        DS.TableRestriction LoadTableRestriction(DS.IStreamIterator StreamIterator);
        
        [FromIdlNameAttribute("SaveTableRestriction")]
        void SaveTableRestriction(DS.IStreamIterator StreamIterator, DS.TableRestriction Restriction);
    }
    #endregion
    
    
    #region IDL Type: DS::IDataStorage
    /// <summary>
    /// Extends IObject, so an IDataStorage reference also exposes every IObject operation.
    /// </summary>
    [RepositoryIDAttribute("IDL:DS/IDataStorage:1.0")]
    [InterfaceTypeAttribute(IdlTypeInterface.AbstractInterface)]
    public interface IDataStorage : IObject, Ch.Elca.Iiop.Idl.IIdlEntity {
        
        [FromIdlNameAttribute("GetSearchFullTable")]
        DS.IContainerTable GetSearchFullTable();
        
        /// <summary>
        /// The OID array is marshalled as an unbounded sequence; ParentNotExist is the one declared
        /// user exception.
        /// </summary>
        [FromIdlNameAttribute("GetMultiParentContainerTable")]
        [ThrowsIdlExceptionAttribute(typeof(DS.ParentNotExist))]
        DS.IContainerTable GetMultiParentContainerTable([IdlSequenceAttribute(0)] DS.OID[] Parents, DS.TPropertyTag ContainerPropertyTag);
    }
    #endregion
    
    
    #region IDL Type: DS::IDataStoragesManager
    /// <summary>
    /// Inherits four IDL interfaces, so an implementation or proxy must supply every operation of
    /// all of them in addition to those below.
    /// </summary>
    [RepositoryIDAttribute("IDL:DS/IDataStoragesManager:1.0")]
    [InterfaceTypeAttribute(IdlTypeInterface.AbstractInterface)]
    public interface IDataStoragesManager : DS.IDataQueryManager, DS.ICategoriesManager, DS.ISerializable, DS.IAccessor, Ch.Elca.Iiop.Idl.IIdlEntity {
        
        /// <summary>
        /// Hands back a table reference; callers then work through the IContainerTable operations
        /// on it.
        /// </summary>
        [FromIdlNameAttribute("GetDataStorageTable")]
        DS.IContainerTable GetDataStorageTable();
        
        [FromIdlNameAttribute("OpenDataStorage")]
        [ThrowsIdlExceptionAttribute(typeof(DS.InvalidParameter))]
        [ThrowsIdlExceptionAttribute(typeof(DS.DataStorageMngrErr))]
        DS.IDataStorage OpenDataStorage(DS.OID oidStorage);
        
        [FromIdlNameAttribute("CreateDataStorage")]
        [ThrowsIdlExceptionAttribute(typeof(DS.DataStorageMngrErr))]
        DS.IDataStorage CreateDataStorage();
        
        [FromIdlNameAttribute("RemoveDataStorage")]
        [ThrowsIdlExceptionAttribute(typeof(DS.InvalidParameter))]
        [ThrowsIdlExceptionAttribute(typeof(DS.DataStorageMngrErr))]
        void RemoveDataStorage(DS.OID oidStorage);
        
        [FromIdlNameAttribute("RemoveAllDataStorages")]
        [ThrowsIdlExceptionAttribute(typeof(DS.AccessDenied))]
        void RemoveAllDataStorages(DS.IProgressCallback ProgressCallback);
        
        [FromIdlNameAttribute("GetMultiStorageFullSearchTable")]
        DS.IContainerTable GetMultiStorageFullSearchTable();
        
        /// <summary>
        /// Same name and signature as the operation on IDataStorage, but it is a separate operation
        /// on this interface and is resolved against this object.
        /// </summary>
        [FromIdlNameAttribute("GetMultiParentContainerTable")]
        [ThrowsIdlExceptionAttribute(typeof(DS.ParentNotExist))]
        DS.IContainerTable GetMultiParentContainerTable([IdlSequenceAttribute(0)] DS.OID[] Parents, DS.TPropertyTag ContainerPropertyTag);
        
        /// <summary>
        /// StringValue with WideChar(true) maps the string to IDL wstring; with WideChar(false) it
        /// maps to the narrow IDL string, whose characters go through the narrow code set on the
        /// wire.
        /// </summary>
        [FromIdlNameAttribute("OIDToString")]
        [return: StringValueAttribute()]
        [return: WideCharAttribute(true)]
        string OIDToString(DS.OID oidID);
        
        [FromIdlNameAttribute("OIDFromString")]
        DS.OID OIDFromString([StringValueAttribute()] [WideCharAttribute(true)] string stringID);
        
        [FromIdlNameAttribute("PropertyTagToString")]
        [return: StringValueAttribute()]
        [return: WideCharAttribute(true)]
        string PropertyTagToString(DS.TPropertyTag Tag);
        
        [FromIdlNameAttribute("PropertyTagFromString")]
        DS.TPropertyTag PropertyTagFromString([StringValueAttribute()] [WideCharAttribute(true)] string stringTag);
        
        /// <summary>
        /// Takes and returns an OID and declares no user exceptions.
        /// </summary>
        [FromIdlNameAttribute("DetermineDataStorage")]
        DS.OID DetermineDataStorage(DS.OID oidObjectID);
        
        [FromIdlNameAttribute("IsObjectExist")]
        bool IsObjectExist(DS.OID oidObject);
        
        /// <summary>
        /// Three user exceptions are declared; each arrives as its own .NET type.
        /// </summary>
        [FromIdlNameAttribute("OpenObject")]
        [ThrowsIdlExceptionAttribute(typeof(DS.ObjectNotExist))]
        [ThrowsIdlExceptionAttribute(typeof(DS.InvalidParameter))]
        [ThrowsIdlExceptionAttribute(typeof(DS.AccessDenied))]
        DS.IObject OpenObject(DS.TPropertyTag ContainerPropertyTag, DS.OID oidObject);
        
        [FromIdlNameAttribute("OpenLoneObject")]
        [ThrowsIdlExceptionAttribute(typeof(DS.InvalidParameter))]
        [ThrowsIdlExceptionAttribute(typeof(DS.AccessDenied))]
        [ThrowsIdlExceptionAttribute(typeof(DS.ObjectNotExist))]
        DS.IObject OpenLoneObject(DS.OID oidObject);
        
        /// <summary>
        /// Takes the storage OID and a container tag; ObjectNotExist is the only declared user
        /// exception.
        /// </summary>
        [FromIdlNameAttribute("CreateObject")]
        [ThrowsIdlExceptionAttribute(typeof(DS.ObjectNotExist))]
        DS.IObject CreateObject(DS.OID DataStorageOID, DS.TPropertyTag ContainerPropertyTag);
        
        /// <summary>
        /// Five user exceptions are declared; the order of the attributes does not affect
        /// marshalling.
        /// </summary>
        [FromIdlNameAttribute("DeleteObject")]
        [ThrowsIdlExceptionAttribute(typeof(DS.StopAction))]
        [ThrowsIdlExceptionAttribute(typeof(DS.DeleteInVirtualObject))]
        [ThrowsIdlExceptionAttribute(typeof(DS.AccessDenied))]
        [ThrowsIdlExceptionAttribute(typeof(DS.ObjectsIsAlreadyOnModification))]
        [ThrowsIdlExceptionAttribute(typeof(DS.ObjectNotExist))]
        void DeleteObject(DS.OID ObjectOID, DS.TPropertyTag ContainerPropertyTag);
        
        /// <summary>
        /// Returns the location string split into an unbounded sequence of TLocationElement values.
        /// </summary>
        [FromIdlNameAttribute("LocationStringToElements")]
        [return: IdlSequenceAttribute(0)]
        DS.TLocationElement[] LocationStringToElements([StringValueAttribute()] [WideCharAttribute(true)] string LocationString);
        
        [FromIdlNameAttribute("LocationStringFromElements")]
        [return: StringValueAttribute()]
        [return: WideCharAttribute(true)]
        string LocationStringFromElements([IdlSequenceAttribute(0)] DS.TLocationElement[] LocationElements);
        
        /// <summary>
        /// Takes a wide location string plus a sequence of elements and returns a wide string.
        /// </summary>
        [FromIdlNameAttribute("AppendLocationStringElements")]
        [return: StringValueAttribute()]
        [return: WideCharAttribute(true)]
        string AppendLocationStringElements([StringValueAttribute()] [WideCharAttribute(true)] string LocationString, [IdlSequenceAttribute(0)] DS.TLocationElement[] LocationElements);
        
        [FromIdlNameAttribute("AppendLocationStringElement")]
        [return: StringValueAttribute()]
        [return: WideCharAttribute(true)]
        string AppendLocationStringElement([StringValueAttribute()] [WideCharAttribute(true)] string LocationString, DS.TLocationElement LocationElement);
        
        [FromIdlNameAttribute("LocationStringFromOID")]
        [return: StringValueAttribute()]
        [return: WideCharAttribute(true)]
        string LocationStringFromOID(DS.OID ObjectId);
        
        [FromIdlNameAttribute("LocationStringToOID")]
        DS.OID LocationStringToOID([StringValueAttribute()] [WideCharAttribute(true)] string LocationString);
        
        /// <summary>
        /// Same three declared exceptions as OpenObject, here for a wide location string argument.
        /// </summary>
        [FromIdlNameAttribute("OpenObjectByLocationString")]
        [ThrowsIdlExceptionAttribute(typeof(DS.ObjectNotExist))]
        [ThrowsIdlExceptionAttribute(typeof(DS.InvalidParameter))]
        [ThrowsIdlExceptionAttribute(typeof(DS.AccessDenied))]
        DS.IObject OpenObjectByLocationString([StringValueAttribute()] [WideCharAttribute(true)] string LocationString);
        
        /// <summary>
        /// The bool is sent as an IDL boolean argument; ObjectNotExist is the only declared
        /// exception.
        /// </summary>
        [FromIdlNameAttribute("CreateObjectByLocationString")]
        [ThrowsIdlExceptionAttribute(typeof(DS.ObjectNotExist))]
        DS.IObject CreateObjectByLocationString([StringValueAttribute()] [WideCharAttribute(true)] string LocationString, bool CreateNotExistentObjects);
        
        [FromIdlNameAttribute("DeleteObjectByLocationString")]
        [ThrowsIdlExceptionAttribute(typeof(DS.StopAction))]
        [ThrowsIdlExceptionAttribute(typeof(DS.DeleteInVirtualObject))]
        [ThrowsIdlExceptionAttribute(typeof(DS.AccessDenied))]
        [ThrowsIdlExceptionAttribute(typeof(DS.ObjectsIsAlreadyOnModification))]
        [ThrowsIdlExceptionAttribute(typeof(DS.ObjectNotExist))]
        void DeleteObjectByLocationString([StringValueAttribute()] [WideCharAttribute(true)] string LocationString);
        
        /// <summary>
        /// Marker attributes on an array parameter apply to its elements, so this is an IDL
        /// sequence of wstring. The IProgressCallback argument is passed as an interface reference.
        /// </summary>
        [FromIdlNameAttribute("DeleteObjectsByLocationString")]
        [ThrowsIdlExceptionAttribute(typeof(DS.StopAction))]
        [ThrowsIdlExceptionAttribute(typeof(DS.AccessDenied))]
        [ThrowsIdlExceptionAttribute(typeof(DS.DeleteInVirtualObject))]
        [ThrowsIdlExceptionAttribute(typeof(DS.ObjectsIsAlreadyOnModification))]
        [ThrowsIdlExceptionAttribute(typeof(DS.ObjectNotExist))]
        void DeleteObjectsByLocationString([StringValueAttribute()] [WideCharAttribute(true)] [IdlSequenceAttribute(0)] string[] LocationStrings, DS.IProgressCallback ProgressCallback);
        
        /// <summary>
        /// Both sides are System.String in .NET; the only difference is the IDL type, narrow string
        /// going in and wstring coming back, so any conversion happens in marshalling and on the
        /// remote side.
        /// </summary>
        [FromIdlNameAttribute("StringToWideString")]
        [return: StringValueAttribute()]
        [return: WideCharAttribute(true)]
        string StringToWideString([StringValueAttribute()] [WideCharAttribute(false)] string Value);
        
        /// <summary>
        /// Element-level markers again: the parameter is a sequence of narrow strings and the
        /// return is a sequence of wstrings.
        /// </summary>
        [FromIdlNameAttribute("StringsToWideStrings")]
        [return: IdlSequenceAttribute(0)]
        [return: StringValueAttribute()]
        [return: WideCharAttribute(true)]
        string[] StringsToWideStrings([IdlSequenceAttribute(0)] [StringValueAttribute()] [WideCharAttribute(false)] string[] Values);
        
        /// <summary>
        /// The reverse of StringToWideString: wstring in, narrow string out.
        /// </summary>
        [FromIdlNameAttribute("WideStringToString")]
        [return: StringValueAttribute()]
        [return: WideCharAttribute(false)]
        string WideStringToString([StringValueAttribute()] [WideCharAttribute(true)] string Value);
        
        [FromIdlNameAttribute("WideStringsToStrings")]
        [return: IdlSequenceAttribute(0)]
        [return: StringValueAttribute()]
        [return: WideCharAttribute(false)]
        string[] WideStringsToStrings([IdlSequenceAttribute(0)] [StringValueAttribute()] [WideCharAttribute(true)] string[] Values);
    }
    #endregion
    
    
    #region IDL Type: DS::IEventsCallback
    /// <summary>
    /// Unlike IContainerTableEvents, these operations are not marked OneWay, so each call waits for
    /// the reply and can report a failure back to the caller.
    /// </summary>
    [RepositoryIDAttribute("IDL:DS/IEventsCallback:1.0")]
    [InterfaceTypeAttribute(IdlTypeInterface.AbstractInterface)]
    public interface IEventsCallback : Ch.Elca.Iiop.Idl.IIdlEntity {
        
        [FromIdlNameAttribute("OnEvent")]
        void OnEvent(DS.Events._Event _event);
        
        /// <summary>
        /// Sends an unbounded sequence of events in one request instead of one call per event.
        /// </summary>
        [FromIdlNameAttribute("OnEvents")]
        void OnEvents([IdlSequenceAttribute(0)] DS.Events._Event[] _event);
    }
    #endregion
    
    
    #region IDL Type: DS::IFilter
    /// <summary>
    /// Filter definition: source OIDs are added and removed by operation, and the restriction and
    /// container tag are read-write attributes.
    /// </summary>
    [RepositoryIDAttribute("IDL:DS/IFilter:1.0")]
    [InterfaceTypeAttribute(IdlTypeInterface.AbstractInterface)]
    public interface IFilter : Ch.Elca.Iiop.Idl.IIdlEntity {
        
        /// <summary>
        /// The bool goes along with the OID as an IDL boolean argument; no user exceptions are
        /// declared for either source operation.
        /// </summary>
        [FromIdlNameAttribute("AddFilterSource")]
        void AddFilterSource(DS.OID SourceObjectOID, bool ProcessSubObjects);
        
        [FromIdlNameAttribute("RemoveFilterSource")]
        void RemoveFilterSource(DS.OID SourceObjectOID);
        
        /// <summary>
        /// Read-only sequence attribute: only _get_FilterSources exists, and the sequence marker
        /// sits on both the property and its getter's return.
        /// </summary>
        [IdlSequenceAttribute(0)]
        [FromIdlNameAttribute("FilterSources")]
        DS.TFilterSource[] FilterSources {
            [return: IdlSequenceAttribute(0)]
            [FromIdlNameAttribute("_get_FilterSources")]
            get;
        }
        
        /// <summary>
        /// Read-write attribute carrying a whole TableRestriction value in each _get_ and _set_
        /// call.
        /// </summary>
        [FromIdlNameAttribute("FilterRestriction")]
        DS.TableRestriction FilterRestriction {
            [FromIdlNameAttribute("_get_FilterRestriction")]
            get;
            [FromIdlNameAttribute("_set_FilterRestriction")]
            set;
        }

        /// <summary>
        /// Read-write attribute of type TPropertyTag, mapped to its own _get_ and _set_ operations.
        /// </summary>
        [FromIdlNameAttribute("FilterRestrictedContainerTag")]
        DS.TPropertyTag FilterRestrictedContainerTag {
            [FromIdlNameAttribute("_get_FilterRestrictedContainerTag")]
            get;
            [FromIdlNameAttribute("_set_FilterRestrictedContainerTag")]
            set;
        }

    }
    #endregion
    
    
    #region IDL Type: DS::IFiltersCollection
    /// <summary>
    /// Holds filter OIDs, changed one at a time by AddFilter and RemoveFilter and read back in full
    /// through FilterOIDs.
    /// </summary>
    [RepositoryIDAttribute("IDL:DS/IFiltersCollection:1.0")]
    [InterfaceTypeAttribute(IdlTypeInterface.AbstractInterface)]
    public interface IFiltersCollection : Ch.Elca.Iiop.Idl.IIdlEntity {
        
        [FromIdlNameAttribute("AddFilter")]
        void AddFilter(DS.OID FilterOID);
        
        [FromIdlNameAttribute("RemoveFilter")]
        void RemoveFilter(DS.OID FilterOID);
        
        /// <summary>
        /// Read-only unbounded sequence of OIDs, fetched whole in a single _get_FilterOIDs call.
        /// </summary>
        [IdlSequenceAttribute(0)]
        [FromIdlNameAttribute("FilterOIDs")]
        DS.OID[] FilterOIDs {
            [return: IdlSequenceAttribute(0)]
            [FromIdlNameAttribute("_get_FilterOIDs")]
            get;
        }
    }
    #endregion
}
