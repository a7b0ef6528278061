using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.TypicalTexts;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard.Cells;
using Xunit;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Tests
{
    public class CardCellsAndTextRecordsTests
    {
        [Fact]
        public void ClearedDecimalCellRestoresEmptyAfterInvalidInput()
        {
            var cell = new ControlsGridCellDecimal();
            cell.CreateControl();
            var box = (TextBox)cell.Control;
            box.Text = "5";
            box.Text = "";
            box.Text = "abc";
            Assert.Equal("", box.Text);
            Assert.Null(cell.Value);
        }

        [Fact]
        public void TypicalTextListWithoutSelectionReportsNoSelectedRow()
        {
            using (var form = new RecordContainerInplaceForm())
            {
                Assert.Equal(-1, form.GetFirstSelectedIndex());
                Assert.Equal(0, form.GetSelectedRowCount());
            }
        }
    }
}
