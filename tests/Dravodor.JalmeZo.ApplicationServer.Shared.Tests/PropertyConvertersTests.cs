using System;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Xunit;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;

namespace Dravodor.JalmeZo.ApplicationServer.Shared.Tests
{
    public class PropertyConvertersTests
    {
        private static readonly DS.TPropertyTag Subject = Messaging.Schema.Message.PR_SUBJECT;

        [Fact]
        public void PropertyValuesAreBuiltComparedAndConvertedBack()
        {
            DS.OID oid = OID.FromString("00000004EA8BDFB988C845AE9F40CFD1C63F8ED0");
            Assert.Equal("00000004EA8BDFB988C845AE9F40CFD1C63F8ED0", OID.ToString(oid));

            DS.PropertyValue oidValue = PropertyValueBuilder.Create(oid);
            Assert.True(OID.Equals(oid, (DS.OID)PropertyValueHelper.ToObject(oidValue)));
            Assert.True(Properties.Equals(oidValue, PropertyValueHelper.FromObject(DS.ptOID.ConstVal, oid)));

            DS.PropertyValue currency = PropertyValueBuilder.Create(1.5m);
            Assert.Equal(15000L, currency.GetcurVal());
            Assert.Equal(1.5m, PropertyValueHelper.ToObject(currency));

            DS.ObjectProperty subject = ObjectPropertyBuilder.Create("Звіт", Subject);
            Assert.Equal("Звіт", subject.Value.GetstrVal());
            Assert.False(Properties.Equals(subject.Value, PropertyValueBuilder.Create("Звіт", true)));
        }

        [Fact]
        public void MultiValuedOidsCompareAsSetsButIntegersInOrder()
        {
            DS.OID a = OID.FromString("0000000400000000000000000000000000000001");
            DS.OID b = OID.FromString("0000000400000000000000000000000000000002");
            Assert.True(Properties.Equals(PropertyValueBuilder.Create(new[] { a, b }), PropertyValueBuilder.Create(new[] { b, a })));
            Assert.False(Properties.Equals(PropertyValueBuilder.Create(new[] { 1, 2 }), PropertyValueBuilder.Create(new[] { 2, 1 })));
        }

        [Fact]
        public void AStringForABinaryTagIsStoredAsUtf8AndOtherTagTypesAreRejected()
        {
            DS.ObjectProperty binary = ObjectPropertyBuilder.Create("ї", PropertyTag.FromInt32(0x66990102));
            Assert.Equal(new byte[] { 0xD1, 0x97 }, binary.Value.GetbinVal());

            Assert.Throws<ArgumentException>(() => ObjectPropertyBuilder.Create("x", PropertyTag.FromInt32(0x0E070003)));
            Assert.Throws<ArgumentException>(() => PropertyValueHelper.FromObject(DS.ptCurrency.ConstVal, 5));
        }

        [Fact]
        public void AFailedModificationResultThrowsAndASuccessfulOneDoesNot()
        {
            ObjectModificationResult.ValidateSuccess(new ObjectModificationResult
            {
                ObjectResult = ObjectResult.NoError,
                PropertyResults = new[] { PropertyResult.Updated, PropertyResult.Inserted }
            });

            Assert.Throws<JalmeZoException>(() => ObjectModificationResult.ValidateSuccess(new ObjectModificationResult
            {
                ObjectResult = ObjectResult.NoError,
                PropertyResults = new[] { PropertyResult.Updated, PropertyResult.AccessDenied }
            }));
            Assert.Throws<JalmeZoException>(() => ObjectModificationResult2.ValidateSuccess(new ObjectModificationResult2
            {
                ObjectResult = ObjectResult.NotExist
            }));
        }

        [Fact]
        public void TheDisplayFormatFollowsTheTypeWithoutItsMultiUserFlag()
        {
            short multiUserLong = (short)(DS.ptLong.ConstVal | DS.ptfMultiUser.ConstVal);
            Assert.Equal(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeFormat.Int32,
                Dravodor.JalmeZo.ApplicationServer.Converters.AttributeFormat.GetFormatByTagType(multiUserLong));
        }

        [Fact]
        public void AnInformationSizeReadsAsItsNumberAndUnit()
        {
            Assert.Equal("559", Dravodor.JalmeZo.ApplicationServer.Formatters.InformationSizeFormatter.ToString(559));
            Assert.Equal("1 Кб", Dravodor.JalmeZo.ApplicationServer.Formatters.InformationSizeFormatter.ToString(1536));
        }

        [Fact]
        public void AWrappedEntryIdLongerThan1024BytesRoundTrips()
        {
            byte[] source = new byte[4 + 16 + 1 + 1500];
            for (int i = 0; i < source.Length; i++)
                source[i] = (byte)i;
            var wrapped = Dravodor.JalmeZo.ApplicationServer.Utilities.Messaging.EntryIDs.EntryIDWrapped.FromByteArray(source);
            Assert.Equal(source, wrapped.ToByteArray());
        }

        [Fact]
        public void ASearchNumberWrittenUnderOneCultureIsReadTheSameUnderAnother()
        {
            var serializer = new System.Xml.Serialization.XmlSerializer(typeof(ObjectDataManagment.Searching.Dom.PrimitiveValueExpression));
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            var xml = new System.IO.StringWriter();
            try
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("ru-RU");
                serializer.Serialize(xml, new ObjectDataManagment.Searching.Dom.PrimitiveValueExpression(1.5));
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
                var read = (ObjectDataManagment.Searching.Dom.PrimitiveValueExpression)serializer.Deserialize(new System.IO.StringReader(xml.ToString()));
                Assert.Equal(1.5, read.Value);
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
