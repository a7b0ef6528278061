/*
 * Runs one pass of incoming document processing for each configured department, unless the
 * EDI_BLOCK_ALL_OPERATIONS environment variable parses as true. For each department it takes up to
 * ten priority records and hands them to the downloader. It then unlinks those records from the
 * department and passes each downloaded document to the pre-processor. Failures are logged per
 * document, and the highest document version reached is written back to the department's Sync
 * state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;
using Dravodor.JalmeZo.ExternalModules.EDI.Core;
using Dravodor.JalmeZo.ExternalModules.EDI.Department;
using Dravodor.JalmeZo.ExternalModules.EDI.Schema;
using Dravodor.JalmeZo.ExternalModules.EDI.Synchronization;
using Dravodor.JalmeZo.ExternalModules.EDI.Tasks.Incoming;
using Dravodor.JalmeZo.ExternalModules.EDI.Tasks.Incoming.Downloader;
using Dravodor.JalmeZo.ExternalModules.EDI.Tasks.Incoming.Preprocess;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Tasks
{
	/// <summary>
	/// Процесінг завантаження-обробки документів
	/// </summary>
	/// <remarks>
	/// Internal class
	/// </remarks>
	internal class DocumentsTask : ITask
	{
		/// <summary>
		/// Cap on priority records sent to the downloader per department per run. With 15 usable
		/// records, the first 10 are sent and later unlinked, and the other five are left untouched
		/// in this run.
		/// </summary>
		public const int MAX_PRIORITY_RECORDS_BLOCK = 10;
		private IDepartmentInfo[] _Departments;
		private IIncomingPreProcessor _IncomingPreProcessor;
		private IIncomingDocumentsDownloader _IncomingDocumentsDownloader;
		private IUniqueFileNamesSourceLoader _UniqueFileNamesSourceLoader;
		private IObjectDataManager _Obj;
		private ISyncManager _SyncManager;
		
		/// <summary>
		/// Конструктор класса
		/// </summary>
		/// <param name="obj"></param>
		/// <param name="syncManager"></param>
		/// <param name="departments">массив подразделений выполняемых в данном адресном пространстве</param>
		/// <param name="incomingPreProcessor">трактованный процессор: </param>
		/// <param name="incomingDocumentsDownloader"></param>
		/// <param name="uniqueFileNamesSourceLoader"></param>
		public DocumentsTask(IObjectDataManager obj, ISyncManager syncManager,
			IDepartmentInfo[] departments, 
			IIncomingPreProcessor incomingPreProcessor,
			Incoming.Downloader.IIncomingDocumentsDownloader incomingDocumentsDownloader,
			Incoming.Downloader.IUniqueFileNamesSourceLoader uniqueFileNamesSourceLoader)
		{
			_Obj = obj ?? throw new ArgumentNullException("obj");
			_SyncManager = syncManager ?? throw new ArgumentNullException("syncManager");
			_Departments = departments; // можно не передавать.
			_IncomingPreProcessor = incomingPreProcessor ?? throw new ArgumentNullException("incomingPreProcessor");
			_IncomingDocumentsDownloader = incomingDocumentsDownloader ?? throw new ArgumentNullException("incomingDocumentsDownloader");
			_UniqueFileNamesSourceLoader = uniqueFileNamesSourceLoader ?? throw new ArgumentNullException("uniqueFileNamesSourceLoader");
		}


#region ITask Members

		/// <summary>
		/// получение и обработка документов
		/// </summary>
		public void Start()
		{
			// Не секретно и не страшно
			string blockAll = System.Environment.GetEnvironmentVariable("EDI_BLOCK_ALL_OPERATIONS");

			// Only a value that bool.TryParse accepts as true blocks the run, in any letter case,
			// such as "True" or "true". Values such as "1" or "yes" fail to parse, and processing
			// goes ahead.
			if (!string.IsNullOrEmpty(blockAll))
			{
				bool v;
				if (bool.TryParse(blockAll, out v))
				{
					if (v)
					{
						TraceSources.Main.Instance.TraceError("DocumentsTask: обробка НЕ виконується, знайдено позначку блокування роботи - змінну оточення EDI_BLOCK_ALL_OPERATIONS");
						return;
					}
				}
			}

			if (_Departments == null || _Departments.Length == 0)
			{
				return;
			}

			// Nothing catches exceptions here. One thrown for a department ends the loop, so later
			// departments are skipped in this call and the exception reaches the caller.
			for (int i = 0; i < _Departments.Length; ++i)
			{
				IDepartmentInfo depInfo = _Departments[i];

				_ProcessDepartment( depInfo);
			}
				
		}
		
		/// <summary>
		/// Завантаження та обробка документів підрозділу
		/// </summary>
		private void _ProcessDepartment(IDepartmentInfo depInfo)
		{
			TraceSources.Main.Instance.TraceError("DocumentsTask: обробка підрозділу " + depInfo.Name + " (" + depInfo.Edrpou + ")");

			List<RecordWithUniq> priorityUniqueFilenames = new List<RecordWithUniq>();

			IUniqueFileNamesSource priorArr;
			if (_UniqueFileNamesSourceLoader.TryGetPriorityRecordsForDownloadKvt( depInfo.ID, out priorArr))
			{
				int cnt = 0;

				if (priorArr.XMLUniqueFileNames != null)
				{
					foreach (var it in priorArr.XMLUniqueFileNames)
					{
						// Null entries and entries without a unique file name are skipped and do
						// not count towards the limit.
						if (it != null && !string.IsNullOrEmpty(it.UniqueFileXML))
						{
							priorityUniqueFilenames.Add(it);
							++cnt;

							if (cnt == MAX_PRIORITY_RECORDS_BLOCK)
							{
								break; // 10 дістаточно! - не хотіли блокувати всі зв'язки!!
							}
						}
					}
				}
			}

			// Пост обработка и т.д после преждевременного прерывания работы
			RecordWithUniq[] priorArr2 = priorityUniqueFilenames.ToArray();

			DocumentsForDepartment dd = _IncomingDocumentsDownloader.Perform(depInfo, priorArr2);

			long oldLastDocVer = dd.LastDocVer;

			// Unlinking runs after the download and before any document is processed, so it
			// happens for every passed record even if every document later fails. Its own errors
			// are only logged.
			_RemovePriorityRecordLinksFromDepartment(depInfo.ID, priorArr2);

			// Грузим документы
			Core.Document[] documentsForDownload = dd.DocumentsForDownload;

			int documentsCount = 0;

			if (documentsForDownload != null && documentsForDownload.Length > 0) // КВТ-27138 Удаление приоритетной записи объектным образом: вывод сообщения об ошибке в журнал ошибок задачи - вывод в журнал ошибок задачи сообщения"Справочник содержит 0 записей" 
			{
				documentsCount = documentsForDownload.Length;
			}

			TraceSources.Main.Instance.TraceInformation(string.Format(Resource.ProcessingDocumentsAndReceiptsText, depInfo.Edrpou, documentsCount));

			// With nothing to process, the version returned by the downloader is still stored on
			// the department.
			if (documentsCount == 0)
			{
				depInfo.Sync.LastDocVer = oldLastDocVer;
				return;
			}

			DepartmentCreds depCreds = dd.Creds;

			int okCnt = 0;

			// Running maximum of the versions returned by the pre-processor, and each document
			// receives the current value. Starting at 100, a document returning 105 raises it to
			// 105, and a later one returning 103 leaves it at 105.
			long lastDocVer = oldLastDocVer;

			// documentsCount includes null entries, which are skipped but never counted as
			// successes. With 5 documents, one null and four succeeding, the partial-success
			// message reports 4 of 5.
			for (int i = 0; i < documentsCount; ++i)
			{
				Core.Document document = documentsForDownload[i];
				if ((object)document == null) // Не предоставлениент возможность использовать собственные операторы == 
				{
					TraceSources.Main.Instance.TraceError(string.Format("DocumentsTask: error documents[{0}]==null", i));
					continue ;
				}

				try
				{
					long responseDocVer ;
					_IncomingPreProcessor.Process(depCreds, depInfo, document, lastDocVer, out responseDocVer);
					++okCnt;

					if (responseDocVer > lastDocVer)
					{
						lastDocVer = responseDocVer;
					}
				}
				catch (Exception ex)
				{
					// A failing document is logged and the loop moves on. Its responseDocVer is
					// ignored, so the version never advances for it.
					TraceSources.Main.Instance.TraceError(string.Format("DocumentsTask: _IncomingPreProcessor.Process: {0}", ex));
				}
			}

			if (okCnt == 0)
			{
				TraceSources.Main.Instance.TraceError(string.Format("DocumentsTask: УВАГА! критична проблема: на сервері ПТАХ очікує завантаження {0} документів, НЕМАЄ жодного успішно обробленого за за сеанс. Зверніть увагу на помилки та усуньте їх.", documentsCount));
			}
			else if (okCnt < documentsCount)
			{
				TraceSources.Main.Instance.TraceError(string.Format("DocumentsTask: УВАГА! Успішно оброблено {0} документів, всього очікувало обробки за сеанс: {1}", okCnt, documentsCount));
			}
			else
			{
				TraceSources.Main.Instance.TraceError(string.Format("DocumentsTask: успішно оброблено {0} документів", okCnt));
			}

			// If no document succeeded, lastDocVer still equals the downloader's starting value,
			// and that value is stored.
			depInfo.Sync.LastDocVer = lastDocVer;
		}

		/// <summary>
		/// Removes the non-empty IDs of the given priority records as children of the department,
		/// under the priority-record acknowledgement tag, in a single RemoveChildren call. Null,
		/// empty or ID-less input makes no call.
		/// </summary>
		void _RemovePriorityRecordLinksFromDepartment(DS.OID departmentID



			, RecordWithUniq[] priorArr)
		{
			if (priorArr != null && priorArr.Length > 0)
			{
				try
				{
					OIDSet old = new OIDSet();
					foreach (var it in priorArr)
					{
						if (it != null && !it.ID.IsEmptyOrUnspecified())
						{
							old.Add(it.ID);
						}
					}

					if (old.Count > 0)
					{
						_Obj.RemoveChildren(departmentID
							, Settings.PriorityRecordsForDownloadAcknowledgement.Tag, old.ToArray());
					}
				}
				catch( Exception ex)
				{
					// Failures are logged and swallowed, so document processing for the department
					// still runs.
					TraceSources.Main.Instance.TraceError(string.Format("DocumentsTask: {0}", ex));
				}
			}

		}

#endregion
	}
}
