// Stand-in for the outside IIOP remoting library (IIOP.NET style), written from its callers:
// the IDL mapping attributes that IDL-generated types carry. The stand-in transport serializes
// with .NET Remoting, so these attributes only mark the IDL shape and are not read.
using System;

namespace Ch.Elca.Iiop.Idl {

    /// <summary>Marks a type as mapped from IDL.</summary>
    public interface IIdlEntity { }

    public enum IdlTypeInterface {
        ConcreteInterface = 0,
        normal_interface = 0,
        AbstractInterface = 1
    }

    public enum IdlTypeObject {
        Any = 0,
        AnyType = 0
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class RepositoryIDAttribute : Attribute {
        public RepositoryIDAttribute(string id) { }
    }

    [AttributeUsage(AttributeTargets.Interface | AttributeTargets.Class)]
    public sealed class InterfaceTypeAttribute : Attribute {
        public InterfaceTypeAttribute(IdlTypeInterface idlType) { }
    }

    [AttributeUsage(AttributeTargets.Struct | AttributeTargets.Class)]
    public sealed class IdlStructAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Struct | AttributeTargets.Class)]
    public sealed class IdlUnionAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Enum)]
    public sealed class IdlEnumAttribute : Attribute { }

    /// <summary>One per array dimension; orderNr numbers the dimensions from the outside in.</summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class IdlSequenceAttribute : Attribute {
        public IdlSequenceAttribute(long orderNr) { }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class StringValueAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class WideCharAttribute : Attribute {
        public WideCharAttribute(bool isAllowed) { }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class FromIdlNameAttribute : Attribute {
        public FromIdlNameAttribute(string idlName) { }
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class ThrowsIdlExceptionAttribute : Attribute {
        public ThrowsIdlExceptionAttribute(Type exceptionType) { }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class ObjectIdlTypeAttribute : Attribute {
        public ObjectIdlTypeAttribute(IdlTypeObject idlType) { }
    }

    /// <summary>Names the overload that keeps the plain IDL operation name.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class FirstOverloadSignatureAttribute : Attribute { }

    /// <summary>The interface a remoted class answers to.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class SupportedInterfaceAttribute : Attribute {
        public SupportedInterfaceAttribute(Type fromType) { }
    }

    /// <summary>Process-wide IDL mapping switches.</summary>
    public sealed class MappingConfiguration {
        public static MappingConfiguration Instance { get; } = new MappingConfiguration();
        private MappingConfiguration() { }
        public bool UseBoxedInAny { get; set; } = true;
    }
}
