using System;
using System.Threading;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Xunit;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using SignatureStatus = Dravodor.JalmeZo.ExternalModules.DigitalSignature.Schema.SignatureStatusForDocument;

// 018: the digital signature module program keeps the signature status of documents whose type has it (inherits
// "JalmeZo.DigitalSignature.Signature status for document"): a signature written on one of a document's attached files
// (133's DigitalSignature.Manager) puts the document in the module's queue (SignatureStatus.Controller, DocumentMarker's
// flag), and the queue (its first run 120 s after the module's start, then every 12 s) stores the signers' names on it.
[Collection("Modules")]
public class DigitalSignatureStatusTests
{
	const string Name = "Digital signature";
	readonly ModulesServer _Server;

	public DigitalSignatureStatusTests(ModulesServer server)
	{
		_Server = server;
	}

	[Fact]
	public void SignatureOnADocumentsFileIsCheckedAndStoredAsTheDocumentsStatus()
	{
		_Server.Requires("TokenAuthentication", "Business logic");
		_Server.Release(Name);
		using (_Server.Start(ModulesServer.Programs[Name][0], ModulesServer.Programs[Name][1], Name))
		{
			ISession admin = ModulesServer.Administrator();
			IObjectDataManager data = admin.ObjectDataManager;
			string suffix = Guid.NewGuid().ToString("N").Substring(0, 8);
			DS.OID type = data.CategoriesManager.CreateCategory(new CategoryDescription
			{
				Name = "Signed document " + suffix, DisplayName = "Signed document " + suffix, Description = "", CategoryOID = OIDs.Unspecified,
				DisplayAttributeOID = OIDs.Unspecified, CategoryCategoryOID = OIDs.Unspecified,
				ParentCategoryOIDs = new[] { ObjectWithAttachedFile.Category.OID, SignatureStatus.Category.ID },
				Attributes = null
			}, CategoryDescription.Fields.All, AttributeDescription.Fields.All);
			DS.OID document = data.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
				ObjectPropertyBuilder.Create(type, ObjectsSchema.PropertyTags.ObjectCategoryOID),
				ObjectPropertyBuilder.Create("Contract " + suffix, ObjectsSchema.PropertyTags.DisplayName));
			DS.OID file = data.CreateObject(document, Message.PR_MESSAGE_ATTACHMENTS,
				ObjectPropertyBuilder.Create(Attachment.CategoryOID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
				ObjectPropertyBuilder.Create("contract.txt", ObjectsSchema.PropertyTags.DisplayName));
			DS.OID author = admin.AccessControlManager.RoleManager.ActAsUserOID;
			data.DigitalSignatureManager.WriteObjectSignature(file, author, file, new[] { "Display name" }, new byte[] { 0x30, 0x82, 0x01, 0x02 }, null, null);

			string status = null;
			for (DateTime until = DateTime.Now.AddSeconds(200); DateTime.Now < until && status == null; Thread.Sleep(2000))
			{
				DS.ObjectProperty property = data.GetProperties(document, new[] { SignatureStatus.Attributes.DigitalSignatureStatus.Tag })[0];
				if (property.PropertyTag.IsEquals(SignatureStatus.Attributes.DigitalSignatureStatus.Tag))
					status = property.Value.GetstrVal();
			}
			Assert.Equal(data.GetObjectDisplayNames(new[] { author })[0], status);
			Assert.False(data.GetProperties(document, new[] { SignatureStatus.Attributes.FlagAddedToQueue.Tag })[0].PropertyTag.IsEquals(SignatureStatus.Attributes.FlagAddedToQueue.Tag));
		}
	}
}
