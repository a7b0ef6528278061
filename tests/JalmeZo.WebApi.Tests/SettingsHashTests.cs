using JalmeZo.WebApi.Data.Documents;
using JalmeZo.WebApi.Data.Settings;
using JalmeZo.WebApi.Interfaces.Documents;
using JalmeZo.WebApi.Interfaces.Settings;
using Newtonsoft.Json;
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

    public class PropertiesFromFieldsTests
    {
        [Fact]
        public void IntAndFloatFieldsSentAsJsonNumbersAreConverted()
        {
            // As the Web API reads a document's fields: Json.NET boxes 5 as a long and 1.5 as a double.
            var fields = JsonConvert.DeserializeObject<FieldAndValue[]>("[{\"Tag\":\"0x81230003\",\"Value\":5},{\"Tag\":\"0x81240004\",\"Value\":1.5}]");
            DS.ObjectProperty[] properties = new PropertiesFromFields().GetProperties(fields);
            Assert.Equal(5, properties[0].Value.GetlVal());
            Assert.Equal(1.5f, properties[1].Value.GetfVal());
        }
    }
}
