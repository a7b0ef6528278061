using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Xunit;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Tests
{
    /// <summary>
    /// Stepped progress of the progress window.
    /// </summary>
    public class ProgressFormTests
    {
        [Fact]
        public void AFirstStepBelowOnePercentKeepsTheSteppedBar()
        {
            using (var form = new ProgressForm("Working", true))
            {
                form.AppendSteps(200);
                form.DoStep();

                Assert.True(form.ManualProgress);
                form.DoStep();
                Assert.Equal(1, form.Progress);
            }
        }
    }
}
