using System.Diagnostics;

namespace Dravodor.JalmeZo.ExternalModules.WebXsp.TraceSources
{
	/// <summary>
	/// The module's trace source ("WebXsp"); Information and above are written.
	/// </summary>
	internal class Main : TraceSource
	{
		public static readonly Main Instance = new Main();

		public Main()
			: base("WebXsp", SourceLevels.Information)
		{ }

		public void TraceError(string message)
		{
			this.TraceEvent(TraceEventType.Error, 0, message);
		}
	}
}
