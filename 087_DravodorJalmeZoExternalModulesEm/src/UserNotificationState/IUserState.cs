using Dravodor.JalmeZo.ExternalModules.EmailNotifications.User;
using DS = Dravodor.JalmeZo.ApplicationServer.Converters.DatumStorage;

namespace Dravodor.JalmeZo.ExternalModules.EmailNotifications.UserNotificationState
{
    /// <summary>
    /// Сервис "Состояние пользовательских уведомлений"
    /// </summary>
    /// <remarks>
    /// <para>
    /// Объект "Сервис - состояние пользовательских уведомлений" задан "Точкой расширения", то есть данный сервис
    /// можно модифицировать или расширить изменением текущей реализации. У переопределенного сервиса необходимо
    /// сохранить следующие методы:
    /// </para>
    ///
    /// <para>a) конструктор с тем же набором параметров, как указано в модели;</para>
    /// <description>Конструктор должен принимать: 
    /// <para>
    /// - принимать сессию доступа к серверу приложений - объект класса <see cref="ISession"/> - моделью определен
    /// отдельный reapet для сессии доступа к серверу приложений.
    /// </para>
    /// <para>
    /// Примечание: Публикация в модели предполагает, что будет как минимум одна метода, которую выполняет конструктор
    /// класса сервиса, эта метода может оказаться просто заглушкой. Формально необходимо не менять сигнатуру
    /// конструктора класса сервиса.
    /// </para>
    /// </description>
    ///
    /// <para>b) метод IsUserEmailNotificationsEnabled</para>
    /// <description>
    /// <para>
    /// Метод возвращает состояние для отправки уведомлений пользователю.
    /// </para>
    /// <para>
    /// Параметры метода:
    /// </para>
    /// <para>
    /// - userID - Идентификатор пользователя, для которого загружаются настройки.
    /// </para>
    /// <para>
    /// - result - Настройки пользователя.
    /// </para>
    /// <para>
    /// Метод возращает true - если можно отправить уведомление пользователю, false - если нельзя.
    /// </para>
    /// </description>
    /// </remarks>
    internal interface IUserState
    {
        /// <summary>
        /// Получить состояние пользователя, нужно ли отправлять ему уведомления
        /// </summary>
        /// <param name="userID">Идентификатор пользователя</param>
        /// <param name="userSettings">Пользовательские настройки</param>
        bool IsUserEmailNotificationsEnabled(DS.OID userID, out UserSettings userSettings);
    }
}
