namespace JalmeZo.Web.Modules.Menu
{
    /// <summary>
    /// Contains information about the menu
    /// </summary>
    public interface IMenuInfo : IBaseFormInfo
    {
        /// <summary>
        /// Gets the URL
        /// </summary>
        string Url { get; }
    }
}
