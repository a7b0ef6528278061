namespace JalmeZo.Web.Modules.ToolBar
{
    /// <summary>
    /// Contains the toolbar definition
    /// </summary>
    public interface IToolBarInfo
    {
        /// <summary>
        /// Gets the URL of the toolbar
        /// </summary>
        string ToolBarUrl { get; }
    }
}
