/*
 * One shared trace source for the LDAP protocol code, set to Information level, so verbose
 * messages are dropped unless configuration raises the switch. The helpers are marked conditional
 * on TRACE, so calls to them, including evaluation of their arguments, are removed from builds
 * without that symbol.
 */
using System;
using System.Diagnostics;

namespace Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Protocol
{
	internal sealed class TraceSource : System.Diagnostics.TraceSource
	{
		public static TraceSource Instance = new TraceSource();

		public TraceSource() : base("Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Protocol", SourceLevels.Information) {}

		[Conditional("TRACE")]
		public void TraceVerbose(string message)
		{
			this.TraceEvent(TraceEventType.Verbose, 0/*id*/, message);
		}

		[Conditional("TRACE")]
		public void TraceVerbose(string message, params Object[] args)
		{
			this.TraceEvent(TraceEventType.Verbose, 0/*id*/, message, args);
		}

		[Conditional("TRACE")]
		public void TraceError(string message)
		{
			this.TraceEvent(TraceEventType.Error, 0/*id*/, message);
		}

		[Conditional("TRACE")]
		public void TraceError(string message, params Object[] args)
		{
			this.TraceEvent(TraceEventType.Error, 0/*id*/, message, args);
		}
	}
}
