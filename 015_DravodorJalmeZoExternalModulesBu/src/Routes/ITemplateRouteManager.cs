/*
 * Disposable contract that exports a route template by OID and imports one under a parent OID and
 * container tag.
 */
using System;
using DS;
using Dravodor.JalmeZo.ApplicationServer.IO;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes
{
    public interface ITemplateRouteManager : IDisposable
    {
		StreamEx Export(OID routeTemplateOID);
		StreamEx Import(OID parentOID, TPropertyTag containerPropertTag);
    }
}
