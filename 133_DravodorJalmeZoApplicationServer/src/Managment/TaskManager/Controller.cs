/*
 * Runs stored tasks on a one-shot timer that re-arms itself, using one internal administrative
 * session. Each callback stops the timer and first runs tasks queued by ExecuteTask. Once the
 * seconds it has counted reach the configured check period, or UpdateNow was called, it also
 * queries the enabled tasks that are due in each category. Plain task categories use the system
 * factory and recurrent categories use the recurrent factory. _LockRoot guards the timer and the
 * run-now queue, and Dispose clears both the timer and the session.
 */
using System;
using DS;
using System.Collections.Generic;
using System.Threading;
using TvDb = DS;
using Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.Time;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema.PropertyTags;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;
using Connection = Dravodor.JalmeZo.ApplicationServer.Connection;
using Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.SystemTasks;
using Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.RecurrentTasks;

namespace Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager
{
	internal class Controller : ITaskController, IDisposable
	{
		/// <summary>
		/// The schema is validated and the settings are loaded before the timer exists, so a
		/// failing check throws here and no callback ever runs.
		/// </summary>
		public Controller(ISessionFactory sessionFactory, Events.ISender eventsSender)
		{
			_Session = sessionFactory.CreateInternalAdministrativeSession();
			_Obj = _Session.ObjectDataManager;

			var roleManager = _Session.AccessControlManager.RoleManager;
			var actAsUserOID = roleManager.ActAsUserOID;
			var actingUserOID = roleManager.ActingUserOID;
			_EventRaiser = new TaskEventRaiser(eventsSender, actAsUserOID, actingUserOID, _Session.USID);

			var validator = new SchemaValidator(_Obj);
			validator.Validate();

			_Settings = new TaskSettings(_Obj);
			TraceSourceTasks.Instance.TraceInformation(
				"Task processing period: {0}. After this period, the tasks will be processed by the server", _Settings.CheckPeriod);

			// The first callback fires after 30 seconds. A period of -1 ticks turns off
			// repetition, so each later run is scheduled by _StartTimer from the callback's
			// finally block.
			_Timer = new Timer(_TimerCallback, null, TimeSpan.FromSeconds(30), TimeSpan.FromTicks(-1));
		}

		private Timer _Timer;
		private object _LockRoot = new object();
		private ISession _Session;
		private ObjectDataManagment.IObjectDataManager _Obj;
		private ITaskSettings _Settings;
		private ITaskEventRaiser _EventRaiser;
		/// <summary>
		/// Holds the task IDs being handled by _PerformGenericTaskExecution, keyed with the OID
		/// comparer. A task whose ID is already here is skipped.
		/// </summary>
		private Dictionary<DS.OID, ITask> _RunningTasks = new Dictionary<DS.OID,ITask>(Converters.OID.EqualityComparer.Instance);
		private Utilities.TemplateLibrary.OIDSet _RunNowRequestedTasks = new Utilities.TemplateLibrary.OIDSet();

		public bool SetIntervalOfQuestioning(TimeSpan interval)
		{
			return _Settings.SetCheckPeriod(interval);
		}

		public void UpdateNow()
		{
			// This only sets a flag. The next callback, due about five seconds after the previous
			// one ended, then processes all categories whatever the elapsed count.
			_ForcedTaskProcessingRequested = true;
			TraceSourceTasks.Instance.TraceInformation("Controller.UpdateNow called");
		}

		private void _StartTimer()
		{
			lock (_LockRoot) {
				if (_Timer != null) {
					// The due time is 5 seconds after the current callback finishes and there is
					// no period, so callbacks never overlap.
					_Timer.Change(_TimerMicroSpan, TimeSpan.FromTicks(-1));
				}
			}
		}

		private void _StopTimer()
		{
			lock (_LockRoot) {
				if (_Timer != null) {
					_Timer.Change(-1, -1);
				}
			}
		}

		const int _TIMER_INTERVAL_SECONDS = 5;

		TimeSpan _TimerMicroSpan = new TimeSpan(0, 0, _TIMER_INTERVAL_SECONDS);
		/// <summary>
		/// Grows by 5 per callback. With a 60-second CheckPeriod, processing happens on the 12th
		/// callback, when 60 is no longer below 60, and the counter then resets to 0.
		/// </summary>
		int _PassedTimeSeconds; //Unit - seconds
		/// <summary>
		/// Marked volatile because UpdateNow writes it from a caller's thread while the timer
		/// thread reads and clears it.
		/// </summary>
		volatile bool _ForcedTaskProcessingRequested;

		private void _TimerCallback(object state)
		{
			try {
				_StopTimer();
				try {
					// After Dispose the session is cleared, so a pending callback leaves here; the
					// finally block still calls _StartTimer, which skips a null _Timer.
					if (_Session == null) { return; }

					try {
						_PassedTimeSeconds += _TIMER_INTERVAL_SECONDS;

						DS.OID[] userForcedStartTaskOids = null;
						// The queue is swapped out under the lock so ExecuteTask can keep adding
						// IDs while the queued tasks run outside it.
						lock (_LockRoot) {
							if (_RunNowRequestedTasks.Count > 0) {
								userForcedStartTaskOids = _RunNowRequestedTasks.ToArray();
								_RunNowRequestedTasks.Clear();
							}
						}

						if (userForcedStartTaskOids != null) {
							_PerformSystemTaskExecutionForSpecificIDs(userForcedStartTaskOids);
						}

						// Queued forced runs happen on every callback, but scanning the categories
						// waits for the period unless UpdateNow requested it.
						if (!_ForcedTaskProcessingRequested) {
							if (_PassedTimeSeconds < _Settings.CheckPeriod.TotalSeconds) { return; }
						}
						_ForcedTaskProcessingRequested = false;
						_PassedTimeSeconds = 0;

						TraceSourceTasks.Instance.TraceInformation("Tasks.Controller _TimerCallback - processing tasks");

						// Any category that is also in the recurrent set is removed from the plain
						// set below, so it is run only by the recurrent loop. A failing category
						// is traced and the scan continues.
						DS.OID[] systemTaskOIDs = _GetCategoriesInheritedFromSystemTask();
						DS.OID[] recurrentTaskOIDs = _GetCategoriesInheritedFromSystemReccurent();

						//System tasks
						var normalTaskCategories = Dravodor.TemplateLibrary.Sets.Subtract(systemTaskOIDs, recurrentTaskOIDs, Converters.OID.EqualityComparer.Instance);
						foreach (var categoryId in normalTaskCategories) {
							try {
								_PerformSystemTaskExecutionForCategory(categoryId);
							}
							catch (Exception ex) {
								TraceSourceTasks.Instance.TraceError("_PerformTaskExecutionForObjectsOfCategory: categoryID={0} failed " + ex, categoryId.ToStringRepresentation());
							}
						}

						//recurrent tasks
						for (int c=0; c<recurrentTaskOIDs.Length; ++c) {
							var categoryId = recurrentTaskOIDs[c];
							try {
								_PerformComplexRecurrentTaskExecutionForCategory(categoryId);
							}
							catch (Exception ex) {
								TraceSourceTasks.Instance.TraceError("_PerformTaskExecutionForObjectsOfCategoryReccurent: categoryID={0} failed " + ex, categoryId.ToStringRepresentation());
							}
						}

						TraceSourceTasks.Instance.TraceInformation("Tasks.Controller _TimerCallback - processing tasks end");	
					}
					catch (ObjectDisposedException) { }
					catch (Exception ex) {
						TraceSourceTasks.Instance.TraceError("TaskManager.Controller._TimerCallback exception: " + ex);
					}
				}
				finally {
					_StartTimer();
				}
			}
			catch (ThreadAbortException) {
				throw;
			}
			catch (ThreadInterruptedException) { }
			catch (Exception ex) {
				// Exceptions escaping the inner handlers, such as one from _StopTimer, are traced
				// and rethrown to the timer thread.
				TraceSourceTasks.Instance.TraceError("TaskManager.Controller._TimerCallback main exception: " + ex);
				throw;
			}
		}

		/// <summary>
		/// Builds an AND of three tests: Enabled equals true, the object category equals the given
		/// one, and StartTime is at or before now. Recurrent tasks must also have FinishTime at or
		/// after now, or no FinishTime at all. So at 10:00 a task with FinishTime 08:00 is
		/// excluded, while one without FinishTime is returned.
		/// </summary>
		private DS.OID[] _FindTasksStartRequired(DS.OID taskCategoryOID, bool recurrentComplexTask)
		{
			var utcNow = ContinualTimeSource.GetTime();

			List<IRestrictionHelper> restrictions = new List<IRestrictionHelper>();
			{
				restrictions.Add(new PropertyRestrictionHelper(PropertyTags.Enabled, true, DS.relopEQ.ConstVal));
				restrictions.Add(new PropertyRestrictionHelper(ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID, taskCategoryOID, DS.relopEQ.ConstVal));
				restrictions.Add(new PropertyRestrictionHelper(PropertyTags.StartTime, utcNow, DS.relopLE.ConstVal));

				if (recurrentComplexTask) {
					var restr1 = new PropertyRestrictionHelper(PropertyTags.FinishTime, utcNow, DS.relopGE.ConstVal);
					var restr2 = new ExistRestrictionHelper(PropertyTags.FinishTime);
					var resultRestriction = new TableRestrictionHelper(DS.resNOT.ConstVal, restr2);
					var nestedRestrictions = new TableRestrictionHelper(DS.resOR.ConstVal, restr1, resultRestriction);
					restrictions.Add(nestedRestrictions);
				}
			}

			var tableRestriction = new TableRestrictionHelper(DS.resAND.ConstVal, restrictions.ToArray()).GetTableRestriction();

			var objOids = _Obj.GetObjectsInContainers(null, tableRestriction, new DS.SortOrderSet());
			return objOids;
		}

		/// <summary>
		/// Loads the tasks through the factory and runs them one after another on this thread. A
		/// null entry is skipped. A task that throws is traced, and its ID is removed from
		/// _RunningTasks in the finally block.
		/// </summary>
		private void _PerformGenericTaskExecution(DS.OID[] taskOIDs, DS.OID taskCategoryOID, ITaskFactory taskFactory, bool forcedRun)
		{
			var taskLoader = new TaskLoader(_Obj, taskFactory);
			var tasks = taskLoader.LoadTasks(taskOIDs, taskCategoryOID);
			foreach (var task in tasks) {
				if (task == null) { continue; }
				try {
					lock (_RunningTasks) {
						if (_RunningTasks.ContainsKey(task.ID)) { continue; }
						_RunningTasks[task.ID] = task;
					}

					TraceSourceTasks.Instance.TraceInformation("Task start {0} ({1})", task.Name, task.ID.ToStringRepresentation());
					// When forcedRun is true, Run leaves the task's stored schedule properties
					// unchanged.
					task.Run(_Session, _EventRaiser, forcedRun);
					TraceSourceTasks.Instance.TraceInformation("Task finish {0} ({1})", task.Name, task.ID.ToStringRepresentation());
				}
				catch (Exception ex) {
					TraceSourceTasks.Instance.TraceError("Error running task: {0} {1}", task.ID.ToStringRepresentation(), ex);
				}
				finally {
					lock (_RunningTasks) {
						_RunningTasks.Remove(task.ID);
					}
				}
			}
		}

		/// <summary>
		/// Pairs taskIDs[i] with categoryOIDs[i] and runs each task in its own call, with the
		/// system factory and forcedRun set to true. Empty input throws, but the callback only
		/// passes a non-empty array.
		/// </summary>
		private void _PerformSystemTaskExecutionForSpecificIDs(DS.OID[] taskIDs)
		{
			if (taskIDs == null || taskIDs.Length == 0) { throw new ArgumentException("taskIDs"); }

			ITaskFactory taskFactory = new SystemTasks.TaskFactory();
			var categoryOIDs = _Obj.CategoriesManager.GetObjectsCategory(taskIDs);
			for (int i=0; i<taskIDs.Length; ++i) {
				var taskCategoryOID = categoryOIDs[i];
				var taskOID = taskIDs[i];
				_PerformGenericTaskExecution(new DS.OID[] { taskOID }, taskCategoryOID, taskFactory, true);

				TraceSourceTasks.Instance.TraceInformation("Task.Controller force task start: {0}", taskOID.ToStringRepresentation());
			}
		}

		private void _PerformSystemTaskExecutionForCategory(DS.OID taskCategoryOID)
		{
			var taskOIDs = _FindTasksStartRequired(taskCategoryOID, false);
			if (taskOIDs == null || taskOIDs.Length == 0) { return; }

			ITaskFactory taskFactory = new SystemTasks.TaskFactory();
			_PerformGenericTaskExecution(taskOIDs, taskCategoryOID, taskFactory, false);
		}

		private void _PerformComplexRecurrentTaskExecutionForCategory(DS.OID taskCategoryOID)
		{
			var taskOIDs = _FindTasksStartRequired(taskCategoryOID, true);
			if (taskOIDs == null || taskOIDs.Length == 0) { return; }

			ITaskFactory taskFactory = new RecurrentTasks.TaskRecurrentFactory();;
			_PerformGenericTaskExecution(taskOIDs, taskCategoryOID, taskFactory, false);
		}

		/// <summary>
		/// Tasks in the recurrent category are rejected with ArgumentException. Accepted IDs wait
		/// in _RunNowRequestedTasks, so the task starts on a later callback, after this method has
		/// returned.
		/// </summary>
		public void ExecuteTask(DS.OID taskID)
		{
			TraceSourceTasks.Instance.TraceInformation("Controller.ExecuteTask {0} called", taskID.ToStringRepresentation());

			var taskIDs = new DS.OID[] { taskID };
			var isRecurrentTaskFlags = _Obj.CategoriesManager.AreObjectsBelongToCategory(taskIDs, Schema.Categories.CategoryRecurrentOID, true);
			for (int i=0; i<isRecurrentTaskFlags.Length; ++i) {
				if (isRecurrentTaskFlags[i]) {
					throw new ArgumentException(string.Format("Forced start is not allowed for recurrent task: {0}", taskIDs[i].ToStringRepresentation()), "taskID");
				}
			}

			lock (_LockRoot) {
				_RunNowRequestedTasks.Add(taskID);
			}
		}

		/// <summary>
		/// Returns the child categories of the task root with the root appended last. With two
		/// children the result has three entries and the root at index 2.
		/// </summary>
		private DS.OID[] _GetCategoriesInheritedFromSystemTask()
		{
			_CheckNotDisposed();

			var subCategoryIDs = _Obj.CategoriesManager.GetChildCategories(Categories.TaskCategoryOID, false);
			Array.Resize(ref subCategoryIDs, subCategoryIDs.Length+1);
			subCategoryIDs[subCategoryIDs.Length-1] = Categories.TaskCategoryOID;
			return subCategoryIDs;
		}

		private DS.OID[] _GetCategoriesInheritedFromSystemReccurent()
		{
			_CheckNotDisposed();

			var subCategoryIDs = _Obj.CategoriesManager.GetChildCategories(Categories.CategoryRecurrentOID, false);
			Array.Resize(ref subCategoryIDs, subCategoryIDs.Length+1);
			subCategoryIDs[subCategoryIDs.Length-1] = Categories.CategoryRecurrentOID;
			return subCategoryIDs;
		}

		private void _CheckNotDisposed()
		{
			if (_Session == null) { throw new ObjectDisposedException(this.GetType().Name); }
		}

		/// <summary>
		/// The timer is disposed under _LockRoot so it cannot race _StartTimer or _StopTimer; the
		/// session is released afterwards.
		/// </summary>
		public void Dispose()
		{
			lock (_LockRoot) {
				Dravodor.TemplateLibrary.Disposable.TryDisposeAndClear(ref _Timer);
			}

			Dravodor.TemplateLibrary.Disposable.TryDisposeAndClear(ref _Session);
		}
	}
}
