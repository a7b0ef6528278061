using System.Diagnostics;

namespace Dravodor.JalmeZo.ExternalModules.PushNotifications.TraceSources
{
	/// <summary>
	/// Trace source of the push notifications module. Written here because no part defines it;
	/// modelled on the other modules' TraceSources.Main.
	/// </summary>
	class Main : TraceSource
	{
		public static readonly Main Instance = new Main();

		public Main()
			: base("PushNotifications", SourceLevels.Information)
		{
		}
	}
}
