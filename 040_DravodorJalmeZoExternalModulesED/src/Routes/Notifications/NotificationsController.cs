/*
 * Builds a notification for a route point whose report date changed. It reads eight point
 * properties in one call. It then checks that the closed-notification flag is true and that the
 * five values it unpacks have the expected value types, and passes them to the injected
 * notification creator. Any failed check makes the method return quietly, with nothing created and
 * nothing thrown.
 */
using DS;

using Dravodor.JalmeZo.ExternalModules.BusinessLogic;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Events;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;

using Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema;

using Dravodor.JalmeZo.ApplicationServer;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Utilities.Events;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Notifications
{
	internal class NotificationsController
	{
		#region Constants

		/// <summary> Тип значения свойства: логическое </summary>
		private const int _BooleanValueType = 11;

		/// <summary> Тип значения свойства: строка </summary>
		private const int _StringValueType = 30;

		/// <summary> Тип значения свойства: идентификатор объекта </summary>
		private const int _OidValueType = 3840;

		#endregion


		#region Class Fields

		private IObjectDataManager _Obj;
		private INotificationCreator _NotificationCreator;

		#endregion


		/// <summary>
		/// Both dependencies are required; a null argument throws at construction, so the handler
		/// never meets a null field.
		/// </summary>
		public NotificationsController(JalmeZo.ApplicationServer.ObjectDataManagment.IObjectDataManager obj, INotificationCreator notificationCreator)
		{
			_Obj = obj ?? throw new System.ArgumentNullException(nameof(obj));
			_NotificationCreator = notificationCreator ?? throw new System.ArgumentNullException(nameof(notificationCreator));
		}


		public void OnBasicPointModifiedReportDate(OID pointOID)
		{
			ObjectProperty[] pointProps = _Obj.GetProperties(pointOID, new TPropertyTag[]{
												EDMS.Schema.PropertyTags.EDMS_Routes_BasePoint.PointClosedNotification,
												BusinessLogic.Routes.Schema.RoutePoint.Attributes.Route.Tag,
												BusinessLogic.Routes.Schema.RoutePoint.Attributes.Author.Tag,
												BusinessLogic.Routes.Schema.RoutePoint.Attributes.Executor.Tag,
												EDMS.Schema.PropertyTags.EDMS_Routes_ExecutionPoint.EDMS_FIELD_EXECUTOR_REPORT,
												BusinessLogic.Routes.Schema.RoutePoint.Attributes.LinkedDocument.Tag,
												EDMS.Schema.PropertyTags.EDMS_Routes_BasePoint.NotificationMode,
												BusinessLogic.Routes.Schema.RoutePoint.Attributes.CoordinationResult.Tag});


			// The reply is indexed by position below, so anything other than exactly eight entries
			// makes the call do nothing.
			if (pointProps == null || pointProps.Length != 8)
				return;

			// The flag must be a true boolean; a point whose closed-notification flag was reset to
			// false gets no notification.
			if (pointProps[0].Value.Discriminator != _BooleanValueType)
				return;

			if (!pointProps[0].Value.GetbVal())
				return;


			// Only the five values unpacked below are type-checked; the notification mode and
			// coordination result are passed on as whole properties unchecked.
			if (pointProps[1].Value.Discriminator != _OidValueType
				|| pointProps[2].Value.Discriminator != _OidValueType
				|| pointProps[3].Value.Discriminator != _OidValueType
				|| pointProps[4].Value.Discriminator != _StringValueType
				|| pointProps[5].Value.Discriminator != _OidValueType)
				return;



			// Arguments follow the creator's order, not the read order: route, linked document,
			// executor, author, report text, then the raw mode and result properties.
			_NotificationCreator.CreateNotification(
				pointProps[1].Value.GetoidVal(),
				pointProps[5].Value.GetoidVal(),
				pointProps[3].Value.GetoidVal(),
				pointProps[2].Value.GetoidVal(),
				pointProps[4].Value.GetstrVal(),
				pointProps[6],
				pointProps[7]);
		}
	}
}
