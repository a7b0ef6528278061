using System;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.SEV
{
    /// <summary>
    /// Реализует интерфейс фабрики пользователя.
    /// </summary>
    public class UserFactory : IUserFactory
    {
        #region Закрытые поля

        /// <summary>
        /// Сессия пользователя.
        /// </summary>
        private ISession _Session;

        #endregion

        #region Конструктор

        /// <summary>
        /// Инициализирует новый экземпляр.
        /// </summary>
        public UserFactory(ISession session)
        {
            _Session = session ?? throw new ArgumentNullException(nameof(session));

            // Both IDs are copied once at construction, so later changes to the session's acting
            // role do not reach this factory.
            var aru = _Session.AccessControlManager.RoleManager;

            UserID = aru.ActAsUserOID;
            UserActingID = aru.ActingUserOID;
        }

        #endregion

        #region Свойства

        /// <summary>
        /// Идентификатор пользователя от имени которого действует указанный пользователь.
        /// </summary>
        public DS.OID UserID
        {
            get; private set;
        }

        /// <summary>
        /// Идентификатор пользователя которым был вызван метод.
        /// </summary>
        public DS.OID UserActingID
        {
            get; private set;
        }

        #endregion

        #region Открытые методы

        /// <summary>
        /// Возвращает объекта пользователя.
        /// </summary>
        /// <returns>Объект пользователя.</returns>
        public IUser GetUser()
        {
            // Each call asks the session for the EDMS module interface again, and the cast throws
            // if the returned object is not an IUser.
            return (IUser)_Session.ExternalModulesManager.GetExternalModuleInterface(
                "EDMS", typeof(IUser).FullName);
        }

        public IDepartment GetUserDepartment()
        {
            return (IDepartment)_Session.ExternalModulesManager.GetExternalModuleInterface(
                "EDMS", typeof(IDepartment).FullName);
        }

        /// <summary>
        /// Объект данных.
        /// </summary>
        public IObjectDataManager ObjectDataManager
        {
            // Passes the session's manager through on every read, so it always matches the
            // session.
            get { return _Session.ObjectDataManager; }
        }

        /// <summary>
        /// Менеджер транзакций.
        /// </summary>
        public ITransactionManager TransactionManager
        {
            get { return _Session.TransactionManager; }
        }
        
        #endregion
    }
}
