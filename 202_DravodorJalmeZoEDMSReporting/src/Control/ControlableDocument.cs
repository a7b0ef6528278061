/*
 * Holds one row of control-report data as plain strings, grouped into common authors,
 * incoming-letter fields, task execution data and outgoing-document data. Every property is a
 * string, so any date or number is kept as text and its formatting is left to whoever fills the
 * object. Nothing here checks or converts values, and every property is null until assigned.
 */
namespace Dravodor.JalmeZo.EDMS.Reporting.Control
{
	/// <summary>
	/// Declared without an access modifier, so the class is internal to its assembly.
	/// </summary>
	class ControlableDocument
	{
		#region Common

		public string TaskAuthor { get; set; }
		public string ReslutionAuthor { get; set; }

		#endregion

		#region Incoming letter

		/// <summary>
		/// Properties in this region keep upper-case field-style names rather than C# naming.
		/// Renaming one changes the member name that any code reading it by name sees.
		/// </summary>
		public string EDMS_FIELD_KORRESPONDENT { get; set; }
		public string PR_REGNUMBER { get; set; }
		public string EDMS_FIELD_DATE_CREATION { get; set; }
        public string PR_REGNUMBER_SOURCE { get; set; }
        public string EDMS_FIELD_CREATION_DATE_SOURCE { get; set; }
		public string EDMS_FIELD_TO_NUMBER { get; set; }
		public string EDMS_FIELD_COMPOSITION { get; set; }
		public string EDMS_FIELD_CONTROL { get; set; }
		public string EDMS_FIELD_INCOMING_TYPE { get; set; }
		public string EDMS_FIELD_SECURITY_TYPE { get; set; }

        public string EDMS_FIELD_DOCUMENT_CONTENT { get; set; }


		#endregion

		#region Task

        /// <summary>
        /// Task dates in this region are strings, unlike the DateTime task dates of
        /// ControlableTask.
        /// </summary>
        public string ExecutorName { get; set; }
        public string ExecutorReport { get; set; }

        public string DocumentCategory { get; set; }
        public string TaskContent { get; set; }

        public string FinishDate { get; set; }
        public string PlanFinishDate { get; set; }
        public string AdvancedDateOfExecution { get; set; }
        public string GrounndsForRemovalRfomControl { get; set; }

        public string TextOfResolution { get; set; }
        public string ResolutionExecutors { get; set; }

		#endregion

        #region OutgoingDocument

        public string OutGoingNumber { get; set; }
        public string OutGoingDateSend { get; set; }
        public string OutGoingTo { get; set; }
		public string DeliveryType { get; set; }

		#endregion
    }
}
