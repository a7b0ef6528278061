namespace DS {
    using System;
    using Ch.Rennolix.Iiop.Idl;
    
    
    /// <summary>
    /// Sent over IIOP by ordinal, so the numeric values must not change.
    /// </summary>
    [System.Serializable()]
    [Ch.Rennolix.Iiop.Idl.RepositoryIDAttribute("IDL:DS/PropertySortEnum:1.0")]
    [Ch.Rennolix.Iiop.Idl.IdlEnumAttribute()]
    public enum PropertySortEnum {
        
        eSimpleProperty = 0,
        
        eObjectProperty = 1,
    }
}
