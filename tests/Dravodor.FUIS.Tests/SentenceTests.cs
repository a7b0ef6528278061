using Dravodor.FUIS.Linguistics;
using Xunit;

public class SentenceTests
{
    [Fact]
    public void CombineEndsTheFirstSentenceBeforeAppendingTheSecond()
    {
        Assert.Equal("Note. Restart now.", Sentence.Combine("Note: ", "Restart now."));
        Assert.Equal("Restart now.", Sentence.Combine(string.Empty, "Restart now."));
    }

    [Fact]
    public void OnlyPeriodsAreRemovedAndExistingEndSignsAreKept()
    {
        Assert.Equal("Done", Sentence.RemoveDeclarativeSentenceEndSign("Done.. "));
        Assert.Equal("Ready?", Sentence.RemoveDeclarativeSentenceEndSign("Ready?"));
        Assert.Equal("Ready?", Sentence.EnsureDeclarativeSentenceEndSign("Ready?"));
    }

    [Fact]
    public void AnEndSignBeforeATrailingSpaceIsNotDoubled()
    {
        Assert.Equal("Done!", Sentence.EnsureDeclarativeSentenceEndSign("Done! "));
    }
}
