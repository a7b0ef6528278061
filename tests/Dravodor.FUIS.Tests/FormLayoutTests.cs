using System.Linq;
using System.Windows.Forms;
using Dravodor.FUIS.ErrorUI;
using Dravodor.FUIS.HelpLink;
using Xunit;

namespace Dravodor.FUIS.Tests
{
    /// <summary>
    /// Forms and user controls open from the layouts of their .resx (tools/form_resx.py) and show every
    /// control inside its parent.
    /// </summary>
    public class FormLayoutTests
    {
        static void AssertInside(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                if (!child.Visible)
                    continue;
                Assert.True(child.Width > 0 && child.Height > 0, child.Name + " has no size");
                Assert.True(parent.ClientRectangle.Contains(child.Bounds), child.Name + " " + child.Bounds + " leaves " + parent.Name + " " + parent.ClientRectangle);
                AssertInside(child);
            }
        }

        [Fact]
        public void ExceptionFormOpensCollapsedAndShowsItsDetailsInside()
        {
            using (var form = new ExceptionForm())
            {
                form.Show();
                var details = form.Controls.Find("_TextBoxMoreInfo", true).Single();
                Assert.True(form.ClientSize.Height > 0);
                Assert.False(details.Visible);
                AssertInside(form);

                ((Button)form.Controls.Find("_ButtonMoreInfo", true).Single()).PerformClick();
                Assert.True(details.Visible && details.Height > 0);
                AssertInside(form);
            }
        }

        [Fact]
        public void UserControlOpensInsideItsHost()
        {
            using (var host = new Form())
            {
                var control = new HelpLinkControl();
                host.Controls.Add(control);
                host.Show();
                Assert.True(control.Width > 0 && control.Height > 0);
                AssertInside(host);
            }
        }
    }
}
