/*
 * Declares seven serializable value types in DS.Events, each marked as an IDL struct with a
 * repository ID so the IIOP.NET runtime can marshal it over CORBA/IIOP. Each type holds only
 * public fields of DS identifier, category and property-tag types, and has a constructor that
 * assigns every field from the parameter of the same name, with no checks or conversions. Most
 * payloads pair an object's OID and category with one or two parent OIDs, categories and container
 * property tags. Nothing here holds shared state or depends on call order, so any instance is
 * self-contained once constructed.
 */
using System;
using System.Runtime.InteropServices;
using DS;
using Ch.Elca.Iiop;
using Ch.Elca.Iiop.Idl;
namespace DS {
  namespace Events {
    /// <summary>
    /// The repository ID string is how the peer on the other end identifies this type, so changing
    /// it, or adding, removing or reordering fields, must be matched on both sides of the
    /// connection.
    /// </summary>
    [Serializable][IdlStructAttribute()][StructLayoutAttribute(LayoutKind.Auto)][RepositoryIDAttribute("IDL:DS/Events/ChildRemoved:1.0")]public struct ChildRemoved   : Ch.Elca.Iiop.Idl.IIdlEntity{
    
    public DS.OID ObjectId;
    
    public DS.TValueCategory ObjectCategory;
    
    public DS.OID ParentObjectId;
    
    public DS.TValueCategory ParentObjectCategory;
    
    public DS.TPropertyTag ContainerPropertyTag;
    
    
    /// <summary>
    /// Marshalled as an IDL sequence rather than a fixed array; in a default-constructed instance
    /// this field is null, not an empty array.
    /// </summary>
    [IdlSequence(0L)]public ObjectProperty[] ObjectProperties;
    /// <summary>
    /// Stores the caller's array reference as is, so later changes to that array show through this
    /// struct, and every copy of the struct shares the same array.
    /// </summary>
    public ChildRemoved(DS.OID ObjectId, DS.TValueCategory ObjectCategory, DS.OID ParentObjectId, DS.TValueCategory ParentObjectCategory, DS.TPropertyTag ContainerPropertyTag, ObjectProperty[] ObjectProperties) {
      this.ObjectId = ObjectId;
      this.ObjectCategory = ObjectCategory;
      this.ParentObjectId = ParentObjectId;
      this.ParentObjectCategory = ParentObjectCategory;
      this.ContainerPropertyTag = ContainerPropertyTag;
      this.ObjectProperties = ObjectProperties;
    }
    
    };

    /// <summary>
    /// Carries the same object, parent and container-tag fields as ChildRemoved but no property
    /// list.
    /// </summary>
    [Serializable][IdlStructAttribute()][StructLayoutAttribute(LayoutKind.Auto)][RepositoryIDAttribute("IDL:DS/Events/ChildRefDeleted:1.0")]public struct ChildRefDeleted   : Ch.Elca.Iiop.Idl.IIdlEntity{
    
    public DS.OID ObjectId;
    
    public DS.TValueCategory ObjectCategory;
    
    public DS.OID ParentObjectId;
    
    public DS.TValueCategory ParentObjectCategory;
    
    public DS.TPropertyTag ContainerPropertyTag;
    public ChildRefDeleted(DS.OID ObjectId, DS.TValueCategory ObjectCategory, DS.OID ParentObjectId, DS.TValueCategory ParentObjectCategory, DS.TPropertyTag ContainerPropertyTag) {
      this.ObjectId = ObjectId;
      this.ObjectCategory = ObjectCategory;
      this.ParentObjectId = ParentObjectId;
      this.ParentObjectCategory = ParentObjectCategory;
      this.ContainerPropertyTag = ContainerPropertyTag;
    }
    
    };

    /// <summary>
    /// Unlike ChildMoved, this payload carries the source object's id and category but no source
    /// parent id; the new copy gets its own NewObjectId.
    /// </summary>
    [Serializable][IdlStructAttribute()][StructLayoutAttribute(LayoutKind.Auto)][RepositoryIDAttribute("IDL:DS/Events/ChildCopied:1.0")]public struct ChildCopied   : Ch.Elca.Iiop.Idl.IIdlEntity{
    
    public DS.OID SourceObjectId;
    
    public DS.TValueCategory SourceObjectCategory;
    
    public DS.TPropertyTag OldParentContainerPropertyTag;
    
    public DS.OID NewObjectId;
    
    public DS.OID DestinationParentObjectId;
    
    public DS.TValueCategory DestinationParentObjectCategory;
    
    public DS.TPropertyTag NewParentContainerPropertyTag;
    /// <summary>
    /// Old and new container tags share a type and sit at positions three and seven, so swapping
    /// them compiles but produces a wrong event.
    /// </summary>
    public ChildCopied(DS.OID SourceObjectId, DS.TValueCategory SourceObjectCategory, DS.TPropertyTag OldParentContainerPropertyTag, DS.OID NewObjectId, DS.OID DestinationParentObjectId, DS.TValueCategory DestinationParentObjectCategory, DS.TPropertyTag NewParentContainerPropertyTag) {
      this.SourceObjectId = SourceObjectId;
      this.SourceObjectCategory = SourceObjectCategory;
      this.OldParentContainerPropertyTag = OldParentContainerPropertyTag;
      this.NewObjectId = NewObjectId;
      this.DestinationParentObjectId = DestinationParentObjectId;
      this.DestinationParentObjectCategory = DestinationParentObjectCategory;
      this.NewParentContainerPropertyTag = NewParentContainerPropertyTag;
    }
    
    };

    /// <summary>
    /// Holds a single ObjectId with no separate new id, unlike ChildCopied.
    /// </summary>
    [Serializable][IdlStructAttribute()][StructLayoutAttribute(LayoutKind.Auto)][RepositoryIDAttribute("IDL:DS/Events/ChildRefCopied:1.0")]public struct ChildRefCopied   : Ch.Elca.Iiop.Idl.IIdlEntity{
    
    public DS.OID ObjectId;
    
    public DS.TValueCategory ObjectCategory;
    
    public DS.OID DestinationParentObjectId;
    
    public DS.TValueCategory DestinationParentObjectCategory;
    
    public DS.TPropertyTag NewParentContainerPropertyTag;
    public ChildRefCopied(DS.OID ObjectId, DS.TValueCategory ObjectCategory, DS.OID DestinationParentObjectId, DS.TValueCategory DestinationParentObjectCategory, DS.TPropertyTag NewParentContainerPropertyTag) {
      this.ObjectId = ObjectId;
      this.ObjectCategory = ObjectCategory;
      this.DestinationParentObjectId = DestinationParentObjectId;
      this.DestinationParentObjectCategory = DestinationParentObjectCategory;
      this.NewParentContainerPropertyTag = NewParentContainerPropertyTag;
    }
    
    };

    /// <summary>
    /// Attribute order differs from the other structs, which does not change the type's metadata.
    /// </summary>
    [Serializable][IdlStructAttribute()][RepositoryIDAttribute("IDL:DS/Events/ChildMoved:1.0")][StructLayoutAttribute(LayoutKind.Auto)]public struct ChildMoved   : Ch.Elca.Iiop.Idl.IIdlEntity{
    
    public DS.OID ObjectId;
    
    public DS.TValueCategory ObjectCategory;
    
    public DS.OID SourceParentObjectId;
    
    public DS.TValueCategory SourceParentObjectCategory;
    
    public DS.OID DestinationParentObjectId;
    
    public DS.TValueCategory DestinationParentObjectCategory;
    
    /// <summary>
    /// The new tag is declared before the old one here, the reverse of ChildCopied, so code that
    /// relies on field order must treat the two types differently.
    /// </summary>
    public DS.TPropertyTag NewParentContainerPropertyTag;
    
    public DS.TPropertyTag OldParentContainerPropertyTag;
    /// <summary>
    /// The last two parameters are both TPropertyTag, new then old; swapping them compiles without
    /// warning, so call sites must follow this order.
    /// </summary>
    public ChildMoved(DS.OID ObjectId, DS.TValueCategory ObjectCategory, DS.OID SourceParentObjectId, DS.TValueCategory SourceParentObjectCategory, DS.OID DestinationParentObjectId, DS.TValueCategory DestinationParentObjectCategory, DS.TPropertyTag NewParentContainerPropertyTag, DS.TPropertyTag OldParentContainerPropertyTag) {
      this.ObjectId = ObjectId;
      this.ObjectCategory = ObjectCategory;
      this.SourceParentObjectId = SourceParentObjectId;
      this.SourceParentObjectCategory = SourceParentObjectCategory;
      this.DestinationParentObjectId = DestinationParentObjectId;
      this.DestinationParentObjectCategory = DestinationParentObjectCategory;
      this.NewParentContainerPropertyTag = NewParentContainerPropertyTag;
      this.OldParentContainerPropertyTag = OldParentContainerPropertyTag;
    }
    
    };

    [Serializable][IdlStructAttribute()][StructLayoutAttribute(LayoutKind.Auto)][RepositoryIDAttribute("IDL:DS/Events/StartTask:1.0")]public struct StartTask   : Ch.Elca.Iiop.Idl.IIdlEntity{
    
    public DS.OID TaskOID;
    
    /// <summary>
    /// Despite the name, this field holds a TValueCategory, not an OID.
    /// </summary>
    public DS.TValueCategory TaskCategoryOID;
    public StartTask(DS.OID TaskOID, DS.TValueCategory TaskCategoryOID) {
      this.TaskOID = TaskOID;
      this.TaskCategoryOID = TaskCategoryOID;
    }
    
    };

    /// <summary>
    /// The only payload here with a single field.
    /// </summary>
    [Serializable][IdlStructAttribute()][StructLayoutAttribute(LayoutKind.Auto)][RepositoryIDAttribute("IDL:DS/Events/SessionCloned:1.0")]public struct SessionCloned   : Ch.Elca.Iiop.Idl.IIdlEntity{
    
    public DS.OID ParentSessionUSID;
    public SessionCloned(DS.OID ParentSessionUSID) {
      this.ParentSessionUSID = ParentSessionUSID;
    }
    
    };

  }
  
}
