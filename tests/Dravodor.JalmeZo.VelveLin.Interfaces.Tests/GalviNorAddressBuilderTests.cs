using Dravodor.GalviNor.Provider;
using Dravodor.JalmeZo.VelveLin.Address.Converters;
using Xunit;

public class GalviNorAddressBuilderTests
{
    [Fact]
    public void AddressPrefixDropsDeepestLevel()
    {
        Assert.Equal("C:UA/ADMD:X", new GalviNorAddressBuilder("C:UA/ADMD:X/PRMD:Y").AddressPrefix);
    }

    [Fact]
    public void LastLevelStopsAtFirstGap()
    {
        var builder = new GalviNorAddressBuilder("C:UA/ADMD:X/ORG:Z");
        Assert.Equal(RouteLevel.ADMD, builder.LastRoutLevel);
        Assert.Equal("X", builder.LastRoutLevelValue);
    }

    [Fact]
    public void SegmentWithExtraColonIsDropped()
    {
        Assert.Equal(string.Empty, new GalviNorAddressBuilder("C:U:A").C);
    }
}
