/*
 * Builds DocumentsTask instances from dependencies supplied once at construction. Each CreateTask
 * call asks the department factory for the current department list. It passes that list to a new
 * task, together with the same object data manager, sync manager, pre-processor, downloader and
 * unique-file-name loader, so each task works on the departments as they are when it is created.
 */
using System;
using Dravodor.JalmeZo.ExternalModules.EDI.Department;
using Dravodor.JalmeZo.ExternalModules.EDI.Synchronization;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Tasks
{
	/// <summary>
	/// Фабрика задачи обработки документов
	/// </summary>
	/// <remarks>
	/// Internal class
	/// </remarks>
	internal class DocumentsTaskFactory : ITaskFactory
	{
		IObjectDataManager _Obj;
		IDepartmentFactory _DepartmentFactory;
		Incoming.Preprocess.IIncomingPreProcessor _IncomingPreProcessor;
		Incoming.Downloader.IIncomingDocumentsDownloader _IncomingDocumentsDownloader;
		Incoming.Downloader.IUniqueFileNamesSourceLoader _UniqueFileNamesSourceLoader;
		ISyncManager _SyncManager;

		/// <summary>
		/// Конструктор фабрики задачи обработки документов
		/// </summary>
		/// <param name="obj"></param>
		/// <param name="syncManager"></param>
		/// <param name="incomingPreProcessor">Трактам процессоров документов</param>
		/// <remarks>используется в "совмещенном" адресном пространстве</remarks>
		public DocumentsTaskFactory(IObjectDataManager obj, ISyncManager syncManager,
			IDepartmentFactory departmentFactory, 
			Incoming.Preprocess.IIncomingPreProcessor incomingPreProcessor,
			Incoming.Downloader.IIncomingDocumentsDownloader incomingDocumentsDownloader,
			Incoming.Downloader.IUniqueFileNamesSourceLoader uniqueFileNamesSourceLoader)
		{
			// Every dependency is checked for null here, so a missing one fails at construction
			// rather than at task creation. The department list returned later is not checked, and
			// a null or empty list yields a task whose Start does nothing.
			_Obj = obj ?? throw new ArgumentNullException("obj");
			_SyncManager = syncManager ?? throw new ArgumentNullException("syncManager");
			_DepartmentFactory = departmentFactory ?? throw new ArgumentNullException("departmentFactory");
			_IncomingPreProcessor = incomingPreProcessor ?? throw new ArgumentNullException("incomingPreProcessor");
			_IncomingDocumentsDownloader = incomingDocumentsDownloader ?? throw new ArgumentNullException("incomingDocumentsDownloader");
			_UniqueFileNamesSourceLoader = uniqueFileNamesSourceLoader ?? throw new ArgumentNullException("uniqueFileNamesSourceLoader");
		}


#region ITaskFactory Members		
		/// <summary>
		/// Створення задачі
		/// </summary>
		/// <returns></returns>
		public ITask CreateTask()
		{
			ITask task = new DocumentsTask(_Obj, _SyncManager, _DepartmentFactory.GetDepartments(), _IncomingPreProcessor, _IncomingDocumentsDownloader, _UniqueFileNamesSourceLoader);
			return task;
		}
#endregion
	}
}
