/*
 * Gives callers of IConfiguratorAccessor one static IConfigurator, built at type initialization by
 * combining the template-site singleton with the non-templatable MySQL configurator singleton;
 * every instance returns that same object.
 */
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configurator;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configurator.Template;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MySQL.Configurator
{
    /// <summary>
    /// Класс для доступа к конфигуратору.
    /// </summary>
    public class ДоступККонфигуратору : IConfiguratorAccessor
    {
        /// <summary>
        /// Конфигуратор.
        /// </summary>
        public IConfigurator Configurator
        {
            get
            {
                return _Конфигуратор;
            }
        }

        #region Реализация

        /// <summary>
        /// Both parts are process-wide singletons, so the combined object is shared as well.
        /// </summary>
        static IConfigurator _Конфигуратор
            = global::Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configurator.Template.Configurator
            .CreateCombined(СайтШаблонногоКонфигуратора.Экземпляр, НешаблонизируемыйКонфигуратор.Экземпляр);
        #endregion
    }
}
