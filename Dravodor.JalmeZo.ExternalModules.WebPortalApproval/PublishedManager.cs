// IPublishedManager of the "WebPortalApproval" module: what 189's portal tab sends (the document, its signatures, its rejection) goes to
// the portal, and the document records it (156 Schema.ApprovalOnThePortal) with the calling user's session.
using System;
using System.Collections.Specialized;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ExternalModules.WebPortalApproval.Schema;
using Dravodor.TemplateLibrary;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

namespace Dravodor.JalmeZo.ExternalModules.WebPortalApproval
{
	class PublishedManager : DisposableMarshalByRefObject, IPublishedManager
	{
		readonly ISession _Session;
		readonly Portal _Portal;

		public PublishedManager(ISession userSession, Portal portal)
		{
			_Session = userSession ?? throw new ArgumentNullException(nameof(userSession));
			_Portal = portal;
		}

		OID _Employee
		{
			get { return _Session.AccessControlManager.RoleManager.ActAsUserOID; }
		}

		/// <summary>Sends the document to the portal and records the send under the document's send records: sent, its date and receiver (the portal).</summary>
		public void SendDocument(OID documentOID)
		{
			_Portal.Send("document", new NameValueCollection
			{
				{ "id", documentOID.ToStringRepresentation() },
				{ "name", _Session.ObjectDataManager.GetObjectDisplayName(documentOID) },
			});
			string status = string.Format(Resource.StatusSent, _Portal.ServerUrl);
			_Session.ObjectDataManager.CreateObject(documentOID, ApprovalOnThePortal.Attributes.SendRecords.Tag,
				ObjectPropertyBuilder.Create(SendRecordSent.Category.ID, PropertyTags.ObjectCategoryOID),
				ObjectPropertyBuilder.Create(status, PropertyTags.DisplayName),
				ObjectPropertyBuilder.Create(DateTime.Now, BaseRecord.Attributes.SendDate.Tag),
				ObjectPropertyBuilder.Create(_Portal.ServerUrl, BaseRecord.Attributes.RcvDept.Tag));
			_Session.ObjectDataManager.SetProperties(documentOID, new[] { ObjectPropertyBuilder.Create(status, ApprovalOnThePortal.Attributes.SubmissionStatus.Tag) });
		}

		/// <summary>Tells the portal that the document's signatures are sent, and records when and by whom.</summary>
		public void SendDigitalSignatures(OID documentOID)
		{
			_Portal.Send("signatures", new NameValueCollection
			{
				{ "id", documentOID.ToStringRepresentation() },
				{ "employee", _Session.ObjectDataManager.GetObjectDisplayName(_Employee) },
			});
			_Session.ObjectDataManager.SetProperties(documentOID, new[]
			{
				ObjectPropertyBuilder.Create(DateTime.Now, ApprovalOnThePortal.Attributes.TimeSendingDigitalSignature.Tag),
				ObjectPropertyBuilder.Create(_Employee, ApprovalOnThePortal.Attributes.EmployeeWhoSentDigitalSignature.Tag),
			});
		}

		/// <summary>Tells the portal that the document is rejected, with the reason, and records when, why and by whom.</summary>
		public void Reject(OID documentOID, string rejectionReason)
		{
			_Portal.Send("reject", new NameValueCollection
			{
				{ "id", documentOID.ToStringRepresentation() },
				{ "text", rejectionReason },
			});
			_Session.ObjectDataManager.SetProperties(documentOID, new[]
			{
				ObjectPropertyBuilder.Create(DateTime.Now, ApprovalOnThePortal.Attributes.TimeDocumentRejection.Tag),
				ObjectPropertyBuilder.Create(rejectionReason, ApprovalOnThePortal.Attributes.RejectionText.Tag),
				ObjectPropertyBuilder.Create(_Employee, ApprovalOnThePortal.Attributes.EmployeeWhoRejectedDocument.Tag),
			});
		}

		// Not called by any part.
		public void SendCategories() { throw new NotSupportedException(); }
		public void SendKontragents() { throw new NotSupportedException(); }
		public void SendContact(OID contactOID) { throw new NotSupportedException(); }
		public void BlockContact(OID contactOID) { throw new NotSupportedException(); }
	}
}
