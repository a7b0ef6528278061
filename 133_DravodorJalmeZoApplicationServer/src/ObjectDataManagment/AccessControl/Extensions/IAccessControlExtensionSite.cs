/*
 * Context handed to access-control extensions: both access-control managers, the action being
 * validated, the affected object OIDs and a jagged array of affected property tags. The interface
 * is declared without a modifier, so it is internal.
 */
using System;

using SQI = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue;
using AR = Dravodor.JalmeZo.ApplicationServer.AccessControl;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Extensions
{
    interface IAccessControlExtensionSite
    {
        AR.IManager AccessControlManager { get; }
        IManager ObjectDataAccessControlManager { get; }
        ContextActionEnum Action { get; }
        DS.OID[] AffectedObjectOIDs { get; }
        DS.TPropertyTag[][] AffectedTags { get; }
    }
}
