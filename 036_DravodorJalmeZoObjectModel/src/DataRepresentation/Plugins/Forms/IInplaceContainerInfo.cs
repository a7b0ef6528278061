namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms
{
    /// <summary>
    /// Describes parent chain extension description.
    /// </summary>
    public interface IInplaceContainerInfo
    {
        /// <summary>
        /// Inplace form unique name (as used grouped from main form).
        /// </summary>
        string UniqueName { get; }
        /// <summary>
        /// Gets or sets the container attribute.
        /// </summary>
        /// <value>The container attribute.</value>
        Data.IAttributeDescriptionHolder ContainerAttribute { get; set; }
    }
}
