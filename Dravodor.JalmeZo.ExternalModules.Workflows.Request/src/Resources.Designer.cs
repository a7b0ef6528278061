namespace Dravodor.JalmeZo.ExternalModules.Workflows.Request
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.ExternalModules.Workflows.Request.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Для отдела не был найден маршрут.
        /// </summary>
        internal static string ForDepartmentNotFindRoute
        {
            get { return ResourceManager.GetString("ForDepartmentNotFindRoute"); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Подходящих маршрутов не найдено.
        /// </summary>
        internal static string NoSuitableRoutesFound
        {
            get { return ResourceManager.GetString("NoSuitableRoutesFound"); }
        }
    }
}
