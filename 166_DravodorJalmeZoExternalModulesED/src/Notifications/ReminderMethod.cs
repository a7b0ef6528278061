using System;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Notifications
{
    /// <summary>
    /// Определяет каким образом должно осуществиться напиминание о исполнении точки маршрута.
    /// </summary>
    [Flags]
    public enum ReminderMethod : short
    {
        /// <summary>
        /// This is a flags enum, so methods can be combined; for example, 3 means both marking as
        /// unread and creating a reminder task.
        /// </summary>
        Unspecified = 0,
        MarkAsNonRead = 1, // пометить сообщение(точку/документ) как непрочитанное, после чего в заданное время повторить рассылку
        SimpleReminderTask=1<<1, // простая задача, с временем напоминания  
    }
}
