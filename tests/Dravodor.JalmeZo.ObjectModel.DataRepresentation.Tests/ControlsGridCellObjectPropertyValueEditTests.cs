using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl;
using Xunit;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Tests
{
    public class ControlsGridCellObjectPropertyValueEditTests
    {
        [Fact]
        public void ValueSetBeforeTheEditorExistsIsNotEmpty()
        {
            var cell = new ControlsGridCellObjectPropertyValueEdit(null);

            cell.Value = ApplicationServer.Converters.OID.FromString("00000004ED4D577E0736497F920B8464A723CBDB");

            Assert.False(cell.IsEmpty);
        }
    }
}
