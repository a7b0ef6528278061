namespace DS {
    using Ch.Rennolix.Iiop.Idl;
    
    
    /// <summary>
    /// Describes a property definition and is itself an IObject, so edits to these setters go
    /// through the same modification calls.
    /// </summary>
    [Ch.Rennolix.Iiop.Idl.InterfaceTypeAttribute(Ch.Rennolix.Iiop.Idl.IdlTypeInterface.ConcreteInterface)]
    [Ch.Rennolix.Iiop.Idl.RepositoryIDAttribute("IDL:DS/IPropertyInfo:1.0")]
    public interface IPropertyInfo : DS.IObject, Ch.Rennolix.Iiop.Idl.IIdlEntity {
        
        [Ch.Rennolix.Iiop.Idl.FromIdlNameAttribute("Name")]
        [Ch.Rennolix.Iiop.Idl.WideCharAttribute(true)]
        [Ch.Rennolix.Iiop.Idl.StringValueAttribute()]
        string Name {
            [Ch.Rennolix.Iiop.Idl.FromIdlNameAttribute("_get_Name")]
            [return: Ch.Rennolix.Iiop.Idl.WideCharAttribute(true)]
            [return: Ch.Rennolix.Iiop.Idl.StringValueAttribute()]
            get;
            [Ch.Rennolix.Iiop.Idl.FromIdlNameAttribute("_set_Name")]
            [param: Ch.Rennolix.Iiop.Idl.WideCharAttribute(true)]
            [param: Ch.Rennolix.Iiop.Idl.StringValueAttribute()]
            set;
        }
        
        /// <summary>
        /// Settable tag; other objects address the property by this tag, and GetPropertyTagByName
        /// looks it up by Name.
        /// </summary>
        [Ch.Rennolix.Iiop.Idl.FromIdlNameAttribute("Tag")]
        DS.TPropertyTag Tag {
            [Ch.Rennolix.Iiop.Idl.FromIdlNameAttribute("_get_Tag")]
            get;
            [Ch.Rennolix.Iiop.Idl.FromIdlNameAttribute("_set_Tag")]
            set;
        }
        
        [Ch.Rennolix.Iiop.Idl.FromIdlNameAttribute("ValueCategory")]
        DS.TValueCategory ValueCategory {
            [Ch.Rennolix.Iiop.Idl.FromIdlNameAttribute("_get_ValueCategory")]
            get;
            [Ch.Rennolix.Iiop.Idl.FromIdlNameAttribute("_set_ValueCategory")]
            set;
        }
        
        [Ch.Rennolix.Iiop.Idl.FromIdlNameAttribute("Inheritable")]
        bool Inheritable {
            [Ch.Rennolix.Iiop.Idl.FromIdlNameAttribute("_get_Inheritable")]
            get;
            [Ch.Rennolix.Iiop.Idl.FromIdlNameAttribute("_set_Inheritable")]
            set;
        }
    }
}
