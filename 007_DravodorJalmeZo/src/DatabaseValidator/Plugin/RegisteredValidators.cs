namespace Dravodor.JalmeZo.DatabaseValidator.Plugin
{
    using Dravodor.JalmeZo.DatabaseValidator.Validators.Plugin;

    /// <summary>
    /// Класс - список зарегистрированных валидаторов
    /// </summary>
    class RegisteredValidators
    {
        /// <summary>
        /// Конструктор, с указанием сессии клиентского приложения
        /// </summary>
        /// <param name="session"></param>
        public RegisteredValidators(ObjectModel.Data.IJalmeZoSession session)
        {
            // The session is kept, but the validators built below are created without it; each one
            // receives the session later through Validate.
            _JalmeZoSession = session;
        }

        /// <summary>
        /// Сессия с сервером
        /// </summary>
        Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession _JalmeZoSession = null;

        /// <summary>
        /// Возвращает список всех зарегистрированных валидаторов, имплементирующих интерфейс IValidator
        /// </summary>
        public IValidator[] ValidatorsList
        {
            // Each read builds new validator instances, so state from a previous Validate never
            // carries over; callers must keep the array they validated before calling Repair on
            // it.
            get
            {
                //Список зарегистрированных валидаторов
                return new IValidator[] {new Dravodor.JalmeZo.DatabaseValidator.Plugin.Validators.DepartmentsValidator.DepartmentsValidator(),
                                         new Dravodor.JalmeZo.DatabaseValidator.Validators.Plugin.DeadObjectsGraphs()};
            }
        }
    }
}
