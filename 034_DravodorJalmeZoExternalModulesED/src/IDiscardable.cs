namespace Dravodor.JalmeZo.ExternalModules.EDMS.Components
{
    /// <summary>
    /// Поддерживает способность объекта перезагрузочноваться когда данные этого объекта устарели
    /// </summary>
    public interface IDiscardable
    {
        /// <summary>
        /// When true, the object's data is out of date and a fresh copy should be requested.
        /// </summary>
        bool Discarded { get; set; }
        object RequestFreshObject();
    }
}
