#region Using Directives

using System;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;

#endregion

[assembly: AssemblyCompany("DRAVODOR, Ltd.")]
[assembly: AssemblyProduct("JalmeZo Application Server")]
[assembly: AssemblyCopyright("Copyright ©Dravodor, 2009")]
[assembly: ComVisible(false)]
[assembly: AssemblyVersion("2.2.2.3")]
[assembly: AssemblyFileVersion("2.2.2.3")]
[assembly: Guid("DB53F014-E297-4faf-A836-74477F4BF261")]
