/*
 * Makes a route template by copying an existing route into a container property of a parent
 * object. The copy runs inside an events marker carrying the configured context name, within a
 * transaction opened only when none exists. Event args carry the parent, container, source route
 * and a list of excluded tags into OnBeforeTemplateCreate. After copying, they also carry the new
 * template OID into OnAfterTemplateCreate.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.Events;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ApplicationServer.VersionControl;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes
{
	internal class TemplateCreator
	{
		private ISession _Session;
		/// <summary>
		/// Tags built from raw numbers, used only in the exclusion list below.
		/// </summary>
		private DS.TPropertyTag _ReportDateTag = PropertyTag.FromUInt32(0x50A50040);
		private DS.TPropertyTag _SubjectTag = PropertyTag.FromUInt32(0x0037001E);
		private DS.TPropertyTag _NotificationContentsTag = PropertyTag.FromUInt32(0x50AF001E);
		private DS.TPropertyTag _AssistantReviewDateTag = PropertyTag.FromUInt32(0x72A40040);
		private DS.TPropertyTag _AssistantDeliveredToTag = PropertyTag.FromUInt32(0x73A50040);
		/// <summary>
		/// Name passed to CreateEventsMarker for every template creation.
		/// </summary>
		private string _ContextNameForEventsMarker;
		private IRouteManagerEventsNotificatable2 _EventConcentrator;

		public TemplateCreator(ISession session, IRouteManagerEventsNotificatable2 eventConcentrator, string contextNameForEventsMarker)
		{
			_Session = session ?? throw new ArgumentNullException("session");
			_EventConcentrator = eventConcentrator ?? throw new ArgumentNullException("eventConcentrator");
			// An empty name is rejected too, with the same exception type as null.
			if (string.IsNullOrEmpty(contextNameForEventsMarker))
				throw new ArgumentNullException("contextNameForEventsMarker");
			_ContextNameForEventsMarker = contextNameForEventsMarker;
		}

		/// <summary>
		/// Returns the new template OID; both OIDs must differ from OID.Unspecified.
		/// </summary>
		public DS.OID CreateTemplateFromExistingRoute(DS.OID parentObjectOID, DS.TPropertyTag containerTag, DS.OID existingRouteOID)
		{
			if (OID.Equals(parentObjectOID, OID.Unspecified))
				throw new ArgumentException("parentObjectOID");
			if (OID.Equals(existingRouteOID, OID.Unspecified))
				throw new ArgumentException("existingRouteOID");

			// Only a container tag whose type, with flags removed, equals 0x0F00 is accepted.
			if (PropertyTag.TypeRemoveFlags(containerTag.Type) != 0x0F00)
				throw new ArgumentException("containerTag");

			using (_Session.EventsManager.CreateEventsMarker(new string[] { _ContextNameForEventsMarker }))
			{
				// trans is null when a transaction already exists; committing is then left to the
				// outer transaction's owner.
				using (ITransaction trans = _Session.TransactionManager.BeginTransactionIfNotExist())
				{
					TemplateCreateEventArgs args = new TemplateCreateEventArgs(_Session);
					args.ParentObjectOID = parentObjectOID;
					args.ContainerTag = containerTag;
					args.ExistingRouteOID = existingRouteOID;

					//добавляем для исключения из копирования категории тэгов
					args.AddExcludedTags(
						Routes.Schema.Route.Attributes.Author.Tag,
						Routes.Schema.Route.Attributes.FinishDate.Tag,
						Routes.Schema.Route.Attributes.LinkedDocument.Tag,
						Routes.Schema.Route.Attributes.NextRoutes.Tag,
						Routes.Schema.Route.Attributes.StartDate.Tag,
						Routes.Schema.Route.Attributes.RoutePoints.Tag,

						Routes.Schema.RoutePoint.Attributes.Active.Tag,
						Routes.Schema.RoutePoint.Attributes.Author.Tag,
						Routes.Schema.RoutePoint.Attributes.FinishDate.Tag,
						Routes.Schema.RoutePoint.Attributes.LinkedDocument.Tag,
						Routes.Schema.RoutePoint.Attributes.StartDate.Tag,
						Routes.Schema.RoutePoint.Attributes.NextRoutePoints.Tag,
						Routes.Schema.RoutePoint.Attributes.Route.Tag,
						Routes.Schema.RoutePoint.Attributes.CoordinationResult.Tag,

						Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectReaded,

						_ReportDateTag,
						_SubjectTag,
						_NotificationContentsTag,
						_AssistantDeliveredToTag,
						_AssistantReviewDateTag,
						Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.ObjectWithDigitalSignatures.Attributes.DigitalSignatures.Tag
						);

					// Handlers receive the args, including the exclusion list, before RouteCopy3
					// runs.
					_EventConcentrator.OnBeforeTemplateCreate(args);

					RouteCopy3 copy = new RouteCopy3(_Session.ObjectDataManager, _Session.TransactionManager);
					// TemplateOID is stored on args so the after-handlers can read it.
					args.TemplateOID = copy.CopyRouteObject(parentObjectOID, containerTag, existingRouteOID);

					_EventConcentrator.OnAfterTemplateCreate(args);

					// Commit is reached only when copying and both events succeed.
					if (trans != null)
						trans.Commit();

					return args.TemplateOID;
				}
			}
		}

	}
}
