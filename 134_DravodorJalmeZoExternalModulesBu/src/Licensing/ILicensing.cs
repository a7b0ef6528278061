namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Licensing
{
    /// <summary>
    /// Инерфейс для проверки лицензий.
    /// </summary>
    internal interface ILicensing
    {
        /// <summary>
        /// Выполняет проверку лицензии. Метод бросает исключение
        /// в том случае, если превышен лимит ресурсов.
        /// </summary>
        void Check();
        /// <summary>
        /// Определяет можно или нет выполнять логику приложения в соответствии с лицензией.
        /// </summary>
        bool Allowed { get; }
    }
}
