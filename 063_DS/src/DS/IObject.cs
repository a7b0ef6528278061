/*
 * Declares the remote CORBA interface, mapped through IIOP.NET attributes, for a stored object
 * that holds tagged properties and contains child objects inside container properties. Clients
 * read and write properties by TPropertyTag, open single properties as IStreamIterator byte
 * streams, and create, open, copy, move and delete children named by a container tag plus an OID.
 * Because it also inherits ITransactiveEntity, the property-writing operations declare
 * EntityModNotStarted and so sit inside that interface's modification cycle. Bulk operations
 * report through an IProgressCallback and declare StopAction, the exception that callback's
 * SetPosition declares.
 */
namespace DS {
    using Ch.Elca.Iiop.Idl;
    
    
    /// <summary>
    /// IIOP.NET reads these attributes: ConcreteInterface maps the type to a plain IDL interface
    /// whose instances travel as object references, and the repository id is what identifies the
    /// type on the wire, so it has to equal the server's IDL id.
    /// </summary>
    [Ch.Elca.Iiop.Idl.InterfaceTypeAttribute(Ch.Elca.Iiop.Idl.IdlTypeInterface.ConcreteInterface)]
    [Ch.Elca.Iiop.Idl.RepositoryIDAttribute("IDL:DS/IObject:1.0")]
    public interface IObject : DS.ITransactiveEntity, DS.IACLObject, DS.ISerializable, DS.IObjectIdentification, DS.IFilter, DS.IFiltersCollection, Ch.Elca.Iiop.Idl.IIdlEntity {
        
        /// <summary>
        /// Declares no user exceptions, so any failure reaches the caller only as a CORBA system
        /// exception.
        /// </summary>
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("OpenParentObject")]
        DS.IObject OpenParentObject();
        
        /// <summary>
        /// Read-only IDL attribute: only a _get_ accessor exists, so clients cannot assign it. Its
        /// TPropertyTag is the same kind of container tag that CreateObject and OpenObject take.
        /// </summary>
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("ParentObjectContainerTag")]
        DS.TPropertyTag ParentObjectContainerTag {
            [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_ParentObjectContainerTag")]
            get;
        }
        
        /// <summary>
        /// Read-write IDL attribute, sent as separate _get_ and _set_ operations; its OID is the
        /// same type that IsA takes as its argument.
        /// </summary>
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("CategoryId")]
        DS.OID CategoryId {
            [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_CategoryId")]
            get;
            [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_set_CategoryId")]
            set;
        }
        
        /// <summary>
        /// Takes a category OID and answers with a bool, declaring no user exceptions.
        /// </summary>
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("IsA")]
        bool IsA(DS.OID CategoryId);
        
        /// <summary>
        /// IdlSequenceAttribute with bound 0 marks the array as an unbounded IDL sequence; it is
        /// repeated on the getter's return value because the _get_ operation is marshalled with its
        /// own signature.
        /// </summary>
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("PropertyTags")]
        [Ch.Elca.Iiop.Idl.IdlSequenceAttribute(0L)]
        DS.TPropertyTag[] PropertyTags {
            [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_PropertyTags")]
            [return: Ch.Elca.Iiop.Idl.IdlSequenceAttribute(0L)]
            get;
        }
        
        /// <summary>
        /// Fetches the properties for several tags in one remote call, instead of one GetProperty
        /// round trip per tag, and may raise AccessDenied or InvalidParameter.
        /// </summary>
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("GetProperties")]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.AccessDenied))]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.InvalidParameter))]
        [return: Ch.Elca.Iiop.Idl.IdlSequenceAttribute(0L)]
        DS.ObjectProperty[] GetProperties([Ch.Elca.Iiop.Idl.IdlSequenceAttribute(0L)] DS.TPropertyTag[] PropertyTags);
        
        /// <summary>
        /// WideChar(true) together with StringValue maps the name to an IDL wstring; the returned
        /// tag is the key every tag-based call in this interface expects, and no user exception is
        /// declared.
        /// </summary>
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("GetPropertyTagByName")]
        DS.TPropertyTag GetPropertyTagByName([Ch.Elca.Iiop.Idl.WideCharAttribute(true)] [Ch.Elca.Iiop.Idl.StringValueAttribute()] string PropertyName);
        
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("GetProperty")]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.AccessDenied))]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.InvalidParameter))]
        DS.ObjectProperty GetProperty(DS.TPropertyTag PropertyTag);
        
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("GetPropertyNoThrow")]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.AccessDenied))]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.InvalidParameter))]
        DS.ObjectProperty GetPropertyNoThrow(DS.TPropertyTag PropertyTag);
        
        /// <summary>
        /// Returns an IStreamIterator that reads or writes one property as a byte stream in the
        /// mode AccessMode picks, so a value need not travel whole inside an ObjectProperty. Unlike
        /// GetProperty, it can raise PropertyNotExist and EntityModNotStarted.
        /// </summary>
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("OpenProperty")]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.EntityModNotStarted))]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.PropertyNotExist))]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.InvalidParameter))]
        DS.IStreamIterator OpenProperty(DS.TPropertyTag PropertyTag, DS.IObject_package.PropertyAccessMode AccessMode);
        
        /// <summary>
        /// Every writing operation here (SetProperties, SetProperty, DeleteProperties,
        /// DeleteProperty, DeletePropertiesWithInfo) declares EntityModNotStarted, which ties it to
        /// a modification opened with ITransactiveEntity.BeginModification.
        /// </summary>
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("SetProperties")]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.EntityModNotStarted))]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.InvalidParameter))]
        void SetProperties([Ch.Elca.Iiop.Idl.IdlSequenceAttribute(0L)] DS.ObjectProperty[] Properties);
        
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("SetProperty")]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.EntityModNotStarted))]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.InvalidParameter))]
        void SetProperty(DS.ObjectProperty _Property);
        
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("DeleteProperties")]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.EntityModNotStarted))]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.InvalidParameter))]
        void DeleteProperties([Ch.Elca.Iiop.Idl.IdlSequenceAttribute(0L)] DS.TPropertyTag[] PropertyTags);
        
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("DeleteProperty")]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.EntityModNotStarted))]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.InvalidParameter))]
        void DeleteProperty(DS.TPropertyTag PropertyTag);
        
        /// <summary>
        /// Takes the same tag sequence as DeleteProperties but returns an ObjectProperty sequence
        /// instead of nothing.
        /// </summary>
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("DeletePropertiesWithInfo")]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.EntityModNotStarted))]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.InvalidParameter))]
        [return: Ch.Elca.Iiop.Idl.IdlSequenceAttribute(0L)]
        DS.ObjectProperty[] DeletePropertiesWithInfo([Ch.Elca.Iiop.Idl.IdlSequenceAttribute(0L)] DS.TPropertyTag[] PropertyTags);
        
        /// <summary>
        /// Copies the listed property tags from this object into each object whose OID is given.
        /// Every operation that takes an IProgressCallback also declares StopAction, the exception
        /// that callback's SetPosition declares, so callers of these operations must be ready for
        /// it.
        /// </summary>
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("CopyProperties")]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.AccessDenied))]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.InvalidParameter))]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.ObjectNotExist))]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.ObjectsIsAlreadyOnModification))]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.StopAction))]
        void CopyProperties([Ch.Elca.Iiop.Idl.IdlSequenceAttribute(0L)] DS.TPropertyTag[] PropertyTagsToCopy, [Ch.Elca.Iiop.Idl.IdlSequenceAttribute(0L)] DS.OID[] ObjectsToCopyPropertiesIn, DS.IProgressCallback ProgressCallback);
        
        /// <summary>
        /// Copies this object under the destination object's container tag, leaving out the tags in
        /// PropertyTagsToExclude, and returns an OID.
        /// </summary>
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("CopyTo")]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.AccessDenied))]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.InvalidParameter))]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.ObjectNotExist))]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.StopAction))]
        DS.OID CopyTo(DS.OID oidDestinationObject, DS.TPropertyTag DestContainerPropertyTag, [Ch.Elca.Iiop.Idl.IdlSequenceAttribute(0L)] DS.TPropertyTag[] PropertyTagsToExclude, DS.IProgressCallback ProgressCallback);

        /// <summary>
        /// Creates a child in the container property named by the tag; ObjectNotExist is the only
        /// user exception declared.
        /// </summary>
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("CreateObject")]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.ObjectNotExist))]
        DS.IObject CreateObject(DS.TPropertyTag ContainerPropertyTag);

        /// <summary>
        /// Children are addressed by the pair of container tag and OID, the same pair DeleteObject,
        /// MoveObject and CopyObject use.
        /// </summary>
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("OpenObject")]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.AccessDenied))]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.InvalidParameter))]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.ObjectNotExist))]
        DS.IObject OpenObject(DS.TPropertyTag ContainerPropertyTag, DS.OID oidObject);
        
        /// <summary>
        /// DeleteInVirtualObject is declared only on the two delete operations, and
        /// ObjectsIsAlreadyOnModification is declared alongside it for objects that are already
        /// being modified.
        /// </summary>
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("DeleteObjects")]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.AccessDenied))]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.DeleteInVirtualObject))]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.ObjectNotExist))]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.ObjectsIsAlreadyOnModification))]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.StopAction))]
        void DeleteObjects([Ch.Elca.Iiop.Idl.IdlSequenceAttribute(0L)] DS.OID[] Objects, DS.TPropertyTag ContainerPropertyTag, DS.IProgressCallback progress);
        
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("DeleteObject")]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.AccessDenied))]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.DeleteInVirtualObject))]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.ObjectNotExist))]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.ObjectsIsAlreadyOnModification))]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.StopAction))]
        void DeleteObject(DS.OID oidObject, DS.TPropertyTag ContainerPropertyTag);
        
        /// <summary>
        /// Returns an IContainerTable over one container property; GetObjects below takes several
        /// container tags plus a NestingLevel instead.
        /// </summary>
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("GetContainerTable")]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.InvalidParameter))]
        DS.IContainerTable GetContainerTable(DS.TPropertyTag ContainerPropertyTag);
        
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("GetObjects")]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.InvalidParameter))]
        DS.IContainerTable GetObjects([Ch.Elca.Iiop.Idl.IdlSequenceAttribute(0L)] DS.TPropertyTag[] ContainerPropertyTags, DS.IObject_package.NestingLevel Destination);
        
        /// <summary>
        /// Each bulk operation has a single-object form without the callback (MoveObject,
        /// CopyObject, CopyObjectRef, DeleteObject); the bulk form sends all OIDs in one request.
        /// </summary>
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("MoveObjects")]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.AccessDenied))]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.InvalidParameter))]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.ObjectNotExist))]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.ObjectsIsAlreadyOnModification))]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.StopAction))]
        void MoveObjects([Ch.Elca.Iiop.Idl.IdlSequenceAttribute(0L)] DS.OID[] ObjectsToMove, DS.TPropertyTag SourceContainerPropertyTag, DS.OID oidDestinationObject, DS.TPropertyTag DestinationContainerPropertyTag, DS.IProgressCallback progress);
        
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("MoveObject")]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.AccessDenied))]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.InvalidParameter))]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.ObjectNotExist))]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.ObjectsIsAlreadyOnModification))]
        void MoveObject(DS.OID ObjectToMove, DS.TPropertyTag SourceContainerPropertyTag, DS.OID oidDestinationObject, DS.TPropertyTag DestinationContainerPropertyTag);
        
        /// <summary>
        /// Returns an OID sequence; CopyObjectRefs below takes the same inputs except the exclusion
        /// list and returns nothing.
        /// </summary>
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("CopyObjects")]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.AccessDenied))]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.InvalidParameter))]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.ObjectNotExist))]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.StopAction))]
        [return: Ch.Elca.Iiop.Idl.IdlSequenceAttribute(0L)]
        DS.OID[] CopyObjects([Ch.Elca.Iiop.Idl.IdlSequenceAttribute(0L)] DS.OID[] ObjectsToCopy, DS.TPropertyTag SourceContainerPropertyTag, DS.OID oidDestinationObject, DS.TPropertyTag DestinationContainerPropertyTag, [Ch.Elca.Iiop.Idl.IdlSequenceAttribute(0L)] DS.TPropertyTag[] PropertyTagsToExclude, DS.IProgressCallback progress);
        
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("CopyObject")]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.AccessDenied))]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.InvalidParameter))]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.ObjectNotExist))]
        DS.OID CopyObject(DS.OID ObjectToCopy, DS.TPropertyTag SourceContainerPropertyTag, DS.OID oidDestinationObject, DS.TPropertyTag DestinationContainerPropertyTag, [Ch.Elca.Iiop.Idl.IdlSequenceAttribute(0L)] DS.TPropertyTag[] PropertyTagsToExclude);
        
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("CopyObjectRefs")]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.AccessDenied))]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.InvalidParameter))]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.ObjectNotExist))]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.StopAction))]
        void CopyObjectRefs([Ch.Elca.Iiop.Idl.IdlSequenceAttribute(0L)] DS.OID[] ObjectsToCopy, DS.TPropertyTag SourceContainerPropertyTag, DS.OID oidDestinationObject, DS.TPropertyTag DestinationContainerPropertyTag, DS.IProgressCallback progress);

        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("CopyObjectRef")]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.AccessDenied))]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.InvalidParameter))]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.ObjectNotExist))]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.StopAction))]
        void CopyObjectRef(DS.OID ObjectToCopy, DS.TPropertyTag SourceContainerPropertyTag, DS.OID oidDestinationObject, DS.TPropertyTag DestinationContainerPropertyTag);

        /// <summary>
        /// This lookup and the next both take a tag and return sequences, one of OIDs and one of
        /// wstring location strings of the kind IObjectIdentification.LocationString holds.
        /// </summary>
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("GetObjectOIDsByPropertyTag")]
        [return: Ch.Elca.Iiop.Idl.IdlSequenceAttribute(0L)]
        DS.OID[] GetObjectOIDsByPropertyTag(DS.TPropertyTag PropertyTag);
        
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("GetObjectLocationStringsByPropertyTag")]
        [return: Ch.Elca.Iiop.Idl.WideCharAttribute(true)]
        [return: Ch.Elca.Iiop.Idl.IdlSequenceAttribute(0L)]
        [return: Ch.Elca.Iiop.Idl.StringValueAttribute()]
        string[] GetObjectLocationStringsByPropertyTag(DS.TPropertyTag PropertyTag);
        
        /// <summary>
        /// Reads the same property tags from many child objects in one call; the result is a
        /// sequence of sequences, which is why two IdlSequenceAttribute entries annotate the return
        /// value, one for each array level.
        /// </summary>
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("GetChildObjectProperties")]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.AccessDenied))]
        [Ch.Elca.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.InvalidParameter))]
        [return: Ch.Elca.Iiop.Idl.IdlSequenceAttribute(1L)]
        [return: Ch.Elca.Iiop.Idl.IdlSequenceAttribute(0L)]
        DS.ObjectProperty[][] GetChildObjectProperties([Ch.Elca.Iiop.Idl.IdlSequenceAttribute(0L)] DS.OID[] Objects, [Ch.Elca.Iiop.Idl.IdlSequenceAttribute(0L)] DS.TPropertyTag[] PropertyTags);
    }
}
