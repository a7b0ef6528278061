/*
 * Works out the next schedule of a recurrent task and records its last and next planned start
 * times. Run calls _GetPropertiesToApply before execution, which sets NextPlannedTime, and
 * _ApplyPreExecutionProperties then writes both planned times just before the executor starts.
 */
using System;
using System.Collections.Generic;
using TvDb = DS;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema.PropertyTags;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema;
using Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.SystemTasks;

namespace Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.RecurrentTasks
{
	internal class TaskRecurrent : Task, ITaskRecurrent
	{
		/// <summary>
		/// The extra recurrence fields are read only by _GetPropertiesToApply. NextPlannedTime
		/// stays DateTime.MinValue until that method computes a time.
		/// </summary>
		public TaskRecurrent(DS.OID id, string name, DS.OID categoryID, DateTime startTime, TimeSpan executionPeriod, 
                string externalModuleName, int durationLimitInHours, short day, short month,
				RecurrentTypes reccurentType, DateTime finishTime, DateTime intervalTriggering)
			: base(id, name, categoryID, startTime, executionPeriod, externalModuleName, durationLimitInHours)
		{
			Day = day;
			Month = month;
			ReccurentType = reccurentType;
			FinishTime = finishTime;
			IntervalTriggering = intervalTriggering;
		}

		public short Day { get; private set; }
		public short Month { get; private set; }
		public RecurrentTypes ReccurentType { get; private set; }
		public DateTime FinishTime { get; private set; }
		public DateTime IntervalTriggering { get; private set; }
		public DateTime NextPlannedTime { get; private set; }

		/// <summary>
		/// Without IntervalTriggering, the next date comes from ReccurentLogic, using StartTime,
		/// the recurrence type, the process start and any positive Day and Month. The task is
		/// disabled instead if it is a Once task, if StartProcessTime is past FinishTime, or if the
		/// next date falls after FinishTime.
		/// </summary>
		protected override List<TvDb.ObjectProperty> _GetPropertiesToApply(ISession session)
		{
			var reccurentLogic = new ReccurentLogic(StartTime, ReccurentType, StartProcessTime);
			var result = new List<TvDb.ObjectProperty>();
			if (IntervalTriggering == DateTime.MinValue) {
				if (Day > 0) { reccurentLogic.Day = Day; }
				if (Month > 0) { reccurentLogic.Month = Month; }
				if (FinishTime == DateTime.MinValue || StartProcessTime <= FinishTime) {
					if (ReccurentType != RecurrentTypes.Once) {
						var newStartTime = reccurentLogic.UpdateDate();
						NextPlannedTime = newStartTime;
						if (FinishTime != DateTime.MinValue && newStartTime > FinishTime) {
							result.Add(ObjectPropertyBuilder.Create(false, PropertyTags.Enabled));
						}
						else {
							result.Add(ObjectPropertyBuilder.Create(newStartTime, PropertyTags.StartTime));
						}
					}
					else {
						//SetOfRecurrenceTimesInTheDay only for triggering by IntervalTriggering value
						result.Add(ObjectPropertyBuilder.Create(false, PropertyTags.Enabled));
					}
				}
				else { result.Add(ObjectPropertyBuilder.Create(false, PropertyTags.Enabled)); }
			}
			else {
				// Only the hour, minute and second of IntervalTriggering are added to the current
				// local clock, so a value of 01:30:00 at 10:00 gives 11:30; its date part is
				// ignored.
				var curTime = DateTime.Now;

				var newStartTime = curTime.AddSeconds(IntervalTriggering.Second)
									.AddMinutes(IntervalTriggering.Minute)
									.AddHours(IntervalTriggering.Hour);
				NextPlannedTime = newStartTime;
				if (FinishTime != DateTime.MinValue && newStartTime > FinishTime) {
					result.Add(ObjectPropertyBuilder.Create(false, PropertyTags.Enabled));
				}
				else {
					result.Add(ObjectPropertyBuilder.Create(newStartTime, PropertyTags.StartTime));
				}
			}
			return result;
		}


		/// <summary>
		/// LastPlannedStartTime records the StartTime this run was due at. NextPlannedStartTime is
		/// written only when a next time was computed, which Once tasks and tasks already past
		/// FinishTime skip.
		/// </summary>
		protected override void _ApplyPreExecutionProperties(ObjectDataManagment.IObjectDataManager obj)
		{
			var propsToApply = new List<DS.ObjectProperty>();
			propsToApply.Add(ObjectPropertyBuilder.Create(StartTime, PropertyTags.LastPlannedStartTime));
			if (NextPlannedTime != DateTime.MinValue) {
				propsToApply.Add(ObjectPropertyBuilder.Create(NextPlannedTime, PropertyTags.NextPlannedStartTime));
			}

			obj.SetProperties(ID, propsToApply.ToArray());
		}

	}

}
