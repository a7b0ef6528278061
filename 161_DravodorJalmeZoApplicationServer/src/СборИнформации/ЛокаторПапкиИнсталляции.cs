using Dravodor.JalmeZo.ApplicationServer.Host.Configurator.СборИнформации;

namespace Dravodor.JalmeZo.ApplicationServer.Host.Configurator.СборИнформации
{
    /// <summary>
    /// Предоставляет функции поиска папки инсталляции JalmeZo в слчае, если
    /// используютя отдельные конфигурации
    /// </summary>
    internal static class ЛокаторПапкиИнсталляции
    {
        /// <summary>
        /// Выполняет поиск папки инсталляции
        /// </summary>
        /// <returns></returns>
        public static string Найти()
        {
            // The installation folder is the configurator folder itself; no separate search is
            // made.
            return ЛокаторПапкиКонфигуратора.Найти();
        }
    }
}
