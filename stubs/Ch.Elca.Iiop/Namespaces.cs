// Stand-in for the outside IIOP remoting library (IIOP.NET style), written from its callers.
// The callers name these namespaces of the library in using directives but call none of their
// types; one internal marker each lets those directives resolve.
namespace Ch.Elca.Iiop.Marshalling { internal static class NamespaceMarker { } }
namespace Ch.Elca.Iiop.Marshalling.Types { internal static class NamespaceMarker { } }
namespace Ch.Elca.Iiop.CdrSerialization { internal static class NamespaceMarker { } }
namespace Ch.Elca.Iiop.CorbaObjRef { internal static class NamespaceMarker { } }
namespace Ch.Elca.Iiop.PortableServer { internal static class NamespaceMarker { } }
namespace org.omg.CORBA { internal static class NamespaceMarker { } }
namespace omg.org.IOP { internal static class NamespaceMarker { } }
namespace omg.org.PortableInterceptor { internal static class NamespaceMarker { } }
