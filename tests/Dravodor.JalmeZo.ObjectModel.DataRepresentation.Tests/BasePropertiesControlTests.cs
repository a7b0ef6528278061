using System.ComponentModel;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Xunit;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Tests
{
    public class BasePropertiesControlTests
    {
        [Fact]
        public void ShutdownRunsTheBeforeShutdownHandlerAndCompletes()
        {
            using (var control = new BasePropertiesControl())
            {
                bool before = false, after = false;
                control.OnBeforeShutdown += delegate(object sender, CancelEventArgs e) { before = true; };
                control.OnAfterShutdown += delegate { after = true; };

                control.Shutdown();

                Assert.True(before && after);
            }
        }
    }
}
