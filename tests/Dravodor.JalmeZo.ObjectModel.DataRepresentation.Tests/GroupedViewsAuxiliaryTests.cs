using System;
using System.Reflection;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.GroupedViews.GroupedViewsContainer.Auxiliary;
using Xunit;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Tests
{
    public class GroupedViewsAuxiliaryTests
    {
        [Fact]
        public void OldGroupTextMapsBackToOld()
        {
            string text = TimePeriodMaper.GetTimePeriodTextRepresentation(TimePeriodMaper.TimePeriodEnum.Old);
            Assert.Equal(TimePeriodMaper.TimePeriodEnum.Old, TimePeriodMaper.GetTimePeriodIndex(text));
        }

        [Fact]
        public void EachHelperTakesItsWeekFromItsOwnMoment()
        {
            // 2020-01-15 is a Wednesday, 2021-06-10 a Thursday.
            Assert.Equal(new DateTime(2020, 1, 13), _HelperAt(new DateTime(2020, 1, 15, 10, 0, 0)).ThisWeekStartDay);
            DateTimeHelper later = _HelperAt(new DateTime(2021, 6, 10, 10, 0, 0));
            Assert.Equal(new DateTime(2021, 6, 7), later.ThisWeekStartDay);
            Assert.Equal(new DateTime(2021, 5, 31), later.LastWeekStartDay);
        }

        static DateTimeHelper _HelperAt(DateTime now)
        {
            var helper = new DateTimeHelper();
            typeof(DateTimeHelper).GetField("_Now", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(helper, (DateTime?)now);
            return helper;
        }
    }
}
