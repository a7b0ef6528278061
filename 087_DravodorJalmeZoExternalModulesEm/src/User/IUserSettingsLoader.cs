using DS = Dravodor.JalmeZo.ApplicationServer.Converters.DatumStorage;

namespace Dravodor.JalmeZo.ExternalModules.EmailNotifications.User
{
    /// <summary>
    /// Сервис "Загрузчик пользовательских настроек"
    /// </summary>
    /// <remarks>
    /// <para>
    /// Объект "Сервис - Загрузчик пользовательских настроек" задан "Точкой расширения", то есть данный сервис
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
    /// <para>b) метод Load - возвращает объект <see cref="UserSettings"/></para>
    /// <description>нет
    /// </description>
    /// </remarks>
    /// <seealso cref="LoadUserSettings"/>
    internal interface IUserSettingsLoader
    {
        /// <summary>
        /// Загрузить информацию 
        /// </summary>
        /// <param name="userID">Идентификатор пользователя</param>
        UserSettings Load(DS.OID userID);
    }
}
