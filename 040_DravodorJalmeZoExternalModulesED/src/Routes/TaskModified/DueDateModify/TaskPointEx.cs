/*
 * Extends the route-task reader with three more tags and turns the reply into two facts. A
 * returned real finish-deadline tag marks the task closed, and a returned examination date marks
 * it examined. Each getter calls the inherited _Load before returning its field.
 */
using System;
using DS;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Notifications.ReadByUser;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.TaskModified.DueDateModify
{
	internal class TaskPointEx : Notifications.ReadByUser.TaskPoint
	{
		/// <summary>
		/// Order matters: the result handler reads index 1 as the real finish deadline and index 2
		/// as the examination date.
		/// </summary>
		protected static readonly TPropertyTag[] _TAGS_FOR_GETPROPS_EX =
			new TPropertyTag[]
			{
				BusinessLogic.Routes.Schema.RoutePoint.Attributes.Executor.Tag,
				EDMS.Schema.PropertyTags.CA_Task.EDMS_FIELD_DATE_FINISH_DEADLINE_REAL,
				BusinessLogic.Routes.Schema.RoutePoint.Attributes.ExecutorExaminationDate.Tag
			};


		public TaskPointEx(IObjectDataManager obj, OID taskID) : base(obj, taskID)
		{
		}

		protected override TPropertyTag[] _PropertyTags
		{
			get
			{
				return _TAGS_FOR_GETPROPS_EX;
			}
		}

		private bool _IsClosed;
		private DateTime _ExaminationDate;

		protected override void _ProcessGetPropsResult(ObjectProperty[] props)
		{
			base._ProcessGetPropsResult(props);

			// The presence of the matching tag in the reply, not its value, marks the task closed;
			// otherwise the field stays false.
			if (props[1].PropertyTag.IsEquals(EDMS.Schema.PropertyTags.CA_Task.EDMS_FIELD_DATE_FINISH_DEADLINE_REAL))
				_IsClosed = true;

			if (props[2].PropertyTag.IsEquals(BusinessLogic.Routes.Schema.RoutePoint.Attributes.ExecutorExaminationDate.Tag))
				_ExaminationDate = DateTime.FromFileTime(props[2].Value.GettVal()).ToLocalTime();
		}

		public bool IsClosed { get { _Load(); return _IsClosed; } }
		public DateTime ExaminationDate { get { _Load(); return _ExaminationDate; } }
		/// <summary>
		/// With no examination date returned the field keeps DateTime.MinValue, which this property
		/// reads as not examined.
		/// </summary>
		public bool IsExamined { get { _Load(); return _ExaminationDate != DateTime.MinValue; } }
	}
}
