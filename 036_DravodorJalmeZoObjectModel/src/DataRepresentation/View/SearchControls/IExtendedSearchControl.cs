/*
 * Wraps an ISearchControl with a mode toggle button, plus advanced-mode and virtuality flags.
 */
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.SearchControls
{
	public interface IExtendedSearchControl
	{
		ISearchControl SearchControl { get; }

		Button ToggleModeButton { get; }

		bool IsInAdvancedMode { get; set; }
		bool VirtualityEnabled { get; set; }
	}
}
