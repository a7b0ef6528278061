using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.Designer.Control;
using Xunit;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Tests
{
    public class RouteDesignerStepItemsTests
    {
        [Fact]
        public void InsertMovesTheFollowingItemsToTheirNewPositions()
        {
            Step step = new Step();
            StepItem first = new StepItem();
            StepItem last = new StepItem();
            step.Items.Add(first);
            step.Items.Add(last);

            StepItem inserted = new StepItem();
            step.Items.Insert(1, inserted);

            Assert.Equal(new[] { 0, 1, 2 }, new[] { first.Index, inserted.Index, last.Index });
        }
    }
}
