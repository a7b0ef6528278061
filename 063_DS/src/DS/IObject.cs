namespace DS {
    using Ch.Rennolix.Iiop.Idl;
    
    
    /// <summary>
    /// Remote object with properties and child containers; every member is a call to the server, so
    /// each access can fail with a transport error as well as the IDL exceptions listed.
    /// </summary>
    [Ch.Rennolix.Iiop.Idl.InterfaceTypeAttribute(Ch.Rennolix.Iiop.Idl.IdlTypeInterface.ConcreteInterface)]
    [Ch.Rennolix.Iiop.Idl.RepositoryIDAttribute("IDL:DS/IObject:1.0")]
    public interface IObject : DS.ITransactiveEntity, DS.IACLObject, DS.ISerializable, DS.IObjectIdentification, DS.IFilter, DS.IFiltersCollection, Ch.Rennolix.Iiop.Idl.IIdlEntity {
        
        [Ch.Rennolix.Iiop.Idl.FromIdlNameAttribute("OpenParentObject")]
        DS.IObject OpenParentObject();
        
        /// <summary>
        /// Tag of the container property in the parent object that holds this object, which pairs
        /// with OpenParentObject to locate this object in its parent.
        /// </summary>
        [Ch.Rennolix.Iiop.Idl.FromIdlNameAttribute("ParentObjectContainerTag")]
        DS.TPropertyTag ParentObjectContainerTag {
            [Ch.Rennolix.Iiop.Idl.FromIdlNameAttribute("_get_ParentObjectContainerTag")]
            get;
        }
        
        /// <summary>
        /// Settable; like the other property writes it goes to the server, and IsA tests against a
        /// category id of the same OID type.
        /// </summary>
        [Ch.Rennolix.Iiop.Idl.FromIdlNameAttribute("CategoryId")]
        DS.OID CategoryId {
            [Ch.Rennolix.Iiop.Idl.FromIdlNameAttribute("_get_CategoryId")]
            get;
            [Ch.Rennolix.Iiop.Idl.FromIdlNameAttribute("_set_CategoryId")]
            set;
        }
        
        [Ch.Rennolix.Iiop.Idl.FromIdlNameAttribute("IsA")]
        bool IsA(DS.OID CategoryId);
        
        [Ch.Rennolix.Iiop.Idl.FromIdlNameAttribute("PropertyTags")]
        [Ch.Rennolix.Iiop.Idl.IdlSequenceAttribute(0L)]
        DS.TPropertyTag[] PropertyTags {
            [Ch.Rennolix.Iiop.Idl.FromIdlNameAttribute("_get_PropertyTags")]
            [return: Ch.Rennolix.Iiop.Idl.IdlSequenceAttribute(0L)]
            get;
        }
        
        /// <summary>
        /// Throws AccessDenied or InvalidParameter; the result is a sequence of properties for the
        /// tags passed in.
        /// </summary>
        [Ch.Rennolix.Iiop.Idl.FromIdlNameAttribute("GetProperties")]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.AccessDenied))]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.InvalidParameter))]
        [return: Ch.Rennolix.Iiop.Idl.IdlSequenceAttribute(0L)]
        DS.ObjectProperty[] GetProperties([Ch.Rennolix.Iiop.Idl.IdlSequenceAttribute(0L)] DS.TPropertyTag[] PropertyTags);
        
        [Ch.Rennolix.Iiop.Idl.FromIdlNameAttribute("GetPropertyTagByName")]
        DS.TPropertyTag GetPropertyTagByName([Ch.Rennolix.Iiop.Idl.WideCharAttribute(true)] [Ch.Rennolix.Iiop.Idl.StringValueAttribute()] string PropertyName);
        
        [Ch.Rennolix.Iiop.Idl.FromIdlNameAttribute("GetProperty")]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.AccessDenied))]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.InvalidParameter))]
        DS.ObjectProperty GetProperty(DS.TPropertyTag PropertyTag);
        
        /// <summary>
        /// Despite the name, the IDL still declares AccessDenied and InvalidParameter, so callers
        /// must keep handling both.
        /// </summary>
        [Ch.Rennolix.Iiop.Idl.FromIdlNameAttribute("GetPropertyNoThrow")]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.AccessDenied))]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.InvalidParameter))]
        DS.ObjectProperty GetPropertyNoThrow(DS.TPropertyTag PropertyTag);
        
        /// <summary>
        /// Declares EntityModNotStarted, so BeginModification is expected before opening a
        /// property; the returned iterator reads or writes its bytes per AccessMode.
        /// </summary>
        [Ch.Rennolix.Iiop.Idl.FromIdlNameAttribute("OpenProperty")]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.EntityModNotStarted))]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.PropertyNotExist))]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.InvalidParameter))]
        DS.IStreamIterator OpenProperty(DS.TPropertyTag PropertyTag, DS.IObject_package.PropertyAccessMode AccessMode);
        
        /// <summary>
        /// Writes declare EntityModNotStarted: call BeginModification first, then SaveChanges or
        /// RollbackChanges.
        /// </summary>
        [Ch.Rennolix.Iiop.Idl.FromIdlNameAttribute("SetProperties")]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.EntityModNotStarted))]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.InvalidParameter))]
        void SetProperties([Ch.Rennolix.Iiop.Idl.IdlSequenceAttribute(0L)] DS.ObjectProperty[] Properties);
        
        [Ch.Rennolix.Iiop.Idl.FromIdlNameAttribute("SetProperty")]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.EntityModNotStarted))]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.InvalidParameter))]
        void SetProperty(DS.ObjectProperty _Property);
        
        [Ch.Rennolix.Iiop.Idl.FromIdlNameAttribute("DeleteProperties")]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.EntityModNotStarted))]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.InvalidParameter))]
        void DeleteProperties([Ch.Rennolix.Iiop.Idl.IdlSequenceAttribute(0L)] DS.TPropertyTag[] PropertyTags);
        
        [Ch.Rennolix.Iiop.Idl.FromIdlNameAttribute("DeleteProperty")]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.EntityModNotStarted))]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.InvalidParameter))]
        void DeleteProperty(DS.TPropertyTag PropertyTag);
        
        /// <summary>
        /// Same precondition as DeleteProperties, but also returns properties for the deleted tags.
        /// </summary>
        [Ch.Rennolix.Iiop.Idl.FromIdlNameAttribute("DeletePropertiesWithInfo")]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.EntityModNotStarted))]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.InvalidParameter))]
        [return: Ch.Rennolix.Iiop.Idl.IdlSequenceAttribute(0L)]
        DS.ObjectProperty[] DeletePropertiesWithInfo([Ch.Rennolix.Iiop.Idl.IdlSequenceAttribute(0L)] DS.TPropertyTag[] PropertyTags);
        
        /// <summary>
        /// Declares ObjectsIsAlreadyOnModification for targets already under modification, and
        /// StopAction when the progress callback cancels.
        /// </summary>
        [Ch.Rennolix.Iiop.Idl.FromIdlNameAttribute("CopyProperties")]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.AccessDenied))]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.InvalidParameter))]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.ObjectNotExist))]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.ObjectsIsAlreadyOnModification))]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.StopAction))]
        void CopyProperties([Ch.Rennolix.Iiop.Idl.IdlSequenceAttribute(0L)] DS.TPropertyTag[] PropertyTagsToCopy, [Ch.Rennolix.Iiop.Idl.IdlSequenceAttribute(0L)] DS.OID[] ObjectsToCopyPropertiesIn, DS.IProgressCallback ProgressCallback);
        
        /// <summary>
        /// Returns the OID of the new copy; tags in PropertyTagsToExclude are left out, and
        /// StopAction means the callback cancelled.
        /// </summary>
        [Ch.Rennolix.Iiop.Idl.FromIdlNameAttribute("CopyTo")]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.AccessDenied))]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.InvalidParameter))]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.ObjectNotExist))]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.StopAction))]
        DS.OID CopyTo(DS.OID oidDestinationObject, DS.TPropertyTag DestContainerPropertyTag, [Ch.Rennolix.Iiop.Idl.IdlSequenceAttribute(0L)] DS.TPropertyTag[] PropertyTagsToExclude, DS.IProgressCallback ProgressCallback);

        [Ch.Rennolix.Iiop.Idl.FromIdlNameAttribute("CreateObject")]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.ObjectNotExist))]
        DS.IObject CreateObject(DS.TPropertyTag ContainerPropertyTag);

        [Ch.Rennolix.Iiop.Idl.FromIdlNameAttribute("OpenObject")]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.AccessDenied))]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.InvalidParameter))]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.ObjectNotExist))]
        DS.IObject OpenObject(DS.TPropertyTag ContainerPropertyTag, DS.OID oidObject);
        
        /// <summary>
        /// Bulk delete with progress; DeleteInVirtualObject is declared, and StopAction reports
        /// cancellation via the callback.
        /// </summary>
        [Ch.Rennolix.Iiop.Idl.FromIdlNameAttribute("DeleteObjects")]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.AccessDenied))]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.DeleteInVirtualObject))]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.ObjectNotExist))]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.ObjectsIsAlreadyOnModification))]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.StopAction))]
        void DeleteObjects([Ch.Rennolix.Iiop.Idl.IdlSequenceAttribute(0L)] DS.OID[] Objects, DS.TPropertyTag ContainerPropertyTag, DS.IProgressCallback progress);
        
        /// <summary>
        /// Declares StopAction even though no callback is passed.
        /// </summary>
        [Ch.Rennolix.Iiop.Idl.FromIdlNameAttribute("DeleteObject")]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.AccessDenied))]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.DeleteInVirtualObject))]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.ObjectNotExist))]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.ObjectsIsAlreadyOnModification))]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.StopAction))]
        void DeleteObject(DS.OID oidObject, DS.TPropertyTag ContainerPropertyTag);
        
        [Ch.Rennolix.Iiop.Idl.FromIdlNameAttribute("GetContainerTable")]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.InvalidParameter))]
        DS.IContainerTable GetContainerTable(DS.TPropertyTag ContainerPropertyTag);
        
        [Ch.Rennolix.Iiop.Idl.FromIdlNameAttribute("GetObjects")]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.InvalidParameter))]
        DS.IContainerTable GetObjects([Ch.Rennolix.Iiop.Idl.IdlSequenceAttribute(0L)] DS.TPropertyTag[] ContainerPropertyTags, DS.IObject_package.NestingLevel Destination);
        
        /// <summary>
        /// Moves between containers, possibly into another object's container; StopAction comes
        /// from the progress callback.
        /// </summary>
        [Ch.Rennolix.Iiop.Idl.FromIdlNameAttribute("MoveObjects")]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.AccessDenied))]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.InvalidParameter))]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.ObjectNotExist))]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.ObjectsIsAlreadyOnModification))]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.StopAction))]
        void MoveObjects([Ch.Rennolix.Iiop.Idl.IdlSequenceAttribute(0L)] DS.OID[] ObjectsToMove, DS.TPropertyTag SourceContainerPropertyTag, DS.OID oidDestinationObject, DS.TPropertyTag DestinationContainerPropertyTag, DS.IProgressCallback progress);
        
        /// <summary>
        /// Single-object form without a callback, so StopAction is not declared here.
        /// </summary>
        [Ch.Rennolix.Iiop.Idl.FromIdlNameAttribute("MoveObject")]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.AccessDenied))]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.InvalidParameter))]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.ObjectNotExist))]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.ObjectsIsAlreadyOnModification))]
        void MoveObject(DS.OID ObjectToMove, DS.TPropertyTag SourceContainerPropertyTag, DS.OID oidDestinationObject, DS.TPropertyTag DestinationContainerPropertyTag);
        
        /// <summary>
        /// Returns a sequence of OIDs for the copies.
        /// </summary>
        [Ch.Rennolix.Iiop.Idl.FromIdlNameAttribute("CopyObjects")]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.AccessDenied))]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.InvalidParameter))]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.ObjectNotExist))]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.StopAction))]
        [return: Ch.Rennolix.Iiop.Idl.IdlSequenceAttribute(0L)]
        DS.OID[] CopyObjects([Ch.Rennolix.Iiop.Idl.IdlSequenceAttribute(0L)] DS.OID[] ObjectsToCopy, DS.TPropertyTag SourceContainerPropertyTag, DS.OID oidDestinationObject, DS.TPropertyTag DestinationContainerPropertyTag, [Ch.Rennolix.Iiop.Idl.IdlSequenceAttribute(0L)] DS.TPropertyTag[] PropertyTagsToExclude, DS.IProgressCallback progress);
        
        [Ch.Rennolix.Iiop.Idl.FromIdlNameAttribute("CopyObject")]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.AccessDenied))]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.InvalidParameter))]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.ObjectNotExist))]
        DS.OID CopyObject(DS.OID ObjectToCopy, DS.TPropertyTag SourceContainerPropertyTag, DS.OID oidDestinationObject, DS.TPropertyTag DestinationContainerPropertyTag, [Ch.Rennolix.Iiop.Idl.IdlSequenceAttribute(0L)] DS.TPropertyTag[] PropertyTagsToExclude);
        
        /// <summary>
        /// Differs from CopyObjects by returning nothing and taking no exclusion list.
        /// </summary>
        [Ch.Rennolix.Iiop.Idl.FromIdlNameAttribute("CopyObjectRefs")]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.AccessDenied))]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.InvalidParameter))]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.ObjectNotExist))]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.StopAction))]
        void CopyObjectRefs([Ch.Rennolix.Iiop.Idl.IdlSequenceAttribute(0L)] DS.OID[] ObjectsToCopy, DS.TPropertyTag SourceContainerPropertyTag, DS.OID oidDestinationObject, DS.TPropertyTag DestinationContainerPropertyTag, DS.IProgressCallback progress);

        [Ch.Rennolix.Iiop.Idl.FromIdlNameAttribute("CopyObjectRef")]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.AccessDenied))]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.InvalidParameter))]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.ObjectNotExist))]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.StopAction))]
        void CopyObjectRef(DS.OID ObjectToCopy, DS.TPropertyTag SourceContainerPropertyTag, DS.OID oidDestinationObject, DS.TPropertyTag DestinationContainerPropertyTag);

        [Ch.Rennolix.Iiop.Idl.FromIdlNameAttribute("GetObjectOIDsByPropertyTag")]
        [return: Ch.Rennolix.Iiop.Idl.IdlSequenceAttribute(0L)]
        DS.OID[] GetObjectOIDsByPropertyTag(DS.TPropertyTag PropertyTag);
        
        /// <summary>
        /// Wide strings, one per object found under the tag.
        /// </summary>
        [Ch.Rennolix.Iiop.Idl.FromIdlNameAttribute("GetObjectLocationStringsByPropertyTag")]
        [return: Ch.Rennolix.Iiop.Idl.WideCharAttribute(true)]
        [return: Ch.Rennolix.Iiop.Idl.IdlSequenceAttribute(0L)]
        [return: Ch.Rennolix.Iiop.Idl.StringValueAttribute()]
        string[] GetObjectLocationStringsByPropertyTag(DS.TPropertyTag PropertyTag);
        
        /// <summary>
        /// Nested sequence: the outer sequence is per child object, the inner one holds its
        /// properties.
        /// </summary>
        [Ch.Rennolix.Iiop.Idl.FromIdlNameAttribute("GetChildObjectProperties")]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.AccessDenied))]
        [Ch.Rennolix.Iiop.Idl.ThrowsIdlExceptionAttribute(typeof(DS.InvalidParameter))]
        [return: Ch.Rennolix.Iiop.Idl.IdlSequenceAttribute(1L)]
        [return: Ch.Rennolix.Iiop.Idl.IdlSequenceAttribute(0L)]
        DS.ObjectProperty[][] GetChildObjectProperties([Ch.Rennolix.Iiop.Idl.IdlSequenceAttribute(0L)] DS.OID[] Objects, [Ch.Rennolix.Iiop.Idl.IdlSequenceAttribute(0L)] DS.TPropertyTag[] PropertyTags);
    }
}
