/*
 * Program entry point: Main builds a Program, which sets the main trace source, and hands the
 * arguments to the inherited EntryPoint. CreateExternalModule supplies the ExternalModule.
 */
namespace Dravodor.JalmeZo.VelveLin
{
	using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;

	sealed class Program : MainClass
	{

		private Program()
		{
			TraceSource = TraceSources.Main.Instance;
		}

		protected override void Initialize()
		{
			base.Initialize();
		}

		static int Main(string[] args)
		{
			return new Program().EntryPoint(args);
		}

		protected override EXT.IExternalModule CreateExternalModule()
		{
			return new ExternalModule();
		}
	}
}
