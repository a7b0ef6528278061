/*
 * Configures a web site using an application-server session, logging through the given trace
 * source.
 */
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using System.Diagnostics;
using ASI = Dravodor.JalmeZo.ApplicationServer;

namespace Dravodor.JalmeZo.ExternalModules.WebXsp.WebSites
{
    public interface IWebSiteConfiguration
	{
        void Configure(ASI.ISession session, TraceSource traceSource);
	}
}
