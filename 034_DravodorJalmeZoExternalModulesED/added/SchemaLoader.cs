// The "EDMS" module's schema (see ExternalModule.cs), which it deploys as it starts, as 134 deploys its own: 096's categories and objects
// (096 resources/*.xml, embedded as Dravodor.JalmeZo.ExternalModules.EDMS.Schema.*), whose categories take 134's as parents, and the
// layouts (096 resources/Reporting/*.rdlc) attached to the fixed report objects that name them, where 127's forms load them, and the trigger
// object of the XML arriving by e-mail.
using System.IO;
using System.Linq;
using System.Reflection;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Reporting = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Reporting;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Components
{
	internal class SchemaLoader : SchemaVersionUpdater
	{
		const string Prefix = "Dravodor.JalmeZo.ExternalModules.EDMS.Schema.";
		// The server's triggers dictionary.
		static readonly DS.OID TriggersDictionary = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000008CB736B7E7E94372EE346E62C3239575");

		public SchemaLoader(ISession session)
			: base(session, "EDMS", 2)
		{
		}

		public override void LoadSchema(ISession session)
		{
			new EDMS.SEV.Schemas.SchemaLoader(session).Load();
			Assembly schema = typeof(EDMS.Schema.PropertyTags).Assembly;
			string[] names = schema.GetManifestResourceNames().OrderBy(name => name).ToArray();
			foreach (string categories in names.Where(name => name.StartsWith(Prefix + "Category.")))
				ImportXMLData(session.ObjectDataManager, schema, categories, null, true);
			foreach (string objects in names.Where(name => name.StartsWith(Prefix + "Objects.")))
				ImportXMLData(session.ObjectDataManager, schema, objects, null, false);
			// The trigger of the XML arriving by e-mail, among the server's triggers (its triggers dictionary).
			if (!session.ObjectDataManager.GetExistance(EDMS.Schema.SEV.XMLTrigger.ID))
				session.ObjectDataManager.CreateObjectWithOID(TriggersDictionary, ObjectsSchema.PropertyTags.ObjectHierarchy, EDMS.Schema.SEV.XMLTrigger.ID,
					ObjectPropertyBuilder.Create(EDMS.Schema.SEV.XMLTrigger.Category.ID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
					ObjectPropertyBuilder.Create("XML from Email", ObjectsSchema.PropertyTags.DisplayName));
			_Attach(session.ObjectDataManager, schema, Reporting.ExecutorsDocumentsCount.Object.Id, "ExecutorsDocumentsCount.rdlc");
			_Attach(session.ObjectDataManager, schema, Reporting.ExecutorsDocumentsCountDetail.Object.Id,
				"ExecutorsDocumentsDetail.rdlc", "TotalReport.rdlc", "TasksMainReport.rdlc", "TasksReport.rdlc");
			_Attach(session.ObjectDataManager, schema, Reporting.ExecutorsDocumentsCountReminder.Object.Id, "ExecutorsDocumentsReminder.rdlc", "TasksReport.rdlc");
		}

		static void _Attach(IObjectDataManager data, Assembly schema, DS.OID report, params string[] layouts)
		{
			foreach (string layout in layouts)
			{
				DS.OID file = data.CreateObject(report, Message.PR_MESSAGE_ATTACHMENTS,
					ObjectPropertyBuilder.Create(Attachment.CategoryOID, ObjectsSchema.PropertyTags.ObjectCategoryOID),
					ObjectPropertyBuilder.Create(layout, ObjectsSchema.PropertyTags.DisplayName),
					ObjectPropertyBuilder.Create(layout, Attachment.PR_ATTACH_FILENAME),
					ObjectPropertyBuilder.Create(layout, Attachment.PR_ATTACH_LONG_FILENAME));
				using (Stream body = schema.GetManifestResourceStream(Prefix + "Reporting." + layout))
				using (Stream stream = data.UpdateBinaryStream(file, Attachment.PR_ATTACH_DATA_BIN, BinaryStreamAccessMode.CreateAndReadWrite))
					body.CopyTo(stream);
			}
		}
	}
}
