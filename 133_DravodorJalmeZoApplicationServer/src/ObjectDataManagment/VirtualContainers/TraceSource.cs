/*
 * Provides one shared verbose-level trace source for this namespace, and derived sources get their
 * own name added after the namespace prefix and a dot.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer;
using System.Diagnostics;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.VirtualContainers
{
	class TraceSource : MainTraceSource
	{
		private const string _Prefix = "ObjectDataManagment.VirtualContainers";

		private TraceSource()
			: base(_Prefix, SourceLevels.Verbose)
		{ }

		protected TraceSource(string name)
			: base(String.Concat(_Prefix, ".", name), SourceLevels.Verbose)
		{ }

		public static readonly TraceSource Instance = new TraceSource();
	}
}
