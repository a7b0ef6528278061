/*
 * Verbose-level trace source for messaging: the singleton is named "Messaging", and subclasses get
 * names of the form "Messaging.name".
 */
using System.Diagnostics;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging
{
	internal class TraceSource: Dravodor.JalmeZo.ApplicationServer.MainTraceSource
	{
		private new const string _Prefix = "Messaging";

		public static readonly new TraceSource Instance = new TraceSource();

		private TraceSource(): base(_Prefix, SourceLevels.Verbose) {}

		protected TraceSource(string name)
			: base(_Prefix + '.' + name, SourceLevels.Verbose)
		{}
	}
}
