// The "EDMS" module's exchange XML of documents (096 IExportImportDocumentXML), which no part held, with the members its callers use
// (112 MessagesContainerForm, SelectEmployeeFormNew, 224 FirstStartInitialization): a document's XML is 135's export of it
// (ElectronicDocument, as the SEV manager exports a letter, from the organisation of the user's department's SEV settings where they are
// set) with the packet's message id; a user is attached to the trigger that imports the XML arriving by e-mail (096 XMLTrigger) by his
// inbox among the trigger's events sources, which 112's trigger form lists, and detached by its removal.
using System;
using System.IO;
using System.Linq;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
using Dravodor.JalmeZo.ExternalModules.EDMS.ExportImportDocumentXML;
using Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces.ExportImportDocumentXML;
using Dravodor.JalmeZo.ExternalModules.EDMS.SEV;
using Dravodor.JalmeZo.ExternalModules.EDMS.Components.SEV;
using Dravodor.TemplateLibrary;
using DS;
using EventsSource = Dravodor.JalmeZo.ApplicationServer.AsyncTrigger.Schema.Trigger.Attributes.EventsSource;
using XMLTrigger = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.SEV.XMLTrigger;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Components
{
	class ExportImportDocumentXML : DisposableMarshalByRefObject, IExportImportDocumentXML
	{
		private readonly ISession _Session;

		public ExportImportDocumentXML(ISession session)
		{
			_Session = session;
		}

		public XMLInfo ExportToXml2(OID documentOID)
		{
			SEVSettings settings = SEVSettings.OfUser(_Session);
			string tempFolder = Path.Combine(Path.GetTempPath(), "XML." + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(tempFolder);
			try
			{
				var routes = (IRouteStorageManager)_Session.ExternalModulesManager.GetExternalModuleInterface("Business logic", typeof(IRouteStorageManager).FullName);
				var export = new ElectronicDocument(_Session.ObjectDataManager, _Session.TransactionManager, new UserFactory(_Session), null, routes);
				if (settings != null)
				{
					export.FromOrgId = settings.OrgID;
					export.FromOrgName = settings.OrgName;
					export.FromSystemID = settings.SystemID;
				}
				var xml = new MemoryStream();
				Header header = export.ExportToXML(documentOID, xml, tempFolder, true);
				xml.Position = 0;
				return new XMLInfo { XMLMsgID = header.msg_id, XMLStream = new StreamExWrapper(xml) };
			}
			finally
			{
				Directory.Delete(tempFolder, true);
			}
		}

		public void ApplyXMLExchangeTriggerForUser(OID userOID)
		{
			OID inbox = _Inbox(userOID);
			OID[] sources = _Session.ObjectDataManager.GetChildren(XMLTrigger.ID, EventsSource.Tag) ?? new OID[0];
			if (!sources.Contains(inbox, OIDs.EqualityComparer.Instance))
				_Session.ObjectDataManager.AddChild(XMLTrigger.ID, EventsSource.Tag, inbox);
		}

		public void CancelXMLExchangeTriggerForUser(OID userOID)
		{
			OID inbox = _Inbox(userOID);
			OID[] sources = _Session.ObjectDataManager.GetChildren(XMLTrigger.ID, EventsSource.Tag) ?? new OID[0];
			if (sources.Contains(inbox, OIDs.EqualityComparer.Instance))
				_Session.ObjectDataManager.RemoveChild(XMLTrigger.ID, EventsSource.Tag, inbox);
		}

		OID _Inbox(OID userOID)
		{
			return _Session.MessagingManager.GetSpecialMessagingFolders(userOID, SpecialMessagingFolder.Inbox)[0];
		}

		public StreamEx ExportToXml(OID documentOID)
		{
			return ExportToXml2(documentOID).XMLStream;
		}

		public OID ImportFromXml(StreamEx stream, TPropertyTag containerTag, OID authorOID)
		{
			throw new NotSupportedException("No caller imports a document's XML through the EDMS module.");
		}

		public OID ImportFromXml(StreamEx stream, OID parentOID, TPropertyTag containerTag, OID authorOID)
		{
			throw new NotSupportedException("No caller imports a document's XML through the EDMS module.");
		}

		public void ImportFromXml(StreamEx stream, OID parentOID, TPropertyTag containerTag, OID newDocumentOID, OID authorOID)
		{
			throw new NotSupportedException("No caller imports a document's XML through the EDMS module.");
		}
	}
}
