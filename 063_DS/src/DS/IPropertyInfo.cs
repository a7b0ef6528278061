/*
 * Describes one property definition: its wstring Name, its TPropertyTag, its TValueCategory and
 * whether it is Inheritable, each a read-write IDL attribute with separate _get_ and _set_
 * operations. Because it extends IObject, a property description is itself a stored object with
 * its own properties, transaction calls and identity.
 */
namespace DS {
    using Ch.Elca.Iiop.Idl;
    
    
    [Ch.Elca.Iiop.Idl.InterfaceTypeAttribute(Ch.Elca.Iiop.Idl.IdlTypeInterface.ConcreteInterface)]
    [Ch.Elca.Iiop.Idl.RepositoryIDAttribute("IDL:DS/IPropertyInfo:1.0")]
    public interface IPropertyInfo : DS.IObject, Ch.Elca.Iiop.Idl.IIdlEntity {
        
        /// <summary>
        /// WideChar(true) and StringValue appear on the attribute, on the getter's return and on
        /// the setter's parameter, since each accessor is marshalled as its own operation carrying
        /// its own wstring.
        /// </summary>
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("Name")]
        [Ch.Elca.Iiop.Idl.WideCharAttribute(true)]
        [Ch.Elca.Iiop.Idl.StringValueAttribute()]
        string Name {
            [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_Name")]
            [return: Ch.Elca.Iiop.Idl.WideCharAttribute(true)]
            [return: Ch.Elca.Iiop.Idl.StringValueAttribute()]
            get;
            [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_set_Name")]
            [param: Ch.Elca.Iiop.Idl.WideCharAttribute(true)]
            [param: Ch.Elca.Iiop.Idl.StringValueAttribute()]
            set;
        }
        
        /// <summary>
        /// Name and Tag are the two values IObject.GetPropertyTagByName connects, going from a name
        /// to a tag.
        /// </summary>
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("Tag")]
        DS.TPropertyTag Tag {
            [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_Tag")]
            get;
            [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_set_Tag")]
            set;
        }
        
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("ValueCategory")]
        DS.TValueCategory ValueCategory {
            [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_ValueCategory")]
            get;
            [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_set_ValueCategory")]
            set;
        }
        
        [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("Inheritable")]
        bool Inheritable {
            [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_get_Inheritable")]
            get;
            [Ch.Elca.Iiop.Idl.FromIdlNameAttribute("_set_Inheritable")]
            set;
        }
    }
}
