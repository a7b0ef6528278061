namespace JalmeZo.Web.Modules
{
    /// <summary>
    /// The base definition of the form or partial form
    /// </summary>
    public interface IBaseFormInfo
    {
        /// <summary>
        /// Gets the form name
        /// </summary>
        string Name { get; }
        /// <summary>
        /// Gets the form description
        /// </summary>
        string Description { get; }
        /// <summary>
        /// Gets the unique identifier for the form info
        /// </summary>
        string UniqueName { get; }
        /// <summary>
        /// Gets the icon to be used
        /// </summary>
        string Icon { get; }
        /// <summary>
        /// Gets the position index, first the controller is looked up for the forms with lowest index
        /// </summary>
        int PositionIndex { get; }
    }
}
