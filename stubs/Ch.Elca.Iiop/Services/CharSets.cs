// Stand-in for the outside IIOP remoting library (IIOP.NET style), written from its callers:
// the OSF code set ids the ORB negotiates for char and wchar data.
namespace Ch.Elca.Iiop.Services {

    public enum CharSet {
        UTF8 = 0x05010001
    }

    public enum WCharSet {
        UTF16 = 0x00010109
    }
}
