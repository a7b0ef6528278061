// The "EDMS" module's SEV exchange (096 ISEVManager), which no part held, for one user's session, written from its callers (112's
// SEVForm, SEVIncomingForm and SEVDepartmentForm, 125's SignWithPDFGenerate): an outgoing letter's packets are made by 135's
// ElectronicDocument export, one per correspondent, and sent to SEV at the URL of the user's department's SEV settings (SEVSettings),
// or put in the SEV queue that the module's SEV task (SEVTask) sends; each sent packet becomes a "document sent" acknowledgement in
// the letter (135's AcknowledgementManager), which the receipt SEV answers with moves on; a received letter's rejection is 135's
// rejection acknowledgement, sent back to its sender. The department's SEV password is kept as 002 keeps its EDI password: the client
// scrambles it with this manager's RSA key, and it is stored encrypted the way the server keeps its other secrets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
using Dravodor.JalmeZo.ExternalModules.EDMS.ExportImportDocumentXML;
using Dravodor.JalmeZo.ExternalModules.EDMS.SEV;
using Dravodor.TemplateLibrary;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using EDMSTags = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags;
using SEVSchema = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.SEV;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Components.SEV
{
	class SEVManager : DisposableMarshalByRefObject, ISEVManager
	{
		readonly ISession _Session;
		readonly Dravodor.JalmeZo.ApplicationServer.AccessControl.IManager _ServerAccessControl;
		readonly RSACryptoServiceProvider _RSA;
		byte[] _EncryptedByServerPassword;

		public SEVManager(ISession session, Dravodor.JalmeZo.ApplicationServer.AccessControl.IManager serverAccessControl)
		{
			_Session = session;
			_ServerAccessControl = serverAccessControl;
			_RSA = (RSACryptoServiceProvider)RSA.Create(ScramblingAlgorithmName);
			_RSA.PersistKeyInCsp = false;
		}

		public string ScramblingAlgorithmName
		{
			get { return "RSA"; }
		}

		public string ScramblingKeyXmlString
		{
			get { return _RSA.ToXmlString(false); }
		}

		public byte[] ScrambledPassword
		{
			set
			{
				string password = new string(System.Text.Encoding.UTF8.GetChars(_RSA.Decrypt(value, false)));
				_EncryptedByServerPassword = (byte[])_ServerAccessControl.GetType().GetMethod("Encrypt", BindingFlags.Instance | BindingFlags.NonPublic)
					.Invoke(_ServerAccessControl, new object[] { password });
			}
		}

		public void ApplySEVPasswordToDepartment(OID departmentOID)
		{
			if (_EncryptedByServerPassword == null || _EncryptedByServerPassword.Length == 0)
				throw new ApplicationException("_EncryptedByServerPassword not set");
			_Session.ObjectDataManager.SetProperties(departmentOID, ObjectPropertyBuilder.Create(_EncryptedByServerPassword, SEVSchema.Integration.SystemPassword.Tag));
		}

		/// <summary>
		/// A letter can be sent when the user's department has SEV settings, the letter is an SEV outgoing letter and each of its files to
		/// be sent carries a digital signature; the signatures found are those the user chooses from.
		/// </summary>
		public ReadyValidationResult DocumentReadyForSend2(OID documentOID)
		{
			var data = _Session.ObjectDataManager;
			if (SEVSettings.OfUser(_Session) == null)
				return new ReadyValidationResult { Result = DocumentCheckResult.Error, Message = "Your department is not connected to SEV (its SEV settings are not enabled)." };
			if (!data.CategoriesManager.IsOrInheritedFrom(data.CategoriesManager.GetObjectCategory(documentOID), SEVSchema.OutgoingLetterExt.Category.ID))
				return new ReadyValidationResult { Result = DocumentCheckResult.UnsupportedDocumentType, Message = "Only an outgoing letter can be sent to SEV." };
			OID[] files = FilesToSend(data, documentOID);
			if (files.Length == 0)
				return new ReadyValidationResult { Result = DocumentCheckResult.Error, Message = "The document has no files to send to SEV." };
			var signatures = new List<FileSignature>();
			var unsigned = new List<string>();
			foreach (OID file in files)
			{
				string fileName = data.GetObjectDisplayName(file);
				OID[] records = data.GetChildren(file, ObjectWithDigitalSignatures.Attributes.DigitalSignatures.Tag) ?? new OID[0];
				if (records.Length == 0)
					unsigned.Add(fileName);
				foreach (OID record in records)
				{
					ObjectProperty author = data.GetProperties(record, DigitalSignature.Attributes.SignatureAuthor.Tag)[0];
					OID authorID = author.PropertyTag.IsEquals(DigitalSignature.Attributes.SignatureAuthor.Tag) ? author.Value.GetoidVal() : Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
					signatures.Add(new FileSignature
					{
						FileID = file, FileName = fileName, SignatureID = record, AuthorID = authorID,
						AuthorName = authorID.IsEmptyOrUnspecified() ? string.Empty : data.GetObjectDisplayName(authorID)
					});
				}
			}
			if (unsigned.Count > 0)
				return new ReadyValidationResult
				{
					Result = DocumentCheckResult.DigitalSignaturesNotFoundForSomeFiles, DigitalSignatures = signatures.ToArray(),
					Message = "These files of the document carry no digital signature: " + string.Join(", ", unsigned)
				};
			return new ReadyValidationResult { Result = DocumentCheckResult.Success, DigitalSignatures = signatures.ToArray() };
		}

		/// <summary>The document's files, less those left out of the send (DontSendFile).</summary>
		internal static OID[] FilesToSend(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.IObjectDataManager data, OID documentOID)
		{
			OID[] files = data.GetChildren(documentOID, Message.PR_MESSAGE_ATTACHMENTS) ?? new OID[0];
			if (files.Length == 0)
				return files;
			ObjectProperty[][] flags = data.GetProperties(files, SEVSchema.AttachmentExt.Attributes.DontSendToSEV.Tag);
			return files.Where((file, i) => flags[i] == null || !flags[i][0].PropertyTag.IsEquals(SEVSchema.AttachmentExt.Attributes.DontSendToSEV.Tag) || !flags[i][0].Value.GetbVal()).ToArray();
		}

		/// <summary>
		/// Sends the letter with the chosen signatures to each correspondent (those chosen, else the letter's own): at once, each sent
		/// packet becoming a "document sent" acknowledgement that SEV's receipt moves on, or through the queue, each correspondent's packet
		/// becoming a "document added to queue" acknowledgement with the signatures' authors, which the module's SEV task sends.
		/// </summary>
		public void SendDocumentToSEV3(OID documentOID, OID[] digitalSignatures, OID[] correspondents, bool useQueue)
		{
			var data = _Session.ObjectDataManager;
			SEVSettings settings = SEVSettings.OfUser(_Session);
			if (settings == null)
				throw new ApplicationException("Your department is not connected to SEV (its SEV settings are not enabled).");
			if (correspondents == null)
				correspondents = data.GetChildren(documentOID, EDMSTags.CA_OutgoingLetter.EDMS_FIELD_KORRESPONDENTS) ?? new OID[0];
			if (correspondents.Length == 0)
				throw new ApplicationException("The letter has no correspondents to send it to.");
			foreach (OID correspondent in correspondents)
			{
				ObjectProperty orgID = data.GetProperties(correspondent, SEVSchema.Correspondent.OrganizationId.Tag)[0];
				if (!orgID.PropertyTag.IsEquals(SEVSchema.Correspondent.OrganizationId.Tag))
					throw new ApplicationException(string.Format("The correspondent {0} has no SEV code.", data.GetObjectDisplayName(correspondent)));
				string toOrgID = orgID.Value.Discriminator == 31 ? orgID.Value.GetwstrVal() : orgID.Value.GetstrVal(), toOrgName = data.GetObjectDisplayName(correspondent);
				var acks = new AcknowledgementManager(data, null);
				if (useQueue)
				{
					OID[] authors = digitalSignatures.Select(record => data.GetProperties(record, DigitalSignature.Attributes.SignatureAuthor.Tag)[0])
						.Where(author => author.PropertyTag.IsEquals(DigitalSignature.Attributes.SignatureAuthor.Tag)).Select(author => author.Value.GetoidVal()).ToArray();
					var queued = new Header(settings.OrgID, settings.OrgName, settings.SystemID) { to_org_id = toOrgID, to_organization = toOrgName };
					OID record = acks.CreateAcknowledgementDocumentSent(queued, documentOID);
					data.SetProperties(record, ObjectPropertyBuilder.Create(SEVSchema.AcknowledgementDocumentAddedToQueue.Category.ID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
						ObjectPropertyBuilder.Create(authors, SEVSchema.AcknowledgementDocumentAddedToQueue.Attributes.DigitalSignatureUsers.Tag),
						ObjectPropertyBuilder.Create("In the SEV queue: " + toOrgName, ObjectsSchema.PropertyTags.DisplayName));
					continue;
				}
				byte[] xml;
				Header packet = Export(_Session, settings, documentOID, toOrgID, toOrgName, digitalSignatures, null, null, out xml);
				Header receipt = settings.Send(xml, _ServerAccessControl);
				acks.CreateAcknowledgementDocumentSent(packet, documentOID);
				if (receipt != null && receipt.Acknowledgement != null)
					acks.CreateAcknowledgementInDocument(receipt);
			}
		}

		/// <summary>The letter's packet for one correspondent (135's export) and its XML, with the signatures chosen by their records or their authors.</summary>
		internal static Header Export(ISession session, SEVSettings settings, OID documentOID, string toOrgID, string toOrgName, OID[] signatureRecords, OID[] signatureAuthors, string msgID, out byte[] packet)
		{
			string tempFolder = Path.Combine(Path.GetTempPath(), "SEV." + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(tempFolder);
			try
			{
				var routes = (IRouteStorageManager)session.ExternalModulesManager.GetExternalModuleInterface("Business logic", typeof(IRouteStorageManager).FullName);
				var export = new ElectronicDocument(session.ObjectDataManager, session.TransactionManager, new UserFactory(session), null, routes)
				{
					FromOrgId = settings.OrgID, FromOrgName = settings.OrgName, FromSystemID = settings.SystemID,
					ToOrgId = toOrgID, ToOrgName = toOrgName, XML_msg_id = msgID, SEVMode = true,
					DigitalSignatureRecords = signatureRecords, DigitalSignatureAuthorUsers = signatureAuthors
				};
				using (var xml = new MemoryStream())
				{
					Header header = export.ExportToXML(documentOID, xml, tempFolder, true);
					packet = xml.ToArray();
					return header;
				}
			}
			finally
			{
				Directory.Delete(tempFolder, true);
			}
		}

		/// <summary>The rejection of a letter received from SEV, sent back to the organisation it came from.</summary>
		public void RejectDocument(OID documentOID, string rejectText)
		{
			SEVSettings settings = SEVSettings.OfUser(_Session);
			if (settings == null)
				throw new ApplicationException("Your department is not connected to SEV (its SEV settings are not enabled).");
			TPropertyTag[] tags = { SEVSchema.IncomingLetterExt.Attributes.msg_id.Tag, SEVSchema.IncomingLetterExt.Attributes.to_org_id.Tag, SEVSchema.IncomingLetterExt.Attributes.to_org_name.Tag };
			ObjectProperty[] values = _Session.ObjectDataManager.GetProperties(documentOID, tags);
			if (!values[0].PropertyTag.IsEquals(tags[0]))
				throw new ApplicationException("The document was not received from SEV.");
			var acks = new AcknowledgementManager(_Session.ObjectDataManager, settings.OrgID, settings.OrgName, settings.SystemID,
				values[1].PropertyTag.IsEquals(tags[1]) ? values[1].Value.GetstrVal() : null, values[2].PropertyTag.IsEquals(tags[2]) ? values[2].Value.GetstrVal() : null, null);
			settings.Send(SEVSettings.Xml(acks.PrepareRejected(values[0].Value.GetstrVal(), rejectText)), _ServerAccessControl);
		}

		public void DontSendFile(OID fileID, bool dontSend)
		{
			_Session.ObjectDataManager.SetProperties(fileID, ObjectPropertyBuilder.Create(dontSend, SEVSchema.AttachmentExt.Attributes.DontSendToSEV.Tag));
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				_RSA.Dispose();
			base.Dispose(disposing);
		}
	}
}
