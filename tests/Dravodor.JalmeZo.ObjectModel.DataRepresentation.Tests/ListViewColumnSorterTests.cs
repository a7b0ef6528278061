using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.MailCopyTrigger;
using Xunit;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Tests
{
    public class ListViewColumnSorterTests
    {
        [Fact]
        public void RowWithoutToTextSortsAsEmptyByToColumn()
        {
            var withTo = new ListViewItem(new[] { "Ann", "Bob;Eve" });
            var withoutTo = new ListViewItem("Carl");
            var sorter = new ListViewColumnSorter { SortColumn = 1, Order = SortOrder.Ascending };

            Assert.True(sorter.Compare(withoutTo, withTo) < 0);
        }
    }
}
