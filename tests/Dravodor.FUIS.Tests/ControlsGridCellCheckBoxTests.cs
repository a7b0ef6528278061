using Dravodor.FUIS.ControlsGrid;
using Xunit;

public class ControlsGridCellCheckBoxTests
{
    [Fact]
    public void ANullValueUnchecksACreatedCheckBox()
    {
        var cell = new ControlsGridCellCheckBox();
        cell.CreateControl();
        cell.Value = true;

        cell.Value = null;

        Assert.Equal(false, cell.Value);
        Assert.False(((System.Windows.Forms.CheckBox)cell.Control).Checked);
    }

    [Fact]
    public void AListenerCancellingAStoredValueDoesNotBreakCreatingTheCheckBox()
    {
        var cell = new ControlsGridCellCheckBox();
        cell.Value = true;
        cell.BeforeValueChanging += (sender, e) => e.Cancel = true;

        cell.CreateControl();

        Assert.False(((System.Windows.Forms.CheckBox)cell.Control).Checked);
    }
}
