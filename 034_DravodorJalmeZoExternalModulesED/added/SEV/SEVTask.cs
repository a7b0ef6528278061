// The "EDMS" module's SEV task (096 Schema.SEV.Task.TaskID, in the server's task dictionary, executed by "EDMS"), which no part held:
// for each department whose SEV integration is enabled it sends the packets its letters wait with in the SEV queue (SEVManager) and
// takes in what SEV holds for its organisation through 135's ElectronicDocument import: a letter becomes an incoming letter in the
// department's registration folder (096's InboxFolderForRegistration), whose sender is sent the "delivered" acknowledgement where
// it asks for one; an acknowledgement moves on the record of the letter it answers (135's AcknowledgementManager).
using System;
using System.IO;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
using Dravodor.JalmeZo.ExternalModules.EDMS.SEV;
using Dravodor.TemplateLibrary;
using BL = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using EDMSTags = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags;
using SEVSchema = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.SEV;
using Restrictions = Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Components.SEV
{
	class SEVTask : DisposableMarshalByRefObject, ITaskExecutor
	{
		readonly ISession _Session;

		public SEVTask(ISession session)
		{
			_Session = session;
		}

		public void Execute(OID taskOID)
		{
			if (!taskOID.IsEquals(SEVSchema.Task.TaskID))
				throw new NotSupportedException("The EDMS module executes no task " + taskOID.ToStringRepresentation());
			var data = _Session.ObjectDataManager;
			var enabled = new Restrictions.TableRestrictionHelper(DS.resAND.ConstVal,
				new Restrictions.PropertyRestrictionHelper(SEVSchema.Integration.IntegrationEnabled.Tag, true, DS.relopEQ.ConstVal));
			OID[] departments = data.GetChildren(new[] { BL.DepartmentDictionary.Folder.OID }, new[] { BL.DepartmentDictionary.Attributes.AllDepartments.Tag }, enabled) ?? new OID[0];
			foreach (OID department in departments)
			{
				try
				{
					SEVSettings settings = SEVSettings.Of(data, department);
					_SendQueued(settings);
					_Receive(settings);
				}
				catch (Exception error)
				{
					TraceSources.Main.Instance.TraceError("SEV exchange of the department {0}: {1}", department.ToStringRepresentation(), error);
				}
			}
		}

		/// <summary>The queued packets of the department's letters (their "document added to queue" records), each sent as its record says.</summary>
		void _SendQueued(SEVSettings settings)
		{
			var data = _Session.ObjectDataManager;
			var queued = new Restrictions.TableRestrictionHelper(DS.resAND.ConstVal, new Restrictions.PropertyRestrictionHelper(
				Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID, SEVSchema.AcknowledgementDocumentAddedToQueue.Category.ID, DS.relopEQ.ConstVal));
			OID[] records = data.GetObjectsInContainers(new[] { SEVSchema.OutgoingLetterExt.Attributes.Acknowledgements.Tag }, queued, default(DS.SortOrderSet)) ?? new OID[0];
			var acks = new AcknowledgementManager(data, null);
			foreach (OID record in records)
			{
				TPropertyTag[] tags = { SEVSchema.Acknowledgement.Attributes.Msg_id.Tag, SEVSchema.Acknowledgement.Attributes.OrganizationID.Tag,
					SEVSchema.Acknowledgement.Attributes.OrganizationName.Tag, SEVSchema.AcknowledgementDocumentAddedToQueue.Attributes.DigitalSignatureUsers.Tag,
					Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags.ParentObjectOID };
				ObjectProperty[] values = data.GetProperties(record, tags);
				OID letter = values[4].Value.GetoidVal(), senderDepartment = _SenderDepartment(record);
				if (senderDepartment.IsEmptyOrUnspecified())
					continue;
				SEVSettings sender = SEVSettings.Of(data, senderDepartment);
				if (sender == null || !sender.Department.IsEquals(settings.Department))
					continue;
				try
				{
					byte[] xml;
					Header packet = SEVManager.Export(_Session, settings, letter, values[1].Value.GetstrVal(), values[2].Value.GetstrVal(), null,
						values[3].PropertyTag.IsEquals(tags[3]) ? values[3].Value.GetMVoidVal() : null, values[0].Value.GetstrVal(), out xml);
					Header receipt = settings.Send(xml, _Session.AccessControlManager);
					acks.ApplyAcknowledgementDocumentSent(packet, record);
					if (receipt != null && receipt.Acknowledgement != null)
						acks.CreateAcknowledgementInDocument(receipt);
				}
				catch (Exception error)
				{
					acks.ApplyErrorAcknowledgement("Not sent to SEV: " + values[2].Value.GetstrVal(), record, error.Message);
				}
			}
		}

		/// <summary>The department of the user who put the letter in the queue (the record's owner), whose SEV settings it is sent with.</summary>
		OID _SenderDepartment(OID record)
		{
			var data = _Session.ObjectDataManager;
			ObjectProperty owner = data.GetProperties(record, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags.ObjectOwnerOID)[0];
			ObjectProperty department = data.GetProperties(owner.Value.GetoidVal(), BL.Employee.Attributes.Department.Tag)[0];
			return department.PropertyTag.IsEquals(BL.Employee.Attributes.Department.Tag) ? department.Value.GetoidVal() : Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
		}

		/// <summary>What SEV holds for the department's organisation, taken in one packet at a time.</summary>
		void _Receive(SEVSettings settings)
		{
			var data = _Session.ObjectDataManager;
			ObjectProperty folder = data.GetProperties(settings.Department, EDMSTags.Department_EDMS.InboxFolderForRegistration)[0];
			if (!folder.PropertyTag.IsEquals(EDMSTags.Department_EDMS.InboxFolderForRegistration))
				throw new ApplicationException("The department has no registration folder to take SEV's letters in.");
			var routes = (IRouteStorageManager)_Session.ExternalModulesManager.GetExternalModuleInterface("Business logic", typeof(IRouteStorageManager).FullName);
			byte[] xml;
			while ((xml = settings.Receive(_Session.AccessControlManager)) != null)
			{
				var import = new ElectronicDocument(data, _Session.TransactionManager, new UserFactory(_Session), null, routes) { SearchCorrespondentAutomatically = true };
				TypeHeader_BaseMsg_acknow acknowMode;
				bool loaded;
				OID letter = import.ImportFromXML(new MemoryStream(xml), folder.Value.GetoidVal(), BL.Folder.Attributes.Documents.Tag,
					Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified, null, out acknowMode, out loaded);
				Header received = import.LastImportedMsg;
				if (letter.IsEmptyOrUnspecified() || acknowMode == TypeHeader_BaseMsg_acknow.DontSendNotifications)
					continue;
				var acks = new AcknowledgementManager(data, settings.OrgID, settings.OrgName, settings.SystemID, received.from_org_id, received.from_organization, null);
				settings.Send(SEVSettings.Xml(acks.PrepareDelivered(received.msg_id)), _Session.AccessControlManager);
			}
		}
	}
}
