using DS;
using JalmeZo.Web.Extenders;
using JalmeZo.Web.Helpers;
using Xunit;
using OIDConverter = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

namespace JalmeZo.Web.Tests
{
    public class PostedValuesTests
    {
        [Fact]
        public void PostedFormValuesAreReadAsTheFormModelReadsThem()
        {
            Assert.True(WebTypeConverter.ToBool(new[] { "on" }));
            Assert.False(WebTypeConverter.ToBool(new[] { "False" }));
            Assert.Null(WebTypeConverter.ToBool(new[] { "yes" }));
            Assert.Equal("a", WebTypeConverter.ToString(new[] { "a" }));
            Assert.Equal(string.Empty, WebTypeConverter.ToString(new[] { "a", "b" }));
        }

        [Fact]
        public void OidListsGoToThePageAsSplitStringsAndComeBack()
        {
            OID[] oids = { OIDConverter.FromGuid(1, System.Guid.NewGuid()), OIDConverter.FromGuid(2, System.Guid.NewGuid()) };

            string text = oids.ToSplitString();
            OID[] back = (";" + text + ";").FromSplitStringToOIDs();

            Assert.Equal(oids, back);
            Assert.Empty(";;".FromSplitStringToOIDs());
        }
    }
}
