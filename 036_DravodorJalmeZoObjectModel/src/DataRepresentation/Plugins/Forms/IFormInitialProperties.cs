namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms
{
    /// <summary>
    /// Provides initial properties for a form.
    /// </summary>
    public interface IFormInitialProperties
    {
        /// <summary>
        /// Gets or sets the initial name.
        /// </summary>
        string InitialName { get; set; }
    }
}
