using System.Windows.Forms;
using Dravodor.FUIS;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Xunit;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Tests
{
    public class ToolStripItemHelperTests
    {
        [Fact]
        public void MenuChildWithMergeIndexPastTheEndIsAppended()
        {
            var child = new Dravodor.FUIS.Action { Name = "Test.Child", Text = "Child", MenuMergeIndex = 5, MenuPath = new ActionMenuPath("Tools", "Tools", null) };
            var parent = new Dravodor.FUIS.Action { Name = "Test.Parent", Text = "Parent", MenuPath = new ActionMenuPath("Tools", "Tools", null), ChildActions = new[] { child } };

            var item = (ToolStripDropDownItem)ToolStripItemHelper.CrateToolStripSplitMenu(ActionManager.CreateCompatibleActionInterface(parent));

            Assert.Equal(1, item.DropDownItems.Count);
            Assert.Equal("Child", item.DropDownItems[0].Text);
        }
    }
}
