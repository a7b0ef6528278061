/*
 * Removes department-head records that are no longer needed, working on one background task. The
 * public methods queue a department ID with a flag that says whether to drop the record's
 * department link. The task takes entries one at a time and finds the record, removing the link
 * when flagged. It deletes the record from the dictionary only when no route point refers to it as
 * executor. The queue and the task reference are shared and guarded by _LockRoot.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;

using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.DepartmentsHeads
{
	class RecordGarbageCollector : IRecordGarbageCollector
	{
		#region Constants

		/// <summary>
		/// There is one tag list per object, matching the single record passed to DeleteProperties.
		/// </summary>
		static readonly TPropertyTag[][] _TAGS_LINK_TO_DEPARTMENT = { new[] { DepartmentHead.Attributes.LinkedDepartment.Tag } };

		const int _SLEEP_SECONDS = 5;

		#endregion

		#region Fields

		IObjectDataManager _Obj;
		IRecordFinder _RecordFinder;
		Task _ProcessTask;
		object _LockRoot = new object();

		/// <summary>
		/// The map is keyed by department OID with OID equality, so it holds at most one pending
		/// entry per department. Its value is the remove-link flag.
		/// </summary>
		Dictionary<OID, bool> _DepartmentsToProcess = new Dictionary<OID, bool>(global::Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);

		#endregion

		#region Constructor

		public RecordGarbageCollector(IObjectDataManager obj, IRecordFinder recordFinder)
		{
			_Obj = obj ?? throw new ArgumentNullException(nameof(obj));
			_RecordFinder = recordFinder ?? throw new ArgumentNullException(nameof(recordFinder));
		}

		#endregion

		/// <summary>
		/// Each entry is taken and removed under the lock, but processed outside it, so callers of
		/// _AddToProcessing are not blocked during the slow cleanup. First() on a Dictionary does
		/// not promise insertion order.
		/// </summary>
		void _Thread()
		{
			for (;;)
			{
				OID departmentID = global::Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
				bool removeLink = false;

				lock (_LockRoot)
				{
					if (_DepartmentsToProcess.Count > 0)
					{
						var firstDept = _DepartmentsToProcess.First();
						departmentID = firstDept.Key;
						removeLink = firstDept.Value;
						_DepartmentsToProcess.Remove(departmentID);
					}
					else
					{
						// Cleared under the same lock that saw the queue empty, so that
						// _AddToProcessing starts a new task for entries added afterwards.
						_ProcessTask = null;
						break;
					}
				}

				if (!departmentID.IsEmptyOrUnspecified())
				{
					// A failure is traced and the loop moves on, so one bad department does not
					// stop the remaining queue.
					try
					{
						_CleanUpAfterDepartmentRemoved(departmentID, removeLink);
					}
					catch (Exception exc)
					{
						TraceSources.Main.Instance.TraceError("Routes.DepartmentsHeads.RecordGarbageCollector {0}", exc.ToString());
					}
				}
			}

		}

		/// <summary>
		/// Counts the objects that hold the record under the RoutePoint Executor tag. A null result
		/// counts as 0.
		/// </summary>
		int _GetRefsCount(OID recordID)
		{
			var parents = _Obj.GetParents(new OID[] { recordID }, new TPropertyTag[] { Schema.RoutePoint.Attributes.Executor.Tag }, default(TableRestriction), true, true);

			return (null != parents && parents.Length > 0) ?
				parents.Length :
				0;
		}

		void _CleanUpAfterDepartmentRemoved(OID departmentID, bool needToRemoveLinkToDepartmentFromRecord)
		{
			var recordFinder = new RecordFinder(_Obj);

			var recordID = recordFinder.FindRecord(departmentID);

			if (recordID.IsEmptyOrUnspecified())
				return;

			// Only queued department removals pass true. A detached head keeps its department
			// link, and the record may still be deleted below.
			if (needToRemoveLinkToDepartmentFromRecord)
				_Obj.DeleteProperties(
					new OID[] { recordID },
					_TAGS_LINK_TO_DEPARTMENT);

			// A record still referenced by any route point is kept, even when its department is
			// gone.
			if (_GetRefsCount(recordID) == 0)
			{
				_Obj.RemoveChild(DepartmentHeadsDictionary.DictionaryID, DepartmentHeadsDictionary.Attributes.Records.Tag, recordID);
			}
		}

		/// <summary>
		/// If the department is already queued, the call returns and keeps the first flag. For
		/// example, a detach followed by a removal of the same department still runs with false.
		/// The task is started only when none is running, and _Thread clears it under this same
		/// lock.
		/// </summary>
		void _AddToProcessing(OID departmentID, bool removeLinkToDepartmentFromRecord)
		{
			lock (_LockRoot)
			{
				if (_DepartmentsToProcess.ContainsKey(departmentID))
					return;

				_DepartmentsToProcess[departmentID] = removeLinkToDepartmentFromRecord;

				if (_ProcessTask == null)
				{
					_ProcessTask = new Task(() => { _Thread(); }, TaskCreationOptions.LongRunning);
					_ProcessTask.Start();
				}
			}
		}

		public void CleanUpAfterDepartmentRemoved(OID departmentID)
		{
			_AddToProcessing(departmentID, true);
		}

		public void CleanUpAfterDepartmentHeadUserDetached(OID departmentID)
		{
			_AddToProcessing(departmentID, false);
		}
	}
}
