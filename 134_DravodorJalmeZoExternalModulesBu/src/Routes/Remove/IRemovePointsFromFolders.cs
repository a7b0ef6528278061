namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Remove
{
    /// <summary>
    /// Удаление точек маршрута из всех папок.
    /// </summary>
    internal interface IRemovePointsFromFolders
    {
        /// <summary>
        /// Removes route points from task folders.
        /// </summary>
        void RemoveFromTaskFolders();
    }
}
