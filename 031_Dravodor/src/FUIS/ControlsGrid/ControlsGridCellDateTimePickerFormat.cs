/*
 * Chooses whether a grid picker cell shows the date, the time or both.
 */
namespace Dravodor.FUIS.ControlsGrid
{
	using System.Windows.Forms;
	using Dravodor.FUIS.ControlsGrid.Interface;

	public enum ControlsGridCellDateTimePickerFormat
	{
		Date,
		Time,
		DateAndTime
	}

}
