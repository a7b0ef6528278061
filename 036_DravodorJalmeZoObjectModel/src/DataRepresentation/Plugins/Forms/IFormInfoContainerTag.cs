namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms
{
	/// <summary>
	/// Determines, that form supports tag with 
    /// sub forms containers.
	/// </summary>
    public interface IFormInfoContainerTag
    {
        /// <summary>
        /// Property tag for sub forms.
        /// </summary>
        DS.TPropertyTag ContainerTag { get; }
    }
}
