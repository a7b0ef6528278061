// The "EDMS" module's assistants (096 IAssistManager), which no part held, in its plainest form from its callers (001 EDMSRoutePointHolder,
// 112 ApprovalBaseForm) and 096's Schema/Assistants: an assistant is named by a record of the assistants' system (the assistant and the
// employee he assists); a point he prepared goes on to its executor (into his incoming tasks) and leaves the assistant's incoming tasks for
// his finished ones, as his work marked completed does (the point keeps the assistant's review date); a point done moves to the finished
// incoming tasks of its executor, as 040's TaskInternalManager moves a task for a user. The executor's folders, which the assistant may not
// change, are changed by the module's own session, as 040 delivers tasks with its own.
using System;
using System.Linq;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.TemplateLibrary;
using DS;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Assistants = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Assistants;
using Documents = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Documents;
using Executor = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.Executor;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using TaskFolders = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.User_TaskSubsystem;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Components
{
	class AssistManager : DisposableMarshalByRefObject, IAssistManager
	{
		private readonly ISession _Session;
		private readonly ISession _Module;

		public AssistManager(ISession session, ISession module)
		{
			_Session = session;
			_Module = module;
		}

		public bool IsCurrentUserAssistantOf(OID employeeOID)
		{
			OID[] records = _Session.ObjectDataManager.GetChildren(new[] { Assistants.AssistantsSystem.ObjectID }, new[] { Assistants.AssistantsSystem.Attributes.Records.Tag },
				new TableRestrictionHelper(DS.resAND.ConstVal,
					new PropertyRestrictionHelper(Assistants.Assistant.Attributes.Assistant.Tag, _Session.AccessControlManager.CurrentUserOID, DS.relopEQ.ConstVal),
					new PropertyRestrictionHelper(Assistants.Assistant.Attributes.Employee.Tag, employeeOID, DS.relopEQ.ConstVal)).GetTableRestriction());
			return records != null && records.Length > 0;
		}

		public void MoveToExecutor(OID routePointOID)
		{
			MarkAsCompleted(routePointOID);
			OID inbox = _Folder(_Executor(routePointOID), TaskFolders.TaskInbox);
			if (!_Holds(inbox, routePointOID))
			{
				_Module.ObjectDataManager.AddChild(inbox, Documents.Tag, routePointOID);
				_Session.ObjectDataManager.SetProperties(routePointOID, ObjectPropertyBuilder.Create(DateTime.Now, Assistants.AssistPoint.Attributes.DeliveredToAssistant.Tag));
			}
		}

		public void MarkAsCompleted(OID routePointOID)
		{
			_Session.ObjectDataManager.SetProperties(routePointOID, ObjectPropertyBuilder.Create(DateTime.Now, Assistants.AssistPoint.Attributes.AssistantReviewDate.Tag));
			_MoveToFinished(_Session, _Session.AccessControlManager.CurrentUserOID, routePointOID);
		}

		public void MoveToFinishedForSpecifiedUser(OID routePointOID)
		{
			_MoveToFinished(_Module, _Executor(routePointOID), routePointOID);
		}

		OID _Executor(OID routePointOID)
		{
			ObjectProperty executor = _Session.ObjectDataManager.GetProperties(routePointOID, Executor.Tag)[0];
			if (!executor.PropertyTag.IsEquals(Executor.Tag))
				throw new ApplicationException("The route point has no executor.");
			return executor.Value.GetoidVal();
		}

		bool _Holds(OID folder, OID routePointOID)
		{
			return (_Session.ObjectDataManager.GetChildren(folder, Documents.Tag) ?? new OID[0]).Contains(routePointOID, OIDs.EqualityComparer.Instance);
		}

		/// <summary>The user's task folder as it is now (the shared users' cache may hold an employee made before his folders).</summary>
		OID _Folder(OID user, TPropertyTag folder)
		{
			ObjectProperty value = _Session.ObjectDataManager.GetProperties(user, folder)[0];
			if (!value.PropertyTag.IsEquals(folder))
				throw new ApplicationException("The employee has no task folders.");
			return value.Value.GetoidVal();
		}

		void _MoveToFinished(ISession session, OID user, OID routePointOID)
		{
			OID inbox = _Folder(user, TaskFolders.TaskInbox);
			if (_Holds(inbox, routePointOID))
				session.ObjectDataManager.MoveChild(inbox, Documents.Tag, _Folder(user, TaskFolders.TaskInboxFinished), Documents.Tag, routePointOID);
		}
	}
}
