namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms
{
	/// <summary>
	/// Extends parent class for ability to override other form.
	/// </summary>
	public interface IFormInfoOverride : IFormInfo
	{
		/// <summary>
		/// An array with unique names of overridden forms.
		/// </summary>
		string[] OverridenFromsUniqueNames { get; }
	}
}
