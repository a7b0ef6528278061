// The module's ITaskExecutor: the OBTELIX address book's and documents' loading tasks (173 Schema.Tasks, in the server's task dictionary
// with "BrimeTro" as their responsible module, resources/Objects.xml), which the server's task manager runs. For each department whose
// portal integration is on, at the URL of its portal settings under its system id: the address book's organisations become the
// correspondents of 096's correspondents' dictionary (dictionary documents, as 135's dictionary makes its records; their OBTELIX host id
// as the unique name), each department of one a contact person (its mailbox id); the messages the portal holds for the department become documents of its registration folder (as the
// importer makes them) and are taken off the portal. The department's load date is set, with the error as its status where it failed.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager;
using Dravodor.TemplateLibrary;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using BL = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using EDMS = Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using ObjectsSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using PortalSettings = BrimeTro.ExternalModule.Schema.PortalSettings;
using Restrictions = Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using UniqueName = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags;

namespace BrimeTro.ExternalModule.Module
{
	class LoadingTask : DisposableMarshalByRefObject, ITaskExecutor
	{
		readonly ISession _Session;

		public LoadingTask(ISession session)
		{
			_Session = session;
		}

		public void Execute(OID taskOID)
		{
			bool addressBook = taskOID.IsEquals(Schema.Tasks.AddressBookLoadTask);
			if (!addressBook && !taskOID.IsEquals(Schema.Tasks.DocumentLoadTask))
				throw new NotSupportedException("The BrimeTro module executes no task " + taskOID.ToStringRepresentation());
			var data = _Session.ObjectDataManager;
			var enabled = new Restrictions.TableRestrictionHelper(DS.resAND.ConstVal,
				new Restrictions.PropertyRestrictionHelper(PortalSettings.Attributes.IntegrationEnabled.Tag, true, DS.relopEQ.ConstVal));
			foreach (OID department in data.GetChildren(new[] { BL.DepartmentDictionary.Folder.OID }, new[] { BL.DepartmentDictionary.Attributes.AllDepartments.Tag }, enabled) ?? new OID[0])
			{
				string error = null;
				try
				{
					if (addressBook)
						_LoadAddressBook(department);
					else
						_LoadDocuments(department);
				}
				catch (Exception ex)
				{
					error = ex.Message;
					ExternalModule.Trace.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, "OBTELIX load of the department {0}: {1}", department.ToStringRepresentation(), ex);
				}
				TPropertyTag date = addressBook ? PortalSettings.Attributes.LastAddressBookUpdateDate.Tag : PortalSettings.Attributes.LastDocumentsLoadDate.Tag;
				TPropertyTag status = addressBook ? PortalSettings.Attributes.LastAddressBookUpdateStatus.Tag : PortalSettings.Attributes.LastDocumentLoadStatus.Tag;
				data.SetProperties(department, new[] { ObjectPropertyBuilder.Create(DateTime.Now, date) });
				if (error == null)
					data.DeleteProperties(new[] { department }, new[] { new[] { status } });
				else
					data.SetProperties(department, new[] { ObjectPropertyBuilder.Create(error, status) });
			}
		}

		void _LoadAddressBook(OID department)
		{
			var data = _Session.ObjectDataManager;
			XElement book;
			using (WebClient client = Portal.Client(_Session, department, out string unused))
				book = XElement.Parse(client.DownloadString("addressbook"));
			foreach (XElement organization in book.Elements("organization"))
			{
				OID correspondent = _Find(EDMS.Dictionaries.KorrespondentsDictionary, BL.Folder.Attributes.Documents.Tag, (string)organization.Attribute("id"));
				if (correspondent.IsEmptyOrUnspecified())
					correspondent = data.CreateObject(EDMS.Dictionaries.KorrespondentsDictionary, BL.Folder.Attributes.Documents.Tag,
						ObjectPropertyBuilder.Create(BL.DictionaryDocument.Category.OID, ObjectsSchema.ObjectCategoryOID),
						ObjectPropertyBuilder.Create((string)organization.Attribute("name"), ObjectsSchema.DisplayName),
						ObjectPropertyBuilder.Create((string)organization.Attribute("id"), UniqueName.UniqueName));
				foreach (XElement mailbox in organization.Elements("department"))
					if (_Find(correspondent, EDMS.PropertyTags.Kontragent.EDMS_FIELD_CONTACT_PERSONS, (string)mailbox.Attribute("id")).IsEmptyOrUnspecified())
						data.CreateObject(correspondent, EDMS.PropertyTags.Kontragent.EDMS_FIELD_CONTACT_PERSONS,
							ObjectPropertyBuilder.Create((string)mailbox.Attribute("name"), ObjectsSchema.DisplayName),
							ObjectPropertyBuilder.Create((string)mailbox.Attribute("id"), UniqueName.UniqueName));
			}
		}

		/// <summary>The first of the container's children with the unique name, or Unspecified.</summary>
		OID _Find(OID container, TPropertyTag children, string uniqueName)
		{
			var restriction = new Restrictions.TableRestrictionHelper(DS.resAND.ConstVal,
				new Restrictions.PropertyRestrictionHelper(UniqueName.UniqueName, uniqueName, DS.relopEQ.ConstVal));
			OID[] found = _Session.ObjectDataManager.GetChildren(new[] { container }, new[] { children }, restriction);
			return found == null || found.Length == 0 ? Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified : found[0];
		}

		void _LoadDocuments(OID department)
		{
			using (WebClient client = Portal.Client(_Session, department, out string department_id))
			{
				string query = "messages?department=" + Uri.EscapeDataString(department_id);
				foreach (XElement message in XElement.Parse(client.DownloadString(query)).Elements().ToArray())
				{
					DocumentImporter.Import(_Session, department, Encoding.UTF8.GetBytes(message.ToString()));
					client.UploadString(query + "&msg_id=" + Uri.EscapeDataString((string)message.Attribute("msg_id") ?? string.Empty), "DELETE", string.Empty);
				}
			}
		}
	}
}
