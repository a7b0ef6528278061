using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Xunit;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Tests
{
    public class InplaceFormCollectionContainerControlTests
    {
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void PreviewModeItemIsAddedToViewMenu(bool withMenuPath)
        {
            using (var container = new InplaceFormCollectionContainerControl(ViewContext.InplaceForm))
            using (var menu = new MenuStrip())
            {
                var info = InplaceFormCollectionContainerControlActions.ActionInfos.First(a => a.Name == StandardActionNames.ActionFilePreviewMode);
                var action = ActionCreator.CreateActionByActionInfo(info, false);
                if (!withMenuPath)
                {
                    action.MenuPath = null;
                    menu.Items.Add(new ToolStripMenuItem { Name = StandardMenuNames.MenuItemView });
                }
                ((ActionManager)container.ActionManager).AppendAction(action);
                var type = typeof(InplaceFormCollectionContainerControl);
                type.GetField("_MenuStrip", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(container, menu);

                // Each preview load sets the menu up again; the item is added once.
                type.GetMethod("_ActionFilePreviewModeInMenu", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(container, null);
                type.GetMethod("_ActionFilePreviewModeInMenu", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(container, null);

                var viewItem = (ToolStripMenuItem)menu.Items[StandardMenuNames.MenuItemView];
                Assert.NotNull(viewItem);
                Assert.Equal(1, viewItem.DropDownItems.Count);
            }
        }
    }
}
