using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema;
using Dravodor.JalmeZo.ExternalModules.Oblero.Schema;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using static Dravodor.JalmeZo.ExternalModules.Oblero.Schema.IncomingDocument.Attributes;
using OID = DS.OID;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using Record = Dravodor.JalmeZo.ExternalModules.Oblero.Schema.PublicationInOnlineDocumentsRecord;
using Statuses = Dravodor.JalmeZo.ExternalModules.Oblero.Schema.Dictionaries.PublicationStatusInOnlineDocuments.Records;

namespace Dravodor.JalmeZo.ExternalModules.Oblero
{
	/// <summary>
	/// The portal's jobs on a document, in the calling user's session: what the user does is stamped on the document or its publication
	/// records (188's attributes) and reported to the portal.
	/// </summary>
	internal class PublishedManager : MarshalByRefObject, IPublishedManager
	{
		/// <summary>The signature type object 052's _CreateDigitalSignatureInFile gives a portal signature when it exists.</summary>
		private static readonly OID _AttachedFileSignatureType = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000000610EDBA731774635B5D6AB12AC7F0650");
		private static readonly DS.TPropertyTag _SignatureTypeTag = PropertyTag.FromString("0x81ED0F00");

		private readonly ISession _Session;
		private readonly Portal _Portal;

		public PublishedManager(ISession session, Portal portal)
		{
			_Session = session;
			_Portal = portal;
		}

		private OID _Employee
		{
			get { return _Session.AccessControlManager.RoleManager.ActAsUserOID; }
		}

		public void RegistrationDenied(OID documentOID, string refusalText)
		{
			_Refuse(documentOID, refusalText, TimeRegistrationDenied.Tag, "registration_denied");
		}

		public void ServiceDenied(OID documentOID, string refusalText)
		{
			_Refuse(documentOID, refusalText, TimeServiceDenide.Tag, "service_denied");
		}

		private void _Refuse(OID documentOID, string refusalText, DS.TPropertyTag timeTag, string status)
		{
			_Portal.Send("status", new XElement("Document", new XElement("dravodor_id", documentOID.ToStringRepresentation()),
				new XElement("status", status), new XElement("rejection_comment", refusalText)));
			_Session.ObjectDataManager.SetProperties(documentOID,
				ObjectPropertyBuilder.Create(DateTime.Now, timeTag),
				ObjectPropertyBuilder.Create(refusalText, RejectionText.Tag),
				ObjectPropertyBuilder.Create(_Employee, EmployeeWhoRejectedDocument.Tag));
		}

		public void RegistrationDone(OID documentOID, string regNumber, DateTime regDate)
		{
			throw new NotSupportedException();
		}

		public void DocumentInWork(OID documentOID)
		{
			throw new NotSupportedException();
		}

		/// <summary>The signatures of the registered document's files go to the portal.</summary>
		public void SendDigitalSignatures(OID documentOID)
		{
			var files = new XElement("files");
			foreach (OID file in _Children(documentOID, ObjectWithAttachedFile.Attributes.AttachedFiles.Tag))
			{
				var signatures = new XElement("signatures");
				foreach (OID signature in _Children(file, ObjectWithDigitalSignatures.Attributes.DigitalSignatures.Tag))
				{
					DS.ObjectProperty[] body = _Session.ObjectDataManager.GetProperties(signature, DigitalSignature.Attributes.Signature.Tag);
					if (body != null && body.Length > 0 && body[0].PropertyTag.IsEquals(DigitalSignature.Attributes.Signature.Tag))
						signatures.Add(new XElement("signature", new XElement("sign_body", Convert.ToBase64String(body[0].Value.GetbinVal()))));
				}
				files.Add(new XElement("file", new XElement("file_id", file.ToStringRepresentation()),
					new XElement("name", _Session.ObjectDataManager.GetObjectDisplayName(file)), signatures));
			}
			_Portal.Send("signatures", new XElement("Document", new XElement("dravodor_id", documentOID.ToStringRepresentation()), files));
			_Session.ObjectDataManager.SetProperties(documentOID,
				ObjectPropertyBuilder.Create(DateTime.Now, TimeSendingDigitalSignature.Tag),
				ObjectPropertyBuilder.Create(_Employee, EmployeeWhoSentDigitalSignature.Tag));
		}

		/// <summary>
		/// One publication record per correspondent in the document's records, sent to the portal with the files to sign: its status
		/// is "sent for signature", or "sending error" with the error's text.
		/// </summary>
		public void SendDocumentToSign(OID documentOID, OID[] correspondentOIDs, OID[] attachmentOIDs)
		{
			var files = new XElement("files", attachmentOIDs.Select(file => new XElement("file",
				new XElement("file_id", file.ToStringRepresentation()), new XElement("name", _Session.ObjectDataManager.GetObjectDisplayName(file)))));
			foreach (OID correspondent in correspondentOIDs)
			{
				string name = _Session.ObjectDataManager.GetObjectDisplayName(correspondent);
				OID record = _Session.ObjectDataManager.CreateObject(documentOID, PublicationInOnlineDocuments.Attributes.Records.Tag,
					ObjectPropertyBuilder.Create(Record.Category.ID, PropertyTags.ObjectCategoryOID),
					ObjectPropertyBuilder.Create(name, PropertyTags.DisplayName),
					ObjectPropertyBuilder.Create(correspondent, Record.Attributes.EDMS_FIELD_KORRESPONDENT.Tag));
				var status = new List<DS.ObjectProperty>();
				try
				{
					_Portal.Send("sign", new XElement("Document", new XElement("dravodor_id", record.ToStringRepresentation()),
						new XElement("correspondent", new XElement("id", correspondent.ToStringRepresentation()), new XElement("name", name)), files));
					status.Add(ObjectPropertyBuilder.Create(Statuses.SentToCorrespondentForSignatureOID, Record.Attributes.Status.Tag));
				}
				catch (Exception ex)
				{
					status.Add(ObjectPropertyBuilder.Create(Statuses.SendingErrorOID, Record.Attributes.Status.Tag));
					status.Add(ObjectPropertyBuilder.Create(ex.GetBaseException().Message, Record.Attributes.ErrorText.Tag));
				}
				_Session.ObjectDataManager.SetProperties(record, status.ToArray());
			}
		}

		public void RejectFromPortal(OID recordOID, string refusalText)
		{
			_Session.ObjectDataManager.SetProperties(recordOID,
				ObjectPropertyBuilder.Create(Statuses.CanceledByCorrespondentOID, Record.Attributes.Status.Tag),
				ObjectPropertyBuilder.Create(refusalText ?? string.Empty, Record.Attributes.ErrorText.Tag));
		}

		/// <summary>Each signature made on the portal becomes a signature object of its file, as 052's _CreateDigitalSignatureInFile makes one.</summary>
		public void SignatureFromPortal(OID recordOID, OID[] fileOIDs, string[] fileNames, string[][] signatureAuthor, string[][] fileSignatures)
		{
			for (int i = 0; i < fileOIDs.Length; i++)
				for (int j = 0; j < fileSignatures[i].Length; j++)
				{
					var properties = new List<DS.ObjectProperty>
					{
						ObjectPropertyBuilder.Create(DigitalSignature.Category.OID, PropertyTags.ObjectCategoryOID),
						ObjectPropertyBuilder.Create(fileNames[i], PropertyTags.DisplayName),
						ObjectPropertyBuilder.Create(fileNames[i] + ".p7s", DigitalSignature.Attributes.SeparateSignatureFile.Tag),
						ObjectPropertyBuilder.Create(fileOIDs[i], DigitalSignature.Attributes.SignedObject.Tag),
						ObjectPropertyBuilder.Create(new[] { "Body" }, DigitalSignature.Attributes.SignedObjectAttributes.Tag),
						ObjectPropertyBuilder.Create(new[] { "Body" }, DigitalSignature.Attributes.SignedObjectAttributesDisplayNames.Tag),
					};
					if (_Session.ObjectDataManager.GetExistance(_AttachedFileSignatureType))
						properties.Add(ObjectPropertyBuilder.Create(_AttachedFileSignatureType, _SignatureTypeTag));
					if (!string.IsNullOrEmpty(signatureAuthor[i][j]))
						properties.Add(ObjectPropertyBuilder.Create(signatureAuthor[i][j], DigitalSignature.Attributes.ThirdPartySigner.Tag));
					properties.Add(ObjectPropertyBuilder.Create(Convert.FromBase64String(fileSignatures[i][j]), DigitalSignature.Attributes.Signature.Tag));
					_Session.ObjectDataManager.CreateObject(fileOIDs[i], ObjectWithDigitalSignatures.Attributes.DigitalSignatures.Tag, properties.ToArray());
				}
			_Session.ObjectDataManager.SetProperties(recordOID, ObjectPropertyBuilder.Create(Statuses.SignedByCorrespondentOID, Record.Attributes.Status.Tag));
		}

		private OID[] _Children(OID parent, DS.TPropertyTag tag)
		{
			return _Session.ObjectDataManager.GetChildren(parent, tag) ?? new OID[0];
		}

		public void Dispose()
		{
		}
	}
}
