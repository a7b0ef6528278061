namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration
{
    /// <summary>
    /// Интерфейс анализатор-нумератор
    /// </summary>
    public interface IAnalyzer
    {
        /// <summary>
        /// Нужно ли инкрементировать значение нумератора при обращении к нему
        /// </summary>
        bool DoNotIncrementNumerator { get; set; }
    }
}
