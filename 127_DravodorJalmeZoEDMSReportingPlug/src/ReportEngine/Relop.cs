/*
 * Four operator values: Not, Unspecified, RelopEQ and RelopGE. The values are implicit, 0 to 3 in
 * declaration order. Unspecified is therefore 1, and a default-initialized Relop holds Not, not
 * Unspecified.
 */
using System.Windows.Forms;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.EDMS.Reporting.Plugin;
using Dravodor.JalmeZo.EDMS.Reporting.Plugin.CitizenReqBlocks.Codifiers;
using Dravodor.JalmeZo.EDMS.Reporting.Plugin.Control;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Schema;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.FUIS;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.ReportEngine
{
    public enum Relop
    {
        Not,
        Unspecified,
        RelopEQ,
        RelopGE,
    }
}
