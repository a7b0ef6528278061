/*
 * Extends the base task factory so that recurrent tasks load five extra properties. Their tags are
 * appended after the base tags, and LoadTask reads them by position starting at that offset. Each
 * extra value keeps a default of 0, Once or MinValue when the tag in its slot does not match. The
 * result is a TaskRecurrent that carries the base task's fields plus these values.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using DS;

using Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema;
using Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.SystemTasks;

namespace Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.RecurrentTasks
{
	internal class TaskRecurrentFactory : TaskFactory
	{
		private static readonly TPropertyTag[] _ADDITIONAL_TAGS = new TPropertyTag[] { 
					PropertyTags.Day,
					PropertyTags.Month,
					PropertyTags.TypeOfRecurrent,
					PropertyTags.FinishTime,
					PropertyTags.IntervalTriggering};

		private TPropertyTag[] _ExtendedTags;
		private int _Index;

		public TaskRecurrentFactory()
		{
			List<TPropertyTag> list = new List<TPropertyTag>();
			list.AddRange(base.TaskProperties);
			// Records where the extra tags begin; with 7 base tags, Day sits at index 7 and
			// IntervalTriggering at 11. LoadTask relies on props following the order of
			// TaskProperties.
			_Index = list.Count;
			list.AddRange(_ADDITIONAL_TAGS);
			_ExtendedTags = list.ToArray();
		}

		public override TPropertyTag[] TaskProperties
		{
			get { return _ExtendedTags; }
		}

		public override ITask LoadTask(OID id, OID taskCategoryID, ObjectProperty[] props)
		{
			ITask task = base.LoadTask(id, taskCategoryID, props);
			short day = 0;
			// A slot whose tag does not match leaves the default value in place.
			if (TPropertyTagExtensions.IsEquals(props[_Index].PropertyTag, PropertyTags.Day))
			{
				day = props[_Index].Value.GetiVal();
			}
			short month = 0;
			if (TPropertyTagExtensions.IsEquals(props[_Index + 1].PropertyTag, PropertyTags.Month))
			{
				month = props[_Index + 1].Value.GetiVal();
			}
			RecurrentTypes type = RecurrentTypes.Once;
			if (TPropertyTagExtensions.IsEquals(props[_Index + 2].PropertyTag, PropertyTags.TypeOfRecurrent))
			{
				// The recurrence type is stored as an OID and mapped to the enum value.
				type = RecurrentTypesConvertres.GetRecurrentTypeFromOID(props[_Index + 2].Value.GetoidVal());
			}
			DateTime finishTime = DateTime.MinValue;
			if (TPropertyTagExtensions.IsEquals(props[_Index + 3].PropertyTag, PropertyTags.FinishTime))
			{
				// The finish time and the triggering time are both stored as Windows file times.
				finishTime = DateTime.FromFileTime(props[_Index + 3].Value.GettVal()).ToLocalTime();
			}
			DateTime triggering = DateTime.MinValue;
			if (TPropertyTagExtensions.IsEquals(props[_Index + 4].PropertyTag, PropertyTags.IntervalTriggering))
			{
				triggering = DateTime.FromFileTime(props[_Index + 4].Value.GettVal()).ToLocalTime();
			}
			return new TaskRecurrent(task.ID, task.Name, task.CategoryID, task.StartTime, task.ExecutionPeriod,
				task.ExternalModuleName, task.DurationLimitInHours, day, month, type, finishTime, triggering);
		}
	}
}
