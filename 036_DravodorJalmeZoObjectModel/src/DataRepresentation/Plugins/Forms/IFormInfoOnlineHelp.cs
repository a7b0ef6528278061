namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms
{
	/// <summary>
	/// Determines online help URL supporting.
	/// </summary>
    public interface IFormInfoOnlineHelp
    {
		/// <summary>
		/// Gets the URL from online help.
		/// </summary>
		/// <value>The URL.</value>
        string URL { get; }
    }
}
