using System.Windows.Forms;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl.Users
{
	/// <summary>
	/// Provides support for edit UserBase from other inplace forms.
	/// </summary>
	public interface IUserPropertiesControl
	{
		/// <summary>
		/// Return DisplayName control.
		/// </summary>
		TextBox DisplayNameTextBox { get; }
		/// <summary>
		/// Return login control.
		/// </summary>
		TextBox LoginTextBox { get; }
		/// <summary>
		/// Return description control.
		/// </summary>
		TextBox DescriptionTextBox { get; }
		/// <summary>
		/// If TRUE, the DeleteGroup action will be enabled.
		/// </summary>
		bool EnableDelete { get; set; }
	}
}
