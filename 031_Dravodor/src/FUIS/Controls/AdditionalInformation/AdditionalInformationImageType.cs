/*
 * Defines the four image kinds: information, accept, warning and error.
 */
namespace Dravodor.FUIS.Controls.AdditionalInformation
{
	using System.Diagnostics.CodeAnalysis;
	using System.Windows.Forms;

	public enum AdditionalInformationImageType
	{
		Information,
		Accept,
		Warning,
		Error
	}
}
