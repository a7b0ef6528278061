// Stand-in for the outside IIOP remoting library (IIOP.NET style), written from its callers:
// names, at assembly level, an interface the assembly's services offer and its version.
using System;

namespace Ch.Elca.Iiop.Services {

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class SupportedInterfaceAttribute : Attribute {
        public SupportedInterfaceAttribute(Type fromType) { }
        public string Version { get; set; }
    }
}
