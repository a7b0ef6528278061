// The module's IDocumentManager (173) for one user's session: the XML of a document through 135's ElectronicDocument export,
// with the sender's ids from the portal settings of the user's department (173 PortalSettings, 134's department extended).
using System;
using System.IO;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
using Dravodor.JalmeZo.ExternalModules.EDMS.SEV;
using Dravodor.TemplateLibrary;
using BL = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Registration = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema;
using PortalSettings = BrimeTro.ExternalModule.Schema.PortalSettings;

namespace BrimeTro.ExternalModule.Module
{
	class DocumentManager : DisposableMarshalByRefObject, IDocumentManager
	{
		readonly ISession _Session;

		public DocumentManager(ISession session)
		{
			_Session = session;
		}

		public override object InitializeLifetimeService()
		{
			return null;
		}

		/// <summary>The portal settings of the user's department: from_org_id, from_department, system id, the portal's URL and the department's name.</summary>
		internal static string[] SenderOf(ISession session)
		{
			var obj = session.ObjectDataManager;
			var sender = new string[5];
			OID department = DepartmentOf(session);
			if (department.IsEmptyOrUnspecified())
				return sender;
			TPropertyTag[] tags = { PortalSettings.Attributes.FromOrgId.Tag, PortalSettings.Attributes.FromDepartment.Tag, PortalSettings.Attributes.SystemID.Tag, PortalSettings.Attributes.URL.Tag };
			ObjectProperty[] settings = obj.GetProperties(department, tags);
			for (int i = 0; i < tags.Length; i++)
				if (settings[i].PropertyTag.IsEquals(tags[i]))
					sender[i] = settings[i].Value.GetstrVal();
			sender[4] = obj.GetObjectDisplayName(department);
			return sender;
		}

		/// <summary>The department of the user (134's employee's department); unspecified when the user has none.</summary>
		internal static OID DepartmentOf(ISession session)
		{
			ObjectProperty[] user = session.ObjectDataManager.GetProperties(session.AccessControlManager.RoleManager.ActAsUserOID, BL.Employee.Attributes.Department.Tag);
			if (user == null || !user[0].PropertyTag.IsEquals(BL.Employee.Attributes.Department.Tag))
				return Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
			return user[0].Value.GetoidVal();
		}

		public MsgInfo CreateXMLDocument(OID documentID, string toOrgID, string toDepartmentID)
		{
			string[] sender = SenderOf(_Session);
			string tempFolder = Path.Combine(Path.GetTempPath(), "BrimeTro." + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(tempFolder);
			var routes = (IRouteStorageManager)_Session.ExternalModulesManager.GetExternalModuleInterface("Business logic", typeof(IRouteStorageManager).FullName);
			var export = new ElectronicDocument(_Session.ObjectDataManager, _Session.TransactionManager, new UserFactory(_Session), null, routes)
			{
				FromOrgId = sender[0],
				FromOrgName = sender[4],
				FromDepartmentID = sender[1],
				FromSystemID = sender[2],
				ToOrgId = toOrgID,
				ToDepartmentID = toDepartmentID,
				DigitalSignForFilesNotRequired = true,
				OBTELIXStandartApplier = new MOREQ_OBTELIX(typeof(DocumentManager).Assembly.GetName().Version.ToString()) { FromDepartment = sender[1] }
			};
			string fileName = Path.Combine(tempFolder, "document.xml");
			Header header;
			using (var file = File.Create(fileName))
				header = export.ExportToXML(documentID, file, tempFolder, true);
			return new MsgInfo { XMLMsgID = header.msg_id, TempFolderOnServer = tempFolder, XMLStream = new StreamExWrapper(File.OpenRead(fileName)) };
		}

		public void CleanupTemporaryData(string tempFolder)
		{
			Directory.Delete(tempFolder, true);
		}

		public DocumentValidationResult DocumentReadyForSend(OID documentID)
		{
			OID[] files = _Session.ObjectDataManager.GetChildren(documentID, Message.PR_MESSAGE_ATTACHMENTS);
			if (files == null || files.Length == 0)
				return new DocumentValidationResult { Result = DocumentSendCheckResult.NoFiles, Message = "The document has no files to send." };
			return new DocumentValidationResult { Result = DocumentSendCheckResult.Success };
		}

		/// <summary>
		/// The document's XML to each contact (its correspondent's OBTELIX host and its own mailbox as the recipient), posted to the
		/// OBTELIX portal of the user's department; each sent message becomes a "document sent" acknowledgement (the sent record) in the
		/// document.
		/// </summary>
		public void SendDocument(OID documentID, OID[] contactIDs)
		{
			var obj = _Session.ObjectDataManager;
			foreach (OID contactID in contactIDs)
			{
				OID correspondent = obj.GetParents(new[] { contactID }, new[] { Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.Kontragent.EDMS_FIELD_CONTACT_PERSONS }, default(TableRestriction), true, true)[0];
				MsgInfo msg = CreateXMLDocument(documentID, _GetString(correspondent, Schema.CorrespondentOBTELIX.Attributes.IdHost.Tag),
					_GetString(contactID, Schema.ContactOBTELIX.Attributes.IdMailbox.Tag));
				try
				{
					byte[] xml;
					using (var stream = new MemoryStream())
					{
						msg.XMLStream.CopyTo(stream);
						msg.XMLStream.Close();
						xml = stream.ToArray();
					}
					_Post(xml);
					new BrimeTro.XMLByMail.AckManager(obj).CreateAcknowledgementDocumentSent(Header.Deserialize(new MemoryStream(xml)), documentID);
				}
				finally
				{
					CleanupTemporaryData(msg.TempFolderOnServer);
				}
			}
		}

		/// <summary>The rejection acknowledgement of a received document, posted to the OBTELIX portal back to its sender.</summary>
		public void RejectDocument(OID documentID, string rejectComment)
		{
			_Post(new System.Text.UTF8Encoding(false).GetBytes(GenerateAcknowledgementXML(documentID, AcknowledgementTypes.Rejection, rejectComment)));
		}

		/// <summary>The "document sent" acknowledgement in the document for a mail that carries its XML (the mail's .xml attachment).</summary>
		public OID CreateSentRecord(OID documentID, OID sentMailID)
		{
			var obj = _Session.ObjectDataManager;
			foreach (OID file in obj.GetChildren(sentMailID, Message.PR_MESSAGE_ATTACHMENTS) ?? new OID[0])
			{
				if (!_GetString(file, Attachment.PR_ATTACH_LONG_FILENAME).EndsWith(".xml", StringComparison.OrdinalIgnoreCase))
					continue;
				using (var xml = obj.UpdateBinaryStream(file, Attachment.PR_ATTACH_DATA_BIN, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.BinaryStreamAccessMode.Read))
					return new BrimeTro.XMLByMail.AckManager(obj).CreateAcknowledgementDocumentSent(Header.Deserialize(xml), documentID);
			}
			throw new ApplicationException("The mail carries no XML of the document.");
		}

		/// <summary>A string property (the OBTELIX ids are unicode strings); empty when the object has none.</summary>
		string _GetString(OID objectID, TPropertyTag tag)
		{
			ObjectProperty property = _Session.ObjectDataManager.GetProperties(objectID, tag)[0];
			if (!property.PropertyTag.IsEquals(tag))
				return string.Empty;
			return property.Value.Discriminator == 31 ? property.Value.GetwstrVal() : property.Value.GetstrVal();
		}

		/// <summary>An exchange XML to the OBTELIX portal of the user's department (its settings' URL), under the department's system id.</summary>
		void _Post(byte[] xml)
		{
			string[] sender = SenderOf(_Session);
			if (string.IsNullOrEmpty(sender[3]))
				throw new ApplicationException("The OBTELIX service URL of the department is not set.");
			using (var client = new System.Net.WebClient())
			{
				client.Headers["OBTELIX-System"] = sender[2];
				client.Headers[System.Net.HttpRequestHeader.ContentType] = "text/xml; charset=utf-8";
				client.UploadData(sender[3].TrimEnd('/') + "/messages", xml);
			}
		}

		/// <summary>
		/// The acknowledgement of a received document (its msg_id) through 225's AckManager, addressed back to the organisation and
		/// department the document came from.
		/// </summary>
		public string GenerateAcknowledgementXML(OID documentID, AcknowledgementTypes ackType, string rejectText)
		{
			string[] sender = SenderOf(_Session);
			TPropertyTag[] tags = { Schema.Document.Attributes.msg_id.Tag, Schema.Document.Attributes.to_org_id.Tag, Schema.Document.Attributes.to_org_name.Tag,
				Schema.Document.Attributes.to_department_id.Tag, Registration.Document.Attributes.RegNumber.Tag, Registration.Document.Attributes.RegDate.Tag };
			ObjectProperty[] properties = _Session.ObjectDataManager.GetProperties(documentID, tags);
			var values = new string[4];
			for (int i = 0; i < values.Length; i++)
				if (properties[i].PropertyTag.IsEquals(tags[i]))
					values[i] = properties[i].Value.GetstrVal();
			var acks = new BrimeTro.XMLByMail.AckManager(typeof(DocumentManager).Assembly.GetName().Version.ToString(), _Session.ObjectDataManager,
				sender[0], sender[4], sender[1], sender[2], values[1], values[2], values[3]);
			Header ack;
			switch (ackType)
			{
				case AcknowledgementTypes.Delivery:
					ack = acks.PrepareDelivered(values[0]);
					break;
				case AcknowledgementTypes.Acceptance:
					ack = acks.PrepareAccepted(values[0]);
					break;
				case AcknowledgementTypes.Rejection:
					ack = acks.PrepareRejected(values[0], rejectText);
					break;
				case AcknowledgementTypes.Registration:
					ack = acks.PrepareRegistered(values[0], DateTime.FromFileTime(properties[5].Value.GettVal()), properties[4].Value.GetstrVal());
					break;
				default:
					throw new ArgumentOutOfRangeException("ackType");
			}
			using (var xml = new MemoryStream())
			{
				using (var writer = new StreamWriter(xml, new System.Text.UTF8Encoding(false)))
					ack.Serialize(writer);
				return new System.Text.UTF8Encoding(false).GetString(xml.ToArray());
			}
		}
	}
}
