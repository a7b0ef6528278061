using System;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.DigitalSignature.Sign;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.DigitalSignature.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using Xunit;

namespace Dravodor.JalmeZo.DigitalSignature.Tests
{
    public class SignatureTypeTests
    {
        // Attachments are signed with the attached-file signature type; no session is asked,
        // so none is given.
        [Fact]
        public void AttachmentCategoriesTakeTheAttachedFileType()
        {
            var signatureType = new SignatureType(null);

            Assert.True(DS.OIDExtensions.IsEquals(DSType.Objects.AttachedFileID,
                signatureType.GetAssociatedSignatureType(Attachment.CategoryOID)));
            Assert.True(DS.OIDExtensions.IsEquals(DSType.Objects.AttachedFileID,
                signatureType.GetAssociatedSignatureType(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.AttachedFile.Category.OID)));
        }

        // Two documents of one category with a category-linked type: the one not yet registered is
        // signed on its files only, the registered one keeps the category's type.
        [Fact]
        public void RegistrationIsCheckedForEachObjectOfTheCategory()
        {
            DS.OID category = OID.FromString("0000000400000000000000000000000000000C01");
            DS.OID linkedType = OID.FromString("0000000400000000000000000000000000000C02");
            DS.OID newDocument = OID.FromString("0000000400000000000000000000000000000C03");
            DS.OID registeredDocument = OID.FromString("0000000400000000000000000000000000000C04");
            var categories = Fake<ApplicationServer.ObjectDataManagment.Categories.IManager>.Create((method, args) => true);
            var objectDataManager = Fake<IObjectDataManager>.Create((method, args) =>
                method == "get_CategoriesManager" ? categories
                : method == "GetChildren" ? new[] { linkedType }
                : (object)(OID.Equals((DS.OID)args[0], registeredDocument) ? 1 : 0));
            var manager = new Manager(Fake<IJalmeZoSession>.Create((method, args) => objectDataManager));
            Func<DS.OID, IObjectHolder> holder = id =>
                Fake<IObjectHolder>.Create((method, args) => method == "get_CategoryId" ? category : id);

            Assert.True(OID.Equals(DSType.Objects.FilesID, manager.GetSignatureTypeForObject(holder(newDocument))));
            Assert.True(OID.Equals(linkedType, manager.GetSignatureTypeForObject(holder(registeredDocument))));
        }

        class Fake<T> : RealProxy
        {
            readonly Func<string, object[], object> _Answer;

            Fake(Func<string, object[], object> answer) : base(typeof(T)) { _Answer = answer; }

            public static T Create(Func<string, object[], object> answer) => (T)new Fake<T>(answer).GetTransparentProxy();

            public override IMessage Invoke(IMessage message)
            {
                var call = (IMethodCallMessage)message;
                return new ReturnMessage(_Answer(call.MethodName, call.InArgs), null, 0, call.LogicalCallContext, call);
            }
        }
    }
}
