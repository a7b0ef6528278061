/*
 * Callbacks around value changes and row additions; setting cancel to true vetoes the operation.
 */
namespace Dravodor.FUIS.ControlsGrid.Interface
{
	public interface IControlsGridDataSite
	{
		void BeforeValueChanging(IControlsGridRow row, object newValue, out bool cancel);

		void AfterValueChanged(IControlsGridRow row);

		void BeforeRowAdd(IControlsGridRow row, out bool cancel);

		void AfterRowAdd(IControlsGridRow row);
	}
}
