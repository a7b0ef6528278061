using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl;
using Xunit;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Tests
{
    public class ActorsListItemTests
    {
        [Fact]
        public void ItemSurvivesASerializationRoundTrip()
        {
            var item = new ActorsListItem("Operators", ActorsListItemType.Group, "tag");
            var formatter = new BinaryFormatter();
            using (var stream = new MemoryStream())
            {
                formatter.Serialize(stream, item);
                stream.Position = 0;
                var copy = (ActorsListItem)formatter.Deserialize(stream);

                Assert.Equal("Operators", copy.Name);
                Assert.Equal(ActorsListItemType.Group, copy.Type);
                Assert.Equal("tag", copy.Tag);
            }
        }
    }
}
