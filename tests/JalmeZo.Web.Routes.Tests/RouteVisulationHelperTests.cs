using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes.GridHelpers;
using JalmeZo.Web.Routes.Models.Route;
using Xunit;

namespace JalmeZo.Web.Routes.Tests
{
    /// <summary>
    /// The routes grid of the document card: each route point row gets its state icon and text colour.
    /// </summary>
    public class RouteVisulationHelperTests
    {
        [Fact]
        public void TimedOutPointRow_GetsTheTimedOutIcon()
        {
            Assert.Equal("TimedOut.png", RouteVisulationHelper.GetImageName(PointState.TimedOut));
        }

        [Fact]
        public void TimedOutPointRow_IsWrittenInRed()
        {
            Assert.Equal("color:Red;cursor:pointer;", RouteVisulationHelper.GetPointStyle(PointState.TimedOut));
        }

        [Theory]
        [InlineData(PointState.NotExaminedAndTimedOut, "NotExaminedAndTimedOut.png")]
        [InlineData(PointState.NotDelivered, "NotDelivered.png")]
        [InlineData(PointState.Executed, "Executed.png")]
        [InlineData(PointState.None, "Unknown.png")]
        [InlineData(PointState.TakeOff, "Unknown.png")]
        public void EachPointStateHasItsIcon_UnlistedStatesFallBackToUnknown(PointState state, string expected)
        {
            Assert.Equal(expected, RouteVisulationHelper.GetImageName(state));
        }
    }
}
