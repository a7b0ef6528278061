/*
 * Entry point of the History process: `Main` builds a `Program` that uses the History trace
 * source, applies thread localization after base initialization and supplies an `ExternalModule`
 * on request.
 */
using System.Diagnostics;

using EXT;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;

namespace Dravodor.JalmeZo.ExternalModules.History
{
	internal class Program : MainClass
	{
		private Program()
		{
			base.TraceSource = TraceSources.History.Instance;
		}

		protected override void Initialize()
		{
			base.Initialize();

			// Touching `Localization` here runs its static constructor, so the supported locales
			// are registered before the settings are applied.
			Localization.ApplyLocalizationSettingsToCurrentThread();
		}

		protected override IExternalModule CreateExternalModule()
		{
			return new ExternalModule();
		}

		private static int Main( string[] args )
		{
			return new Program().EntryPoint( args );
		}
	}
}
