/*
 * Holds one task with typed dates: creation, finish, planned finish and advanced execution are
 * DateTime, while executor, category, content and grounds are strings.
 */
using System;

namespace Dravodor.JalmeZo.EDMS.Reporting.Control
{
	/// <summary>
	/// Internal class; a DateTime property that is never set stays at DateTime.MinValue, and a
	/// string property stays null.
	/// </summary>
	class ControlableTask
	{
		public DateTime EDMS_FIELD_DATE_CREATION { get; set; }
		public string ExecutorName { get; set; }
		public string ExecutorReport { get; set; }
        public DateTime FinishDate { get; set; }
        public DateTime PlanFinishDate { get; set; }
		public DateTime AdvancedDateOfExecution { get; set; }
		public string DocumentCategory { get; set; }
		public string TaskContent { get; set; }
		public string GrounndsForRemovalRfomControl { get; set; }

	}
}
