/*
 * Gives a remote entity two read-only identities, a wstring LocationString and an OID Id, each
 * read through its own _get_ operation; IObject and IStorable both inherit it.
 */
namespace DS {
    using Ch.Elca.Iiop.Idl;
    
    
    [Ch.Elca.Iiop.Idl.InterfaceTypeAttribute(Ch.Elca.Iiop.Idl.IdlTypeInterface.ConcreteInterface)]
    [Ch.Elca.Iiop.Idl.RepositoryIDAttribute("IDL:DS/IObjectIdentification:1.0")]
    public interface IObjectIdentification : Ch.Elca.Iiop.Idl.IIdlEntity {
        
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("LocationString")]
        [Ch.Elca.Iiop.Idl.WideCharAttribute(true)]
        [Ch.Elca.Iiop.Idl.StringValueAttribute()]
        string LocationString {
            [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_LocationString")]
            [return: Ch.Elca.Iiop.Idl.WideCharAttribute(true)]
            [return: Ch.Elca.Iiop.Idl.StringValueAttribute()]
            get;
        }
        
        /// <summary>
        /// Same OID type that IObject uses to address child objects and categories.
        /// </summary>
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("Id")]
        DS.OID Id {
            [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_Id")]
            get;
        }
    }
}
