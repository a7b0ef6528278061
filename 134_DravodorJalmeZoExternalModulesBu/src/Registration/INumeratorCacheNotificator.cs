namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration
{
    /// <summary>
    /// Интерфейс описывает методы обеспечивающие оповещение серверного компонента об изменениях настроек модуля регистрации.
    /// Методы интерфейса вызывается со стороны WEB-клиента при выполнении операции по изменению (удалению файла) настроек, 
    /// хранящихся в БД, из которых формируется кэш сервера приложений.
    /// </summary>
    internal interface INumeratorCacheNotificator
    {
        /// <summary>
        /// Очистить кэш нумераторов.
        /// </summary>
        void ClearNumeratorCache();
    }
}
