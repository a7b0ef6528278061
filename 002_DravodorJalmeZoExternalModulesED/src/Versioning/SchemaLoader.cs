/*
 * Registers the EDI module's schema at version 43 with the base SchemaVersionUpdater. When
 * LoadSchema runs, it first applies a FixInvalidSchema pass to the object data manager, and a
 * failure there is only logged. It then calls ImportXMLData, with this assembly, for a fixed
 * sequence of XML definitions. The sequence runs from tasks through the outgoing document
 * categories, certificates, settings and EDI objects. It continues with document type extenders,
 * incoming, multiside and department definitions, then attached file extenders and the library,
 * and ends with universal documents, groups and library links.
 */
using System;
using System.Reflection;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Versioning
{
	/// <summary>
	/// Оновлення версії схеми документу
	/// </summary>
	/// <remarks>
	/// Internal class
	/// </remarks>
	internal class SchemaLoader : SchemaVersionUpdater
	{
		/// <summary>
		/// Создание экземпляра загрузчика схемы + версия схемы
		/// </summary>
		/// <param name="session">The session.</param>
		public SchemaLoader(ISession session)
			: base(session, "EDI", 43)
		{
		}

		/// <summary>
		/// Загрузка схемы в объектную модель.
		/// </summary>
		/// <param name="session">The session.</param>
		public override void LoadSchema(ISession session)
		{
			// This assembly, the one containing this class, is passed to every ImportXMLData call
			// below.
			Assembly assembly = Assembly.GetExecutingAssembly();
			IObjectDataManager obj = session.ObjectDataManager;
			try
			{
				// Runs before any import. An exception here is logged and swallowed, so a failing
				// fix never stops the imports.
				var fixInvalidScheme = new FixInvalidSchema(obj);
				fixInvalidScheme.Process();
			}
			catch(Exception ex)
			{
				Dravodor.JalmeZo.ExternalModules.EDI.TraceSources.Main.Instance.TraceError(ex.ToString());
			}
			
			// The imports run one after another with no exception handling. A failing import stops
			// all later ones, and its exception leaves LoadSchema.
			ImportXMLData(obj, assembly, "Dravodor.JalmeZo.ExternalModules.EDI.Schema.Task.Tasks.xml", "Dravodor.JalmeZo.ExternalModules.EDI.Schema.Task.Tasks", false);
			// Throughout the list the last argument is true for every definition whose name
			// contains "Category" and false for the rest, such as tasks, objects and views.
			ImportXMLData(obj, assembly, "Dravodor.JalmeZo.ExternalModules.EDI.Schema.DocumentExtender.Category.EDI.BaseRecord.xml", "Dravodor.JalmeZo.ExternalModules.EDI.Schema.DocumentExtender.Category.EDI.Outgoing.Document", true);
			ImportXMLData(obj, assembly, "Dravodor.JalmeZo.ExternalModules.EDI.Schema.DocumentExtender.Category.EDI.Outgoing.Document.xml", "Dravodor.JalmeZo.ExternalModules.EDI.Schema.DocumentExtender.Category.EDI.Outgoing.Document", true);
			ImportXMLData(obj, assembly, "Dravodor.JalmeZo.ExternalModules.EDI.Schema.DocumentExtender.Category.EDI.Records.xml", "Dravodor.JalmeZo.ExternalModules.EDI.Schema.DocumentExtender.Category.EDI.Outgoing.Document", true);
			ImportXMLData(obj, assembly, "Dravodor.JalmeZo.ExternalModules.EDI.Schema.Category.EDI.EncryptionCertificate.xml", "Dravodor.JalmeZo.ExternalModules.EDI.Schema.Category.EDI.EncryptionCertificate", true);
			ImportXMLData(obj, assembly, "Dravodor.JalmeZo.ExternalModules.EDI.Schema.Category.EDI.Settings.xml", "Dravodor.JalmeZo.ExternalModules.EDI.Schema.Category.EDI.Settings", true);
			// A null second argument occurs only together with false: here and for the document
			// type extender objects, attached file extender objects and library links.
			ImportXMLData(obj, assembly, "Dravodor.JalmeZo.ExternalModules.EDI.Schema.Object.EDI.xml", null, false);
			ImportXMLData(obj, assembly, "Dravodor.JalmeZo.ExternalModules.EDI.Schema.DocumentTypeExtender.Category.xml", "Dravodor.JalmeZo.ExternalModules.EDI.Schema.DocumentTypeExtender.Category", true);
			ImportXMLData(obj, assembly, "Dravodor.JalmeZo.ExternalModules.EDI.Schema.DocumentTypeExtender.Object.xml", null, false);
			ImportXMLData(obj, assembly, "Dravodor.JalmeZo.ExternalModules.EDI.Schema.DocumentExtender.Category.EDI.Incoming.Document.xml", "Dravodor.JalmeZo.ExternalModules.EDI.Schema.DocumentExtender.Category.EDI.Incoming.Document", true);
			
			// All three multiside definitions, category and view alike, pass the same second
			// argument, ending in "Resources", rather than a name matching each file.
			ImportXMLData(obj, assembly, "Dravodor.JalmeZo.ExternalModules.EDI.Schema.Multiside.Category.EDI.Multiside.Record.xml", "Dravodor.JalmeZo.ExternalModules.EDI.Schema.Multiside.Resources", true);
			ImportXMLData(obj, assembly, "Dravodor.JalmeZo.ExternalModules.EDI.Schema.Multiside.Category.EDI.Outgoing.Multiside.Document.xml", "Dravodor.JalmeZo.ExternalModules.EDI.Schema.Multiside.Resources", true);
			ImportXMLData(obj, assembly, "Dravodor.JalmeZo.ExternalModules.EDI.Schema.Multiside.Object.View.Mulitside.Records.xml", "Dravodor.JalmeZo.ExternalModules.EDI.Schema.Multiside.Resources", false);
			
			ImportXMLData(obj, assembly, "Dravodor.JalmeZo.ExternalModules.EDI.Schema.DocumentExtender.Category.EDI.Incoming.BaseDocument.xml", "Dravodor.JalmeZo.ExternalModules.EDI.Schema.DocumentExtender.Category.EDI.Incoming.BaseDocument", true);
			ImportXMLData(obj, assembly, "Dravodor.JalmeZo.ExternalModules.EDI.Schema.DocumentExtender.Category.IncomingDocument.Folder.xml", "Dravodor.JalmeZo.ExternalModules.EDI.Schema.DocumentExtender.Category.IncomingDocument.Folder", true);
			ImportXMLData(obj, assembly, "Dravodor.JalmeZo.ExternalModules.EDI.Schema.DocumentExtender.Objects.Deptmpl.xml", "Dravodor.JalmeZo.ExternalModules.EDI.Schema.DocumentExtender.Objects.Deptmpl", false);
			ImportXMLData(obj, assembly, "Dravodor.JalmeZo.ExternalModules.EDI.Schema.DocumentExtender.Category.Department.xml", "Dravodor.JalmeZo.ExternalModules.EDI.Schema.DocumentExtender.Category.Department", true);

			ImportXMLData(obj, assembly, "Dravodor.JalmeZo.ExternalModules.EDI.Schema.AttachedFileExtender.Category.xml", "Dravodor.JalmeZo.ExternalModules.EDI.Schema.AttachedFileExtender.Category", true);
			ImportXMLData(obj, assembly, "Dravodor.JalmeZo.ExternalModules.EDI.Schema.AttachedFileExtender.Object.xml", null, false);
			ImportXMLData(obj, assembly, "Dravodor.JalmeZo.ExternalModules.EDI.Schema.Library.Category.EDI.TemplateDictionary.xml", "Dravodor.JalmeZo.ExternalModules.EDI.Schema.Library.Category.EDI.TemplateDictionary", true);
			ImportXMLData(obj, assembly, "Dravodor.JalmeZo.ExternalModules.EDI.Schema.Library.Category.EDI.TemplateFolder.xml", "Dravodor.JalmeZo.ExternalModules.EDI.Schema.Library.Category.EDI.TemplateFolder", true);
			ImportXMLData(obj, assembly, "Dravodor.JalmeZo.ExternalModules.EDI.Schema.Library.Category.EDILibrary.xml", "Dravodor.JalmeZo.ExternalModules.EDI.Schema.Library.Category.EDILibrary", true);
			ImportXMLData(obj, assembly, "Dravodor.JalmeZo.ExternalModules.EDI.Schema.Library.Objects.EDILibrary.xml", "Dravodor.JalmeZo.ExternalModules.EDI.Schema.Library.Objects.EDILibrary", false);

			// The universal document category is imported after the library definitions and before
			// groups and library links, which close the sequence.
			ImportXMLData(obj, assembly, "Dravodor.JalmeZo.ExternalModules.EDI.Schema.DocumentExtender.Category.Universal.Document.xml", "Dravodor.JalmeZo.ExternalModules.EDI.Schema.DocumentExtender.Category.Universal.Document", true);
			ImportXMLData(obj, assembly, "Dravodor.JalmeZo.ExternalModules.EDI.Schema.Groups.Object.Groups.xml", "Dravodor.JalmeZo.ExternalModules.EDI.Schema.Groups.Object.Groups", false);
			ImportXMLData(obj, assembly, "Dravodor.JalmeZo.ExternalModules.EDI.Schema.Object.LibraryLinks.xml", null, false);
		}

	}
}
