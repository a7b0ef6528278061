using System;
using System.Threading;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Connection;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using JalmeZo.ServerHarness;
using Xunit;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using ObjectPropertyBuilder = Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

/// <summary>The categories manager's jobs, run on ServerJobsTests' server.</summary>
public partial class ServerJobsTests
{
	static DS.OID ReceivedMessage(ISession session)
	{
		return session.ObjectDataManager.CreateObject(session.MessagingManager.GetSpecialMessagingFolder(SpecialMessagingFolder.Inbox),
			MessagesFolder.PR_CONTAINER_CONTENTS, ObjectPropertyBuilder.Create(InboundMessage.CategoryOID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
			ObjectPropertyBuilder.Create("Message " + Guid.NewGuid().ToString("N"), Message.PR_SUBJECT));
	}

	static DS.OID NewCategory(ISession session)
	{
		return session.ObjectDataManager.CategoriesManager.CreateCategory(new CategoryDescription { Name = "Category" + Guid.NewGuid().ToString("N") },
			CategoryDescription.Fields.Name | CategoryDescription.Fields.ParentCategoryOIDs, AttributeDescription.Fields.None);
	}

	[Fact]
	public void AnObjectOfAnotherCategoryIsGivenTheCategoryItIsValidatedAgainst()
	{
		var session = (ISession)Connector.Connect(ServerProcess.AdministratorConnectionString(ServerProcess.TcpUrl));
		DS.OID message = ReceivedMessage(session);
		DS.OID category = NewCategory(session);

		Assert.Equal(new[] { true }, session.ObjectDataManager.CategoriesManager.ValidateEqualOrInheritedObjectCategories(new[] { message }, new[] { category }));

		Assert.True(OIDs.Equals(category, Property(session, message, ObjectsSchema.PropertyTags.ObjectCategoryOID).Value.GetoidVal()));
	}

	/// <summary>
	/// One call gives a category another parent and then gives an object that category: the object's category is read as the new
	/// one once the server's category cache has taken the call's events.
	/// </summary>
	[Fact]
	public void AnObjectGivenACategoryAfterThatCategorysNewParentInOneCallIsReadWithItsNewCategory()
	{
		var session = (ISession)Connector.Connect(ServerProcess.AdministratorConnectionString(ServerProcess.TcpUrl));
		var categories = session.ObjectDataManager.CategoriesManager;
		DS.OID message = ReceivedMessage(session);
		DS.OID category = NewCategory(session), parent = NewCategory(session);
		Assert.True(OIDs.Equals(InboundMessage.CategoryOID, categories.GetObjectCategory(message)));

		session.ObjectDataManager.SetProperties(new[] { category, message }, new[]
		{
			new[] { ObjectPropertyBuilder.Create(new[] { parent }, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.ParentCategories) },
			new[] { ObjectPropertyBuilder.Create(category, ObjectsSchema.PropertyTags.ObjectCategoryOID) },
		});

		for (int i = 0; i < 60 && !OIDs.Equals(category, categories.GetObjectCategory(message)); i++)
			Thread.Sleep(500);
		Assert.True(OIDs.Equals(category, categories.GetObjectCategory(message)));
	}

	[Fact]
	public void TheProcessedEventsTypesAttributeOfATriggerIsFoundByItsOID()
	{
		var session = (ISession)Connector.Connect(ServerProcess.AdministratorConnectionString(ServerProcess.TcpUrl));
		var attribute = Dravodor.JalmeZo.ApplicationServer.AsyncTrigger.Schema.Trigger.Attributes.ProcessedEventsTypes.OID;

		Assert.Equal("Processed events types", session.ObjectDataManager.CategoriesManager.GetAttributeDescriptions(new[] { attribute }, AttributeDescription.Fields.Name)[0].Name);
	}
}
