using System.Windows.Forms;

using PC = Dravodor.JalmeZo.ApplicationServer.Converters;
using JalmeZoObjectModel = Dravodor.JalmeZo.ObjectModel;
using JalmeZoObjectModelDataRepresentation = Dravodor.JalmeZo.ObjectModel.DataRepresentation;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.TratmentWP
{
    internal partial class TratmentWPForm : BaseReportForm.CBaseReportForm
    {
    }
}
