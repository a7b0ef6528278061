/*
 * Executes scheduled tasks by ID. Only the documents task ID is recognised, and for it a fresh
 * task is created through the factory and started. Any other ID returns without doing anything.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager;
using DS;
using Dravodor.JalmeZo.ExternalModules.EDI.Schema;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Tasks
{
	/// <summary>
	/// Internal class
	/// </summary>
	internal class TaskManager : DisposableMarshalByRefObject, ApplicationServer.Managment.TaskManager.ITaskExecutor
	{
		private readonly ITaskFactory _DocumentsTaskFactory;

		/// <summary>
		/// конструктор класса
		/// </summary>
		public TaskManager(ITaskFactory documentsTaskFactory)
		{
			_DocumentsTaskFactory = documentsTaskFactory ?? throw new ArgumentNullException("documentsTaskFactory");
		}
		
		/// <summary>
		/// Выполнение задачи
		/// </summary>
		/// <param name="taskID">идентификатор задачи</param>
		public void Execute(DS.OID taskID)
		{
			if (taskID.IsEquals(Schema.DocumentsTask.ID))
			{
				try
				{
					ITask task = _DocumentsTaskFactory.CreateTask();
					task.Start();
				}
				catch(Exception ex)
				{
					TraceSources.Main.Instance.TraceError(ex.ToString());
					// The error is logged and then rethrown unchanged, so the caller still sees
					// the failure.
					throw;
				}
			}
			
		}
	}
}
