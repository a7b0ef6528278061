/*
 * Loads a task from its stored properties, runs its executor and reschedules it. TaskFactory reads
 * five properties by position into a Task. Task.Run computes the next StartTime and looks up the
 * executor type in this assembly, falling back to the external module manager.
 * _ExecuteAndApplyNewStartDate then runs the executor, inside a transaction and under a duration
 * monitor when these apply, before writing the new schedule.
 */
using System;
using DS;
using System.Collections.Generic;
using TvDb = DS;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema.PropertyTags;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;
using Properties = Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema;

namespace Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.SystemTasks
{
	internal class Task : ITask
	{
		public Task(DS.OID id, string name, DS.OID categoryID, DateTime startTime, TimeSpan executionPeriod, 
			string externalModuleName, int durationLimitInHours)
		{
			if (id.IsEmptyOrUnspecified()) { throw new ArgumentException("id.IsEmptyOrUnspecified", "id"); }
			
			ID = id;
			Name = name;
			CategoryID = categoryID;
			StartTime = startTime;
			ExecutionPeriod = executionPeriod;
			ExternalModuleName = externalModuleName;
			DurationLimitInHours = durationLimitInHours;
		}

		public DS.OID ID { get; private set; }
		public string Name { get; private set; }
		public DS.OID CategoryID { get; private set; }
		public DateTime StartTime { get; private set; }
		public TimeSpan ExecutionPeriod { get; private set; }
		public string ExternalModuleName { get; private set; }
		public int DurationLimitInHours { get; private set; }
		public ITaskExecutorStoppable Stoppable { get; protected set; }
		public DateTime StartProcessTime { get; protected set; }

		/// <summary>
		/// An ExecutionPeriod of TimeSpan.MinValue disables the task after this run. Otherwise the
		/// start moves forward by the period until it is strictly after local now, using 24 hours
		/// when the period is zero or negative. For example, StartTime 08:00 with a 6-hour period
		/// at 15:00 gives 14:00 and then 20:00. A missing StartTime counts from local midnight
		/// today.
		/// </summary>
		protected virtual List<DS.ObjectProperty> _GetPropertiesToApply(ISession session)
		{
			var result = new List<TvDb.ObjectProperty>();

			if (ExecutionPeriod == TimeSpan.MinValue) {
				result.Add(Converters.Properties.ObjectPropertyBuilder.Create(false, PropertyTags.Enabled));
			}
			else {
				var utcLocalTime = session.UTCTime.ToLocalTime();

				var newStartTime = StartTime;
				if (newStartTime == DateTime.MinValue) {
					newStartTime = new DateTime(utcLocalTime.Year, utcLocalTime.Month, utcLocalTime.Day);
				}

				var checkPeriod = ExecutionPeriod;
				if (checkPeriod <= TimeSpan.Zero) {
					checkPeriod = TimeSpan.FromHours(24);
				}

				while (newStartTime <= utcLocalTime) {
					newStartTime = newStartTime.Add(checkPeriod);
				}

				result.Add(Converters.Properties.ObjectPropertyBuilder.Create(newStartTime, PropertyTags.StartTime));
			}

			return result;
		}

		public void Run(ISession session, ITaskEventRaiser taskEventRaiser, bool forcedRun)
		{
			// The schedule is computed from the time before execution, so the executor's run time
			// does not move the next start. Forced runs drop the schedule update and leave
			// StartTime unchanged.
			StartProcessTime = session.UTCTime.ToLocalTime();
			var propsToApply = _GetPropertiesToApply(session);
			if (forcedRun) {
				propsToApply.Clear();
			}

			//local module
			using (var moduleObj = (ITaskExecutor)System.Reflection.Assembly.GetExecutingAssembly().CreateInstance(ExternalModuleName)) {
				if (moduleObj != null)
				{
					{
						var taskExecutor2 = moduleObj as ITaskExecutor2;
						if (taskExecutor2 != null) {
							taskExecutor2.Session = session;
						}
					}

					Stoppable = moduleObj as ITaskExecutorStoppable;
					_ExecuteAndApplyNewStartDate(session, moduleObj, taskEventRaiser, propsToApply.ToArray());
					return;
				}
			}

			//external module
			using (var moduleObj = (ITaskExecutor)session.ExternalModulesManager.GetExternalModuleInterface(ExternalModuleName, typeof(ITaskExecutor).FullName)) {
				Stoppable = moduleObj as ITaskExecutorStoppable;
				_ExecuteAndApplyNewStartDate(session, moduleObj, taskEventRaiser, propsToApply.ToArray());
			}			
		}

		protected virtual void _ApplyPreExecutionProperties(ObjectDataManagment.IObjectDataManager obj)
		{
		}

		protected void _ExecuteAndApplyNewStartDate(ISession session, ITaskExecutor executor, ITaskEventRaiser taskEventRaiser, DS.ObjectProperty[] propsToApply)
		{
			var obj = session.ObjectDataManager;

			bool startTransaction = false;
			// If reading ExecuteTaskInTransaction throws, the error is traced and the task runs
			// without a transaction.
			try {
				var txctlExecutor = executor as ITaskExecutorTransactionControl;
				if (txctlExecutor != null && txctlExecutor.ExecuteTaskInTransaction) {
					startTransaction = true;
				}
			}
			catch (Exception ex) {
				TraceSourceTasks.Instance.TraceError("ITaskExecutorTransactionControl check failed: {0}", ex.ToString());
			}

			ITransaction tx = null;
			if (startTransaction) {
				tx = session.TransactionManager.BeginTransactionIfNotExist();
			}
			try {
				_ApplyPreExecutionProperties(obj);
				taskEventRaiser.RaiseStartTaskEvent(ID, CategoryID);

				Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.DurationLimit.DurationLimitter durationLimitter = null; 
				// With a stoppable executor and a positive limit, a monitor runs on a separate
				// task during Execute. It is cancelled afterwards, even if Execute throws.
				if (Stoppable != null && DurationLimitInHours>0) {
					durationLimitter = new DurationLimit.DurationLimitter(StartProcessTime, DurationLimitInHours, Stoppable);
					var thread = new System.Threading.Tasks.Task(() => { durationLimitter.DoMonitor(); });
					thread.Start();
				}

				try {
					executor.Execute(ID);
				}
				finally {
					if (durationLimitter != null) {
						durationLimitter.CancelMonitoring();
					}
				}

				// The new schedule is written only after Execute returns. If Execute throws,
				// StartTime keeps its old value, the transaction is disposed without Commit, and
				// the exception reaches the caller.
				if (propsToApply != null && propsToApply.Length>0) {
					obj.SetProperties(ID, propsToApply);
				}

				if (tx != null) {
					tx.Commit();
				}
			}
			finally {
				if (tx != null) {
					tx.Dispose();
				}
			}

		}

	}

	internal class TaskFactory : ITaskFactory
	{
		/// <summary>
		/// The order matters: LoadTask reads props[0] to props[4] by position and checks each tag
		/// before using its value.
		/// </summary>
		public static readonly DS.TPropertyTag[] TASK_PROPERTY_TAGS = new DS.TPropertyTag[] { 
			PropertyTags.StartTime, 
			PropertyTags.ExecutionPeriod,
			PropertyTags.ResponsibleExternalModuleName,
			PropertyTags.DurationLimit,
			ObjectDataManagment.Schema.PropertyTags.DisplayName
		};

		public virtual TvDb.TPropertyTag[] TaskProperties { get { return TASK_PROPERTY_TAGS; } }

		/// <summary>
		/// Each value falls back to a default when its tag does not match: StartTime to MinValue,
		/// period to 24 hours, module name to null, duration to 0 and name to empty.
		/// </summary>
		public virtual ITask LoadTask(DS.OID id, DS.OID taskCategoryID, DS.ObjectProperty[] props)
		{
			if (props == null) { throw new ArgumentNullException("props"); }

			DateTime startTime = DateTime.MinValue;
			if (props[0].PropertyTag.IsEquals(PropertyTags.StartTime)) {
				startTime = DateTime.FromFileTime(props[0].Value.GettVal()).ToLocalTime();
			}

			TimeSpan executionPeriod = TimeSpan.FromHours(24);
			if (props[1].PropertyTag.IsEquals(PropertyTags.ExecutionPeriod)) {
				try {
					// Text such as "06:00:00" parses to six hours; text that cannot be parsed
					// keeps the 24-hour default.
					executionPeriod = TimeSpan.Parse(props[1].Value.GetwstrVal());
				}
				catch (Exception) { }
			}

			string taskExecutorModuleName = null;
			if (props[2].PropertyTag.IsEquals(PropertyTags.ResponsibleExternalModuleName)) {
				taskExecutorModuleName = props[2].Value.GetwstrVal();
			}

			int durationLimit = 0;
			if (props[3].PropertyTag.IsEquals(PropertyTags.DurationLimit)) {
				durationLimit = props[3].Value.GetlVal();
				// Negative limits become 0, which leaves the duration monitor off in
				// _ExecuteAndApplyNewStartDate.
				if (durationLimit<0) { durationLimit = 0; }
			}

			string taskName = string.Empty;
			if (props[4].PropertyTag.IsEquals(ObjectDataManagment.Schema.PropertyTags.DisplayName)) {
				taskName = props[4].Value.GetstrVal();
			}

			return new Task(id, taskName, taskCategoryID, startTime, executionPeriod, taskExecutorModuleName, durationLimit);
		}
	}

}
