using System;
using Dravodor.JalmeZo.ApplicationServer;
using OpenQA.Selenium;
using Xunit;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using ACL = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.ACL;
using Administrators = Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using BusinessLogicSchema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using SignatureSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using CategoryDescription = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.CategoryDescription;
using AttributeDescription = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeDescription;
using AttributeFormat = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeFormat;
using CategoriesSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.Categories;
using ServerProcess = JalmeZo.ServerHarness.ServerProcess;

namespace JalmeZo.Web.Site.ServerJobs.Tests
{
	public sealed partial class ModuleBrowserTests
	{
		/// <summary>
		/// 045's Sign button on the card of a document that holds digital signatures: its dialog (signDialogManager) looks for key
		/// media with the signature vendor's library (stubs/euscp finds none) and says that there is none.
		/// </summary>
		[Fact]
		public void TheSignButtonTellsAUserWithoutKeyMediaSo()
		{
			string login = "signer" + Guid.NewGuid().ToString("N").Substring(0, 8);
			DS.OID document;
			using (ISession administrator = SiteWithServer.Session(ServerProcess.AdministratorLogin, ServerProcess.AdministratorPassword))
			{
				DS.OID user = SiteWithServer.CreateUser(administrator, login);
				administrator.AccessControlManager.GroupManagment.AddUsers(Administrators.AdministratorsGroupOID, user);
				DS.OID type = administrator.ObjectDataManager.CategoriesManager.CreateCategory(new CategoryDescription
				{
					Name = "Signed " + login, DisplayName = "Signed " + login, Description = "", CategoryOID = OIDs.Unspecified, DisplayAttributeOID = OIDs.Unspecified,
					CategoryCategoryOID = OIDs.Unspecified,
					Attributes = new[] { new AttributeDescription("Subject", "Subject", "", true, new DS.TPropertyTag { Id = 0, Type = DS.ptString8.ConstVal },
						(int)AttributeFormat.String, OIDs.Unspecified, OIDs.Unspecified, OIDs.Unspecified, OIDs.Unspecified, OIDs.Unspecified, CategoriesSchema.CategoryAttributeOID) },
					ParentCategoryOIDs = new[] { BusinessLogicSchema.Document.Category.OID, SignatureSchema.ObjectWithDigitalSignatures.Category.OID },
				}, CategoryDescription.Fields.All, AttributeDescription.Fields.All);
				document = administrator.ObjectDataManager.CreateObject(ObjectsSchema.Objects.RootObjectOID, ObjectsSchema.PropertyTags.ObjectHierarchy,
					ObjectPropertyBuilder.Create(type, ObjectsSchema.PropertyTags.ObjectCategoryOID),
					ObjectPropertyBuilder.Create("Signed " + login, ObjectsSchema.PropertyTags.DisplayName));
				administrator.ObjectDataManager.AccessControlManager.SetACL(document, user, ACL.AllAllowed, ACL.Fields.All);
			}
			_Open("ObjectBrowser/Show/" + document.Text(), login);
			_Wait(By.Id("Button-" + document.Text() + "-button-sign")).Click();
			Assert.Equal("No key media found. Attach the key media with your private key to sign.",
				_Wait(By.CssSelector(".DigitalSignatureDialog-message.alert-danger")).Text);
			_AssertNoScriptErrors();
		}
	}
}
