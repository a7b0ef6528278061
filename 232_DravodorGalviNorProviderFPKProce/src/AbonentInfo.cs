namespace Dravodor.GalviNor.Provider.FPKProcessor
{
    /// <summary>
    /// Инфо об абоненте
    /// </summary>
    public class AbonentInfo
    {
        /// <summary>
        /// Название
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Ключ
        /// </summary>
        public string Key { get; set; }
        /// <summary>
        /// Значение
        /// </summary>
        public string Value { get; set; }
    }
}
