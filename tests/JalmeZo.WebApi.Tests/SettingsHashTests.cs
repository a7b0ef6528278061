using JalmeZo.WebApi.Data.Settings;
using JalmeZo.WebApi.Interfaces.Settings;
using Xunit;

namespace JalmeZo.WebApi.Tests
{
    public class SettingsHashTests
    {
        [Fact]
        public void HashIsUpperHexMd5OfSourceThenCultureName()
        {
            var settings = new UserSettings { Culture = new CultureSettings { CultureSource = CultureSourceType.FromServer, UserCultureName = "uk-UA" } };
            // MD5 of "FromServeruk-UA"
            const string expected = "AF10D3417ADC1ACAC5FCB38093D7BE37";
            Assert.Equal(expected, SettingsHash.SetHash(settings));
            Assert.Equal(expected, settings.Hash);
        }
    }
}
