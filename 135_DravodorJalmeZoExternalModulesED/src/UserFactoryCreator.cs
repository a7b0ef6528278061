using Dravodor.JalmeZo.ApplicationServer;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.SEV
{

    /// <summary>
    /// Реализует интерфейс создателя фабрики пользователя.
    /// </summary>
    public class UserFactoryCreator : IUserFactoryCreator
    {
        /// <summary>
        /// Инициализирует новый инстанс класса.
        /// </summary>
        public UserFactoryCreator()
        {
            
        }

        /// <summary>
        /// Создает новый экземпляр <see cref="IUserFactory"/>.
        /// </summary>
        /// <param name="userSession">Сессия пользователя.</param>
        /// <returns>Созданная фабрика.</returns>
        public IUserFactory CreateUserFactory(ISession userSession)
        {
            // A new factory is made on every call, so each session gets its own factory and user
            // IDs; a null session throws in the UserFactory constructor.
            return new UserFactory(userSession);
        }
    }
}
