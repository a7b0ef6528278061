namespace JalmeZo.Web.Models
{
    /// <summary>
    /// Set how the UserControl is rendered (its toolbar, content or both)
    /// </summary>
    public enum RenderMode
    {
        /// <summary>
        /// Both toolbar and content will be rendered
        /// </summary>
        All,

        /// <summary>
        /// Only toolbar is rendered
        /// </summary>
        ToolbarOnly,

        /// <summary>
        /// Only content is rendered
        /// </summary>
        BodyOnly,

        /// <summary>
        /// Toolbar is rendered on content
        /// </summary>
        BodyOnToolbar
    }
}
