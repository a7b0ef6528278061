/*
 * Process entry point: Main builds a Program, which sets the trace source, and hands the arguments
 * to the base EntryPoint; CreateExternalModule supplies ExternalModule.
 */
using EXT;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments
{
	class Program : MainClass
	{
		private Program()
		{
			TraceSource = TraceSources.Main.Instance;
		}

		#region Переопределенные члены

		protected override IExternalModule CreateExternalModule()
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
