using System;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ExternalModules.WebXsp.Tasks
{
	/// <summary>
	/// Runs the module's scheduled server task: updating the IIS site files from the templates.
	/// </summary>
	internal class TaskManager : DisposableMarshalByRefObject, ITaskExecutor
	{
		private readonly IISController _IISController;

		public TaskManager(global::FD.IUserSession userSession, IISController iisController)
		{
			_IISController = iisController;
		}

		public void Execute(DS.OID taskOID)
		{
			try
			{
				if (!OID.Equals(taskOID, Schema.Tasks.UpdatingIITFilesTaskOID))
					throw new TaskNotSupportedException(taskOID);
				_IISController.WebSitesManagement.CopyTemplates();
			}
			catch (Exception exc)
			{
				TraceSources.Main.Instance.TraceError(exc.ToString());
				throw;
			}
		}
	}
}
