using System;
using System.Reflection;
using System.Runtime.InteropServices;

#region Type registration

[assembly: Ch.Elca.Iiop.Services.SupportedInterfaceAttribute(typeof(FD.IAccessRoot), Version = "3.0")]

#endregion Type registration

[assembly: AssemblyTitle("Dravodor.JalmeZo.ApplicationServer.dll")]
[assembly: CLSCompliant(false)]

namespace Dravodor.JalmeZo
{
    internal static class VersionAssemblyInfo
    {
        public const string InformationalVersion = "7.2 (Release build 7.2.78.23752)";
        public const long BuildTimestamp = 133549747050429118L;
    }
}
