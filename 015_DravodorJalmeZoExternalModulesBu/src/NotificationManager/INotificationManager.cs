using System;
using Dravodor.JalmeZo.ApplicationServer;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.NotificationManager
{
    /// <summary>
    /// Supplies notification folders together with the date they were last purged, used to decide
    /// what to remove next.
    /// </summary>
    public interface INotificationManager : IDisposable
    {
        /// <summary>
        /// Возвращает структуру, содержащую папку с уведомлениями и дату их последнего удаления
        /// </summary>
        NotificationData[] GetNotificationFolders();
    }
}
