using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.GalviNor.Plugin.GalviNorAddress
{
    /// <summary>
    /// Contract for an address editor control. Call Initialize with a session before use, and
    /// Shutdown when the control closes.
    /// </summary>
    public interface IGalviNorAddressControl
    {

        /// <summary>
        /// Метод, вызываемый при инициализации контрола. Интерфейсный метод. 
        /// В нем происходят все реальные действия по инициализации.
        /// </summary>
        /// <param name="jalmeZoSession">Сессия</param>
        void Initialize(IJalmeZoSession jalmeZoSession);

        /// <summary>
        /// Строка доп.адресации
        /// </summary>
        string AditionalBoxName { set; get; }

        /// <summary>
        /// Строка адреса
        /// </summary>
        string Address { set; get; }

        /// <summary>
        /// вызывается в случае закрытия контрола.
        /// </summary>
        void Shutdown();
    }
}
