using CallaTia.IDocument_package;
using Xunit;

namespace CallaTia.Tests
{
    public class TFieldValueTests
    {
        [Fact]
        public void SimpleValue_RoundTrips()
        {
            var pv = new DS.PropertyValue();
            pv.SetlVal(42);
            var fv = new TFieldValue();
            fv.SetSimpleValue(pv);
            Assert.Equal(TFieldValueType.eSimpleValue, fv.Discriminator);
            Assert.Equal(42, fv.GetSimpleValue().GetlVal());
        }

        [Fact]
        public void ReadingOtherMember_Throws()
        {
            var fv = new TFieldValue();
            Assert.Throws<omg.org.CORBA.BAD_OPERATION>(() => fv.GetSimpleValue());
            fv.SetSimpleValue(new DS.PropertyValue());
            Assert.Throws<omg.org.CORBA.BAD_OPERATION>(() => fv.GetSubdocumentsValue());
        }
    }
}
