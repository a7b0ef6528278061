/*
 * Receives row visibility and order changes and provides the separator heights.
 */
namespace Dravodor.FUIS.ControlsGrid.Interface
{
	public interface IControlsGridViewSite
	{
		void AfterRowVisibleChanged(IControlsGridRow row);
		void AfterRowDisplayIndexChanged(IControlsGridRow row, int index);

		int GridSeporatorHeight { get; }
		int GridDesignModeSeporatorHeight { get; }
    }
}
