// The "EDMS" module's assistants (096 IAssistManager), which no part held, in its plainest form from its callers (001 EDMSRoutePointHolder,
// 112 ApprovalBaseForm) and 096's Schema/Assistants: an assistant is named by a record of the assistants' system (the assistant and the
// employee he assists); a point he prepared goes on to its executor (into his incoming tasks) and leaves the assistant's incoming tasks for
// his finished ones, as his work marked completed does (the point keeps the assistant's review date); a point done moves to the finished
// incoming tasks of its executor, as 040's TaskInternalManager moves a task for a user.
using System;
using System.Linq;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ExternalModules.EDMS.Components.UserManagement;
using Dravodor.TemplateLibrary;
using DS;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Assistants = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Assistants;
using Documents = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Documents;
using Executor = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.Executor;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Components
{
	class AssistManager : DisposableMarshalByRefObject, IAssistManager
	{
		private readonly ISession _Session;
		private readonly ISession _ModuleSession;

		public AssistManager(ISession session, ISession moduleSession)
		{
			_Session = session;
			_ModuleSession = moduleSession;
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
			Interfaces.IUser executor = UsersCache.GetCurrentInstance(_ModuleSession).GetUser(_Executor(routePointOID));
			if (!_Holds(executor.TaskInbox, routePointOID))
			{
				_Session.ObjectDataManager.AddChild(executor.TaskInbox, Documents.Tag, routePointOID);
				_Session.ObjectDataManager.SetProperties(routePointOID, ObjectPropertyBuilder.Create(DateTime.Now, Assistants.AssistPoint.Attributes.DeliveredToAssistant.Tag));
			}
		}

		public void MarkAsCompleted(OID routePointOID)
		{
			_Session.ObjectDataManager.SetProperties(routePointOID, ObjectPropertyBuilder.Create(DateTime.Now, Assistants.AssistPoint.Attributes.AssistantReviewDate.Tag));
			_MoveToFinished(UsersCache.GetCurrentInstance(_ModuleSession).GetUser(_Session.AccessControlManager.CurrentUserOID), routePointOID);
		}

		public void MoveToFinishedForSpecifiedUser(OID routePointOID)
		{
			_MoveToFinished(UsersCache.GetCurrentInstance(_ModuleSession).GetUser(_Executor(routePointOID)), routePointOID);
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

		void _MoveToFinished(Interfaces.IUser user, OID routePointOID)
		{
			if (_Holds(user.TaskInbox, routePointOID))
				_Session.ObjectDataManager.MoveChild(user.TaskInbox, Documents.Tag, user.TaskInboxFinished, Documents.Tag, routePointOID);
		}
	}
}
