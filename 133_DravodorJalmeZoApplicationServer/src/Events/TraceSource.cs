/*
 * Provides one shared trace source named ServerEvents at verbose level; derived classes get
 * sources named ServerEvents followed by a dot and their own name.
 */
using System.Diagnostics;

namespace Dravodor.JalmeZo.ApplicationServer.Events
{
	class TraceSource : MainTraceSource
	{
		public static readonly TraceSource Instance = new TraceSource();
		const string _Prefix = "ServerEvents";

		private TraceSource()
			: base(_Prefix, SourceLevels.Verbose)
		{ }

		protected TraceSource(string name)
			: base(_Prefix + '.' + name, SourceLevels.Verbose)
		{ }
	}
}
