namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Remove
{
    /// <summary>
    /// Установка для точек их состояния Прочтено.
    /// </summary>
    internal interface IPointsReadSetter
    {
        /// <summary>
        /// Marks points as read.
        /// </summary>
        void SetReadFlagToPoints();
    }
}
