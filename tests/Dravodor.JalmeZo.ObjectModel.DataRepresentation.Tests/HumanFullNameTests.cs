using System.Reflection;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Human;
using Xunit;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Tests
{
    public class HumanFullNameTests
    {
        [Fact]
        public void LastAndSecondNameWithoutFirstNameAreJoinedByOneSpace()
        {
            using (var control = new CommonPropertyControl())
            {
                _Box(control, "_LastNameTextBox").Text = "Ivanov";
                _Box(control, "_FirstNameTextBox").Text = string.Empty;
                _Box(control, "_SecondNameTextBox").Text = "Petrovich";

                object fullName = typeof(CommonPropertyControl)
                    .GetProperty("_ConstructedFullName", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(control, null);
                Assert.Equal("Ivanov Petrovich", fullName);
            }
        }

        static TextBox _Box(CommonPropertyControl control, string name)
        {
            return (TextBox)typeof(CommonPropertyControl).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(control);
        }
    }
}
