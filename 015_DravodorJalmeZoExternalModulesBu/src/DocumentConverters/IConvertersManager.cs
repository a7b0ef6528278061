namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentConverters
{
    /// <summary>
    /// Picks a converter by object XML category and uses the default one for any category it has no
    /// entry for.
    /// </summary>
    public interface IConvertersManager
    {
		/// <summary>
		/// Добавляет конвертер, который будет обрабатывать только определенную категорию объектов
		/// </summary>
		/// <param name="objectXmlCategory">категория объекта JalmeZo xml</param>
		/// <param name="converter">конвертер</param>
		void AddConverter(string objectXmlCategory, IConverter converter);

		/// <summary>
		/// Устанавливает конвертер по умолчанию
		/// </summary>
		/// <param name="converterName">имя конвертера</param>
		/// <param name="converter">конвертер</param>
		void SetDefaultConverter(string converterName, IConverter converter);

		/// <summary>
		/// Удаляет конвертер для данной категории объекта JalmeZo xml
		/// </summary>
		/// <param name="objectXmlCategory">категория объекта JalmeZo xml</param>
        void RemoveConverter(string objectXmlCategory);
    }
}
