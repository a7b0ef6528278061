/*
 * Holds the shared trace source for access control; subclasses get names of the form
 * AccessControl.name.
 */
namespace Dravodor.JalmeZo.ApplicationServer.AccessControl
{
	internal class TraceSource : MainTraceSource
	{
		private const string _Prefix = "AccessControl";

		public static readonly TraceSource Instance = new TraceSource();


		private TraceSource()
			: base(_Prefix)
		{ }

		protected TraceSource(string name)
			: base(_Prefix + '.' + name)
		{}
	}
}
