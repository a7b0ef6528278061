namespace JalmeZo.Web.Models
{
    /// <summary>
    /// Defines the view mode of the current view
    /// </summary>
    public enum ViewMode
    {
        /// <summary>
        /// Normal view
        /// </summary>
        View = 1,
        /// <summary>
        /// Partial view
        /// </summary>
        PartialView = 2,
        /// <summary>
        /// Control (partial view for Ajax)
        /// </summary>
        ControlView = 3
    }
}
