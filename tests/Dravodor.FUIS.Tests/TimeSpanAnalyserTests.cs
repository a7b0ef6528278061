using System;
using Dravodor.FUIS.TimeSpanControl;
using Xunit;

public class TimeSpanAnalyserTests
{
    [Fact]
    public void WholeWeeksAreShownAsWeeksOtherSpansAsDays()
    {
        var weeks = new TimeSpanAnalyser(TimeSpan.FromDays(14));
        var days = new TimeSpanAnalyser(TimeSpan.FromDays(10));

        Assert.Equal(TimeSpanEditTypeEnum.Weeks, weeks.Type);
        Assert.Equal(2, weeks.Weeks);
        Assert.Equal(TimeSpanEditTypeEnum.Days, days.Type);
        Assert.Contains("10", days.ToString());
        Assert.NotEqual(new TimeSpanAnalyser(TimeSpan.FromDays(1)).ToString(), days.ToString());
    }
}
