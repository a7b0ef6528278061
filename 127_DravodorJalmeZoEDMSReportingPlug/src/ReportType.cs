/*
 * Report kinds with explicit values; Unspecified is -1, so default(ReportType) is Reminder.
 */
namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin
{
    public enum ReportType
    {
        Unspecified = -1,
        Reminder = 0,
        ExpiredWithGroupingByExecutor = 1,
        Expired = 2
    }
}
