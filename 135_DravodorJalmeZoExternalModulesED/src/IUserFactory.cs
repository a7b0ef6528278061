using DS;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

using EDMS = Dravodor.JalmeZo.ExternalModules.EDMS;
using Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.SEV
{
    /// <summary>
    /// Фабрика создания соединения пользователь.
    /// </summary>
    public interface IUserFactory
    {
        /// <summary>
        /// Идентификатор пользователя текущего подключения.
        /// </summary>
        OID UserID { get; }

        /// <summary>
        /// Идентификатор пользователя для которого выполняется задача.
        /// </summary>
        OID UserActingID { get; }

        /// <summary>
        /// Пользователь.
        /// </summary>
        /// <returns>Пользователь.</returns>
        IUser GetUser();

        /// <summary>
        /// Выполняет возврат отдела указанного пользователя.
        /// </summary>
        /// <returns>Отдел.</returns>
        IDepartment GetUserDepartment();

        /// <summary>
        /// Интрефейс для доступа к объектам EDMS.
        /// </summary>
        IObjectDataManager ObjectDataManager { get; }

        /// <summary>
        /// Интерфейс для доступа к транзакциям.
        /// </summary>
        ITransactionManager TransactionManager { get; }
    }

    /// <summary>
    /// Создание фабрика пользователя.
    /// </summary>
    public interface IUserFactoryCreator
    {
        /// <summary>
        /// Создание фабрики пользователя.
        /// </summary>
        /// <param name="userSession">Сессия.</param>
        /// <returns>Созданый класс фабрики.</returns>
        IUserFactory CreateUserFactory(ISession userSession);
    }
}
