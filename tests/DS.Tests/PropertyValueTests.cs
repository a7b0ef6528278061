using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using DS;
using omg.org.CORBA;
using Xunit;

namespace DS.Tests
{
    public class PropertyValueTests
    {
        [Fact]
        public void WideStringValueSurvivesTheRemotingFormatter()
        {
            var value = new PropertyValue();
            value.SetwstrVal("Договір №5");

            var formatter = new BinaryFormatter();
            var stream = new MemoryStream();
            formatter.Serialize(stream, value);
            stream.Position = 0;
            var copy = (PropertyValue)formatter.Deserialize(stream);

            Assert.Equal((short)31, copy.Discriminator);
            Assert.Equal("Договір №5", copy.GetwstrVal());
        }

        [Fact]
        public void ReadingAnotherMemberThanTheOneSetThrowsBadOperation()
        {
            var value = new PropertyValue();
            value.SetlVal(5);

            Assert.Throws<BAD_OPERATION>(() => value.GetiVal());
            Assert.Throws<BAD_OPERATION>(() => new PropertyValue().GetlVal());
        }

        [Fact]
        public void SetDefaultRejectsADiscriminatorThatHasAMember()
        {
            var value = new PropertyValue();
            value.SetDefault(7);

            Assert.Equal((short)7, value.Discriminator);
            Assert.Throws<BAD_PARAM>(() => value.SetDefault(31));
        }
    }
}
