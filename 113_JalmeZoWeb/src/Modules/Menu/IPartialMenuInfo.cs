namespace JalmeZo.Web.Modules.Menu
{
    /// <summary>
    /// Contains informatios about the partla menu
    /// </summary>
    public interface IPartialMenuInfo : IBaseFormInfo
    {
        /// <summary>
        /// Gets the URL
        /// </summary>
        string Url { get; }
    }
}
