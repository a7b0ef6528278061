using System.Linq;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.Host.Configurator.ЭкземплярыСервера;
using Xunit;

namespace Dravodor.JalmeZo.ApplicationServer.Host.Configurator.Tests
{
    /// <summary>
    /// A form whose layout .resx (tools/form_resx.py) also holds images: its image list comes from the resources.
    /// </summary>
    public class FormWithImagesTests
    {
        static Control[] All(Control parent) => parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c))).ToArray();

        [Fact]
        public void FormOpensWithItsImageListAndControlsInside()
        {
            using (var form = new AdvancedPortSettings())
            {
                var list = All(form).OfType<ListView>().Single();
                Assert.Equal(1, list.SmallImageList.Images.Count);
                Assert.Equal("lock.png", list.SmallImageList.Images.Keys[0]);
                foreach (Control control in All(form).Where(c => c.Visible))
                    Assert.True(control.Parent.ClientRectangle.Contains(control.Bounds), control.Name + " is outside " + control.Parent.Name);
            }
        }
    }
}
