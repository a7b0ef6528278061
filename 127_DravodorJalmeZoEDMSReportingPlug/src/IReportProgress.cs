using System;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin
{
    /// <summary>
    /// Receives textual progress messages during report building.
    /// </summary>
    interface IReportProgress
    {
        /// <summary>
        /// Отображает прогресс работы(собирает сообщения по кускам)
        /// </summary>
        /// <param name="message"></param>
        void ReportProgress(String message);
    }
}
