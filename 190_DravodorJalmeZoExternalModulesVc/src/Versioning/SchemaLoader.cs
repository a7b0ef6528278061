/*
 * Updates the module's database schema by importing a fixed list of XML files into the object
 * store. The constructor hands the session, the module name "Vchasno" and the number 8 to
 * SchemaVersionUpdater; LoadSchema then calls the inherited ImportXMLData once per file, in source
 * order, passing the session's object data manager and the executing assembly each time.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

namespace Dravodor.JalmeZo.ExternalModules.Vchasno.Versioning
{
	using System.Reflection;
	using Dravodor.JalmeZo.ExternalModules.Vchasno;
	using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

	/// <summary>
	/// Класс обновления схемы БД для модуля  "Обмін електронними документами через Вчасно".
	/// </summary>
	internal class SchemaLoader : SchemaVersionUpdater
    {
        private ISession _Session;

		public SchemaLoader(ISession session)
			: base(session, "Vchasno", 8)
		{
			_Session = session;
        }

		/// <summary>
		/// Works with the session passed in and has no error handling of its own, so an exception
		/// from one import stops every import after it.
		/// </summary>
		public override void LoadSchema(ISession session)
		{
			// The XML names below are paired with the assembly that contains this code, not the
			// caller's assembly.
			Assembly asm = Assembly.GetExecutingAssembly();
			IObjectDataManager objectDataManager = session.ObjectDataManager;

			// Each call passes a file name, then either that name without ".xml", another name or
			// null, then a flag; the flag is true for every file whose name has a Category segment
			// and false for all others.
			ImportXMLData(objectDataManager, asm, "Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Library.Category.Vchasno.TemplateDictionary.xml", "Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Library.Category.Vchasno.TemplateDictionary", true);
			ImportXMLData(objectDataManager, asm, "Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Library.Category.Vchasno.TemplateFolder.xml", "Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Library.Category.Vchasno.TemplateFolder", true);
			ImportXMLData(objectDataManager, asm, "Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Library.Category.VchasnoLibrary.xml", "Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Library.Category.VchasnoLibrary", true);
			// The library categories come first and the library objects follow them; later groups
			// repeat this category-then-object order.
			ImportXMLData(objectDataManager, asm, "Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Library.Objects.VchasnoLibrary.xml", "Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Library.Objects.VchasnoLibrary", false);

			ImportXMLData(objectDataManager, asm, "Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Objects.Dictionary.DocumentCategory.xml", "Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Objects.Dictionary.DocumentCategory", false);
			ImportXMLData(objectDataManager, asm, "Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Category.SignatureAndStamp.xml", "Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Category.SignatureAndStamp", true);

			ImportXMLData(objectDataManager, asm, "Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Category.Vchasno.BaseRecord.xml", "Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Category.Vchasno.BaseRecord", true);
			ImportXMLData(objectDataManager, asm, "Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Category.Vchasno.Outgoing.Document.xml", "Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Category.Vchasno.Outgoing.Document", true);
			ImportXMLData(objectDataManager, asm, "Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Category.Vchasno.Records.xml", "Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Category.Vchasno.Records", true);
			ImportXMLData(objectDataManager, asm, "Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Tasks.xml", "Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Tasks", false);

			ImportXMLData(objectDataManager, asm, "Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Object.Groups.xml", "Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Object.Groups", false);

			ImportXMLData(objectDataManager, asm, "Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Category.Vchasno.Incoming.BaseDocument.xml", "Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Category.Vchasno.Incoming.BaseDocument", true);
			// This entry and those for the department object, the Kontragent settings object and
			// LibraryLinks are the four that pass null as the second name.
			ImportXMLData(objectDataManager, asm, "Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Object.Vchasno.Incoming.BaseDocument.xml", null, false);

			ImportXMLData(objectDataManager, asm, "Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Category.Vchasno.Department.Settings.xml", "Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Category.Vchasno.Department.Settings", true);
			ImportXMLData(objectDataManager, asm, "Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Object.Vchasno.Department.xml", null, false);

			ImportXMLData(objectDataManager, asm, "Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Category.IncomingDocument.Folder.xml", "Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Category.IncomingDocument.Folder", true);
			ImportXMLData(objectDataManager, asm, "Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Objects.IncomingDocument.Folder.xml", "Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Objects.IncomingDocument.Folder", false);

			ImportXMLData(objectDataManager, asm, "Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Objects.Deptmpl.xml", "Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Objects.Deptmpl", false);

			ImportXMLData(objectDataManager, asm, "Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Category.Department.xml", "Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Category.Department", true);

			ImportXMLData(objectDataManager, asm, "Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Category.Vchasno.Kontragent.Settings.xml", "Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Category.Vchasno.Kontragent.Settings", true);
			ImportXMLData(objectDataManager, asm, "Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Object.Vchasno.Kontragent.Settings.xml", null, false);

			// The three multiside files share one second name, Multiside.Resources, instead of
			// each using its own name without ".xml".
			ImportXMLData(objectDataManager, asm, "Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Multiside.Category.Vchasno.Multiside.Record.xml", "Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Multiside.Resources", true);
			ImportXMLData(objectDataManager, asm, "Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Multiside.Category.Vchasno.Outgoing.Multiside.Document.xml", "Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Multiside.Resources", true);
			ImportXMLData(objectDataManager, asm, "Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Multiside.Object.View.Mulitside.Records.xml", "Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Multiside.Resources", false);
			// LibraryLinks is imported last, after every category and object group above.
			ImportXMLData(objectDataManager, asm, "Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Object.LibraryLinks.xml", null, false);

		}
	}
}
