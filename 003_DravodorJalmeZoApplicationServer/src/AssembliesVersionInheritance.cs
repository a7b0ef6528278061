/*
 * The static constructor passes the assemblies holding ISession and FD.IUserSession to
 * AddAssemblies; calling Activate makes that constructor run.
 */
using System.Reflection;

namespace Dravodor.JalmeZo.ApplicationServer
{
	public static class AssembliesVersionInheritance
	{
		static AssembliesVersionInheritance()
		{
			AddAssemblies(
				typeof(ISession).Assembly,
				typeof(FD.IUserSession).Assembly);
		}

		public static void AddAssemblies(params Assembly[] assemblies) {}
		
		public static void Activate() {}
	}
}
