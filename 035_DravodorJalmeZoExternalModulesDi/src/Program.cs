/*
 * Process entry point for the module. Main builds a Program and passes the arguments to the base
 * EntryPoint, returning its exit code, and the base obtains the module through
 * CreateExternalModule.
 */
using System.Runtime.Remoting;
using FDM = Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using FDMI = Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;
using FD = Dravodor.JalmeZo.ApplicationServer;


namespace Dravodor.JalmeZo.ExternalModules.DirectoryIntegration
{
	class Program : FDMI.MainClass
	{
		private Program()
		{
			// Assigned in the constructor so the base class has the module's shared trace source
			// before EntryPoint runs.
			this.TraceSource = Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.TraceSource.Instance;
		}

		#region MainClass implementation
		/// <summary>
		/// Creates instance of directory integration external module
		/// </summary>
		/// <returns>JalmeZo external module</returns>
		protected override EXT.IExternalModule CreateExternalModule()
		{
			return new ExternalModule();
		}
		#endregion

		static int Main(string[] args)
		{
			return new Program().EntryPoint(args);
		}
	}
}
