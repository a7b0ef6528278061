namespace Dravodor.FUIS.ControlsGrid
{
	using System.Windows.Forms;
	using Dravodor.FUIS.ControlsGrid.Interface;
	using Dravodor.FUIS.GlobalConstant;
	using Dravodor.FUIS.GlobalLocalization;

	/// <summary>
	/// Implicit values from zero; DateAndTime is its own member, not a combination.
	/// </summary>
	public enum ControlsGridCellDateTimePickerFormat
	{
		Date,
		Time,
		DateAndTime
	}

}
