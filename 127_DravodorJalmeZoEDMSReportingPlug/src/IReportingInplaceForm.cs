/*
 * Contract for an inplace form that exposes its object holder.
 */
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin
{
    interface IReportingInplaceForm
    {
        IObjectHolder ReportObject { get; }
    }
}
