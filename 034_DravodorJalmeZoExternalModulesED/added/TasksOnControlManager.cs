// The "EDMS" module's folders of tasks on control (096 ITasksOnControlManager), which no part held, in its plainest form from its caller
// (112 TaskControlFolderForm, its reload command) and 096's FolderForTasksControl: the folder's documents become the tasks of its
// executors, those in their incoming tasks and those finished (in their finished incoming tasks) within the folder's days.
using System;
using System.Collections.Generic;
using System.Linq;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.TemplateLibrary;
using DS;
using ControlFolder = Dravodor.JalmeZo.ExternalModules.EDMS.Controllable.Schema.FolderForTasksControl.Attributes;
using Documents = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Documents;
using FinishDate = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.FinishDate;
using OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using TaskFolders = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.User_TaskSubsystem;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Components
{
	class TasksOnControlManager : DisposableMarshalByRefObject, ITasksOnControlManager
	{
		private readonly ISession _Session;

		public TasksOnControlManager(ISession session)
		{
			_Session = session;
		}

		public void ReloadFolder(OID folderOID)
		{
			var data = _Session.ObjectDataManager;
			ObjectProperty[] values = data.GetProperties(folderOID, ControlFolder.Executors.Tag, ControlFolder.DisplayClosedTaskPeriodDays.Tag);
			OID[] executors = values[0].PropertyTag.IsEquals(ControlFolder.Executors.Tag) ? values[0].Value.GetMVoidVal() : new OID[0];
			int days = values[1].PropertyTag.IsEquals(ControlFolder.DisplayClosedTaskPeriodDays.Tag) ? values[1].Value.GetlVal() : 0;

			var tasks = new List<OID>();
			foreach (OID executor in executors)
			{
				// The executor's task folders as they are now (the shared users' cache may hold an employee made before his folders).
				ObjectProperty[] folders = data.GetProperties(executor, TaskFolders.TaskInbox, TaskFolders.TaskInboxFinished);
				if (folders[0].PropertyTag.IsEquals(TaskFolders.TaskInbox))
					tasks.AddRange(data.GetChildren(folders[0].Value.GetoidVal(), Documents.Tag) ?? new OID[0]);
				if (days <= 0 || !folders[1].PropertyTag.IsEquals(TaskFolders.TaskInboxFinished))
					continue;
				OID[] finished = data.GetChildren(folders[1].Value.GetoidVal(), Documents.Tag) ?? new OID[0];
				ObjectProperty[][] dates = finished.Length == 0 ? new ObjectProperty[0][] : data.GetProperties(finished, new[] { FinishDate.Tag });
				for (int i = 0; i < finished.Length; i++)
					if (dates[i] != null && dates[i][0].PropertyTag.IsEquals(FinishDate.Tag) && DateTime.FromFileTime(dates[i][0].Value.GettVal()) >= DateTime.Now.AddDays(-days))
						tasks.Add(finished[i]);
			}

			OID[] held = data.GetChildren(folderOID, Documents.Tag) ?? new OID[0];
			OID[] gone = held.Where(task => !tasks.Contains(task, OIDs.EqualityComparer.Instance)).ToArray();
			OID[] added = tasks.Distinct(OIDs.EqualityComparer.Instance).Where(task => !held.Contains(task, OIDs.EqualityComparer.Instance)).ToArray();
			if (gone.Length > 0)
				data.RemoveChildren(folderOID, Documents.Tag, gone);
			if (added.Length > 0)
				data.AddChildren(folderOID, Documents.Tag, added);
		}
	}
}
