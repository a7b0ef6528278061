using System;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Xunit;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Tests
{
    public class FormContainerTests
    {
        private class LoadableWindowForm : DefaultWindowForm
        {
            public void RaiseLoad()
            {
                OnLoad(EventArgs.Empty);
            }
        }

        [Fact]
        public void WindowWithoutFormCollectionLoads()
        {
            using (var form = new LoadableWindowForm())
            {
                form.RaiseLoad();
            }
        }

        [Fact]
        public void ContainerWithoutActiveFormHasNoSelectedRows()
        {
            using (var container = new InplaceFormCollectionContainerControl(ViewContext.InplaceForm))
            {
                Assert.Equal(0, container.GetSelectedRowCount());
            }
        }
    }
}
