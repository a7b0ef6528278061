/*
 * Tells simple properties from object properties as an IDL enum; CORBA sends an enum as its
 * ordinal, so 0 and 1 must keep matching the order in the IDL declaration.
 */
namespace DS {
    using System;
    using Ch.Elca.Iiop.Idl;
    
    
    [System.Serializable()]
    [Ch.Elca.Iiop.Idl.RepositoryIDAttribute("IDL:DS/PropertySortEnum:1.0")]
    [Ch.Elca.Iiop.Idl.IdlEnumAttribute()]
    public enum PropertySortEnum {
        
        eSimpleProperty = 0,
        
        eObjectProperty = 1,
    }
}
