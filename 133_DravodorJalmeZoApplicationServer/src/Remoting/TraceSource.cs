/*
 * Trace source for remoting code. The shared instance uses the name "Remoting", and subclasses use
 * "Remoting." followed by their own name.
 */
namespace Dravodor.JalmeZo.ApplicationServer.Remoting
{
	class TraceSource: Dravodor.JalmeZo.ApplicationServer.MainTraceSource
	{
		const string _Prefix = "Remoting";

		static public readonly TraceSource Instance = new TraceSource();

		TraceSource()
			: base(_Prefix)
		{}
		protected TraceSource(string name)
			: base(_Prefix + "." + name)
		{}
	}
}
