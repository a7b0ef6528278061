/*
 * Holds the text fields of one controlled document and its task, resolution and outgoing-letter
 * details as string properties with no behaviour of its own, so every property is null until
 * assigned.
 */
using System;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.Control
{
  class ControlableDocument
  {
    public String TaskAuthor { get; set; }
    public String ReslutionAuthor { get; set; }
    public String EDMS_FIELD_KORRESPONDENT { get; set; }
    public String PR_REGNUMBER { get; set; }
    /// <summary>
    /// Dates here, such as this creation date and the finish dates below, are kept as String,
    /// whereas ControlableTask stores the same-named values as DateTime.
    /// </summary>
    public String EDMS_FIELD_DATE_CREATION { get; set; }
    public String PR_REGNUMBER_SOURCE { get; set; }
    public String EDMS_FIELD_CREATION_DATE_SOURCE { get; set; }
    public String EDMS_FIELD_TO_NUMBER { get; set; }
    public String EDMS_FIELD_COMPOSITION { get; set; }
    public String EDMS_FIELD_CONTROL { get; set; }
    public String EDMS_FIELD_INCOMING_TYPE { get; set; }
    public String EDMS_FIELD_SECURITY_TYPE { get; set; }
    public String EDMS_FIELD_DOCUMENT_CONTENT { get; set; }
    public String DocumentCategory { get; set; }
    public String ExecutorName { get; set; }
    public String ExecutorReport { get; set; }
    public String FinishDate { get; set; }
    public String PlanFinishDate { get; set; }
    public String AdvancedDateOfExecution { get; set; }
    public String TaskContent { get; set; }
    public String GrounndsForRemovalRfomControl { get; set; }
    public String TextOfResolution { get; set; }
    public String ResolutionExecutors { get; set; }
    public String OutGoingNumber { get; set; }
    public String OutGoingDateSend { get; set; }
    public String OutGoingTo { get; set; }
    public String DeliveryType { get; set;  }
  }
}
