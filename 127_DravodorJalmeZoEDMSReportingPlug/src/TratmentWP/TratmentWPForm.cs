using System.Windows.Forms;

using DS = JalmeZoApplicationServerDotNetProxyStubs.DataStructures;
using PC = Dravodor.JalmeZo.ApplicationServer.Converters;
using JalmeZoObjectModel = Dravodor.JalmeZo.ObjectModel;
using JalmeZoObjectModelDataRepresentation = Dravodor.JalmeZo.ObjectModel.DataRepresentation;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.Common;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.TratmentWP
{
    public partial class TratmentWPForm : BaseReportForm.CBaseReportForm
    {
    }
}
