// The module's IDocumentImporter2 (096) for one user's session, which 224's "import document from XML file" (XML/XMLImporter) writes an
// exchange XML into: as the stream it hands out is closed, the XML is imported through 135's ElectronicDocument as a document of the
// registration folder of the user's department (096's department extender, InboxFolderForRegistration), in its Documents.
using System;
using System.IO;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
using Dravodor.JalmeZo.ExternalModules.EDMS;
using Dravodor.JalmeZo.ExternalModules.EDMS.SEV;
using Dravodor.TemplateLibrary;
using BL = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using EDMSTags = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags;

namespace BrimeTro.ExternalModule.Module
{
	class DocumentImporter : DisposableMarshalByRefObject, IDocumentImporter2
	{
		readonly ISession _Session;

		public DocumentImporter(ISession session)
		{
			_Session = session;
		}

		public override object InitializeLifetimeService()
		{
			return null;
		}

		public StreamEx ImportFromXML()
		{
			return new StreamExWrapper(new XmlStream(this));
		}

		/// <summary>The document of the XML, made in the registration folder of the user's department.</summary>
		OID _Import(byte[] xml)
		{
			OID department = DocumentManager.DepartmentOf(_Session);
			if (department.IsEmptyOrUnspecified())
				throw new ApplicationException("The user belongs to no department.");
			return Import(_Session, department, xml);
		}

		/// <summary>The document of the XML, made in the department's registration folder (also the documents' loading task's).</summary>
		internal static OID Import(ISession _Session, OID department, byte[] xml)
		{
			var obj = _Session.ObjectDataManager;
			ObjectProperty folder = obj.GetProperties(department, EDMSTags.Department_EDMS.InboxFolderForRegistration)[0];
			if (!folder.PropertyTag.IsEquals(EDMSTags.Department_EDMS.InboxFolderForRegistration))
				throw new ApplicationException("The department has no registration folder.");
			var routes = (IRouteStorageManager)_Session.ExternalModulesManager.GetExternalModuleInterface("Business logic", typeof(IRouteStorageManager).FullName);
			var import = new ElectronicDocument(obj, _Session.TransactionManager, new UserFactory(_Session), null, routes);
			TypeHeader_BaseMsg_acknow acknowMode;
			bool loaded;
			return import.ImportFromXML(new MemoryStream(xml), folder.Value.GetoidVal(), BL.Folder.Attributes.Documents.Tag,
				Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified, null, out acknowMode, out loaded);
		}

		/// <summary>Keeps what is written into it and imports it as it is closed.</summary>
		class XmlStream : MemoryStream
		{
			readonly DocumentImporter _Importer;
			bool _Imported;

			public XmlStream(DocumentImporter importer)
			{
				_Importer = importer;
			}

			protected override void Dispose(bool disposing)
			{
				if (disposing && !_Imported)
				{
					_Imported = true;
					_Importer._Import(ToArray());
				}
				base.Dispose(disposing);
			}
		}
	}
}
