using JalmeZo.Web.SimpleControls.Model;
using Xunit;
using AttributeFormat = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeFormat;

namespace JalmeZo.Web.SimpleControls.Interfaces.Tests
{
    public class SimpleControlSupportTests
    {
        [Fact]
        public void OnlyTypesWithAnEditorAreEditable()
        {
            Assert.True(SimpleControlSettings.TypeIsSupport(DS.ptUnicodeString.ConstVal, (int)AttributeFormat.String));
            Assert.True(SimpleControlSettings.TypeIsSupport(DS.ptBinary.ConstVal, (int)AttributeFormat.MultiString));
            Assert.False(SimpleControlSettings.TypeIsSupport(DS.ptBinary.ConstVal, (int)AttributeFormat.Binary));
            Assert.True(SimpleControlSettings.TypeIsSupport(DS.ptmvOID.ConstVal, (int)AttributeFormat.ObjectReferencesSingleLine));
            Assert.False(SimpleControlSettings.TypeIsSupport(DS.ptmvOID.ConstVal, (int)AttributeFormat.ObjectReferences));
        }
    }
}
