/*
 * Holds one task's dates, executor, category and texts as plain properties; the DateTime ones
 * default to DateTime.MinValue and the String ones to null until assigned.
 */
using System;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.Control
{
  class ControlableTask
  {
    public DateTime EDMS_FIELD_DATE_CREATION { get; set; }
    public String ExecutorName { get; set; }
    public String ExecutorReport { get; set; }
    public DateTime FinishDate { get; set; }
    public DateTime PlanFinishDate { get; set; }
    public DateTime AdvancedDateOfExecution { get; set; }
    public String DocumentCategory { get; set; }
    public String TaskContent { get; set; }
    public String GrounndsForRemovalRfomControl { get; set; }
  }
}
