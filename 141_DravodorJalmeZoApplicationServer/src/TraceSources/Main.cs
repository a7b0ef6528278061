/*
 * Holds the single shared Information-level trace source used by the MSSQL provider.
 */
namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MSSQL.TraceSources
{
	class Main : TraceSource
	{
		public Main()
			: base("", System.Diagnostics.SourceLevels.Information)
		{
		}

		public static Main Instance = new Main();
	}
}
