/*
 * Lets report building poll for cancellation and report processed-versus-total counts.
 */
namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin
{
    interface ICancelReportBuild
    {
        bool CancellationRequested { get; }

        void ReportProgress(int processedCount, int totalCount);
    }
}
