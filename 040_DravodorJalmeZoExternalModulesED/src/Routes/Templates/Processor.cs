/*
 * Handles the route manager event raised before a route template is created. It first marks
 * execution-specific task and resolution attributes as excluded from the template. It then reads
 * the route's points, keeps those that are tasks or resolutions, and fetches two date attributes
 * for each one. The gap between those dates is stored as serialized date-correction descriptors in
 * each point's DateCorrections property. Each descriptor is tagged with the route event it applies
 * to, and all these properties are written in one batch.
 */
using System;
using System.Collections.Generic;
using DS;

using BL = Dravodor.JalmeZo.ExternalModules.BusinessLogic;
using BLS = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;

using FDAppServer = Dravodor.JalmeZo.ApplicationServer;

using Schema = Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema;

using EDMSSchema = Dravodor.JalmeZo.ExternalModules.EDMS.Schema;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;

using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
using RouteSchema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;

using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

using Dravodor.JalmeZo.ExternalModules.EDMS.Routes;

using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;

using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema;
using Res = Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Templates;

using Dravodor.JalmeZo.ExternalModules.EDMS.Components.Routes;

using Dravodor.JalmeZo.ApplicationServer.Utilities;
using OID = DS.OID;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.Templates
{
	/// <summary>
	/// Обработчик событий route-менеджера в части шаблонов
	/// </summary>
	/// <remarks>
	/// Localizable
	/// </remarks>
	internal class Processor : BaseRouteEventsReciever
	{
		public Processor(ISession session)
			: base(session, RouteManagerEventType.OnBeforeTemplateCreate, "Templates.Processor", TraceSources.Main.Instance)
		{
		}

		protected override void _OnBeforeTemplateCreate(TemplateCreateEventArgs templateCreateArgs)
		{
			// These tags are passed as exclusions for the new template. The creation and deadline
			// dates among them are kept below as relative offsets instead of absolute values.
			templateCreateArgs.AddExcludedTags(RouteSchema.RoutePoint.Attributes.ExecutorExaminationDate.Tag,//Время ознакомления

				EDMSSchema.PropertyTags.CA_Task.EDMS_FIELD_DATE_FINISH_DEADLINE,
				EDMSSchema.PropertyTags.CA_Task.EDMS_FIELD_DATE_FINISH_DEADLINE_REAL,
				EDMSSchema.PropertyTags.CA_Task.EDMS_FIELD_EXECUTOR_REPORT,
				EDMSSchema.PropertyTags.CA_Task.EDMS_FIELD_LINKED_DOCUMENT,
				EDMSSchema.PropertyTags.CA_Task.EDMS_FIELD_LINKED_DOCUMENTS,
				EDMSSchema.PropertyTags.CA_Task.EDMS_FIELD_MARK,
				EDMSSchema.PropertyTags.CA_Task.EDMS_FIELD_NOTE,
				EDMSSchema.PropertyTags.CA_Task.EDMS_FIELD_DATE_CREATION,
				EDMSSchema.PropertyTags.CA_Task.EDMS_FIELD_PREVIOUS_TASKS,
				EDMSSchema.Resolution.Attributes.EDMS_FIELD_DATE_CREATION.Tag);

			IObjectDataManager objMan = templateCreateArgs.Session.ObjectDataManager;


			// ---
			// времена создания и дедлайна в задачах и резолюциях
			ObjectProperty[] pointProp = objMan.GetProperties(templateCreateArgs.ExistingRouteOID, RouteSchema.Route.Attributes.RoutePoints.Tag);
            // If the first returned property is not of the points-list type, the template gets no
            // date corrections.
            if (pointProp == null || pointProp[0].PropertyTag.Type != RouteSchema.Route.Attributes.RoutePoints.Tag.Type)
				return;

			OID[] ptsOIDs = pointProp[0].Value.GetMVoidVal();

			// Each point is listed twice, so that a single AreObjectsBelongToCategories call
			// checks both categories. The first half is paired with the task category and the
			// second half with the resolution category. For example, points [A,B] give objects
			// [A,B,A,B] and categories [Task,Task,Resolution,Resolution].
			OID[] objsOIDs = new OID[ptsOIDs.Length * 2];
			OID[] catIDs = new OID[ptsOIDs.Length * 2];

			for (int n = 0; n < ptsOIDs.Length; n++)
			{
				objsOIDs[n] = objsOIDs[ptsOIDs.Length + n] = ptsOIDs[n];

				catIDs[n] = CA_Task.CategoryId;
				catIDs[ptsOIDs.Length + n] = EDMSSchema.Resolution.Category.OID;
			}

			bool[] res = objMan.CategoriesManager.AreObjectsBelongToCategories(objsOIDs, catIDs, true); // этой проверки хватит, т.к. точка потока это объект этой категории

			List<OID> regardingTasksOIDs = new List<OID>();
			List<OID> regardingResolutionsOIDs = new List<OID>();

			for (int n = 0; n < res.Length; n++)
			{
				if (res[n])
				{
					// An index below the point count comes from the task half. With two points,
					// res[3] being true means point B is a resolution. A point that matches both
					// categories ends up in both lists.
					if (n < ptsOIDs.Length)
						// задача
						regardingTasksOIDs.Add(objsOIDs[n]);
					else
						// резолюция
						regardingResolutionsOIDs.Add(objsOIDs[n]);
				}
			}

			if (regardingTasksOIDs.Count == 0 && regardingResolutionsOIDs.Count == 0)
				// нет точек задачи или резолюции
				return;


			// -
			OID[] props_oids = new OID[regardingTasksOIDs.Count + regardingResolutionsOIDs.Count];
			// A jagged tag array lets tasks and resolutions request different tags in one
			// GetProperties call. Tasks fill indexes 0 to taskCount-1, and resolutions follow.
			TPropertyTag[][] props_tags = new TPropertyTag[regardingTasksOIDs.Count + regardingResolutionsOIDs.Count][];

			// tasks
			int iter = 0;
			for (; iter < regardingTasksOIDs.Count; iter++)
			{
				props_oids[iter] = regardingTasksOIDs[iter];
				// Positions 0 and 1 must hold the source and destination dates, because
				// _CreateCorrectionDescriptor reads them by index.
				props_tags[iter] = new TPropertyTag[] { EDMSSchema.PropertyTags.CA_Task.EDMS_FIELD_DATE_CREATION, EDMSSchema.PropertyTags.CA_Task.EDMS_FIELD_DATE_FINISH_DEADLINE, RouteSchema.RoutePoint.Attributes.EstimatedFinishDate.Tag };
			}

			// resolutions
			for (; iter < regardingTasksOIDs.Count + regardingResolutionsOIDs.Count; iter++)
			{
				// Subtracting the task count maps iter back into the resolution list. With three
				// tasks, iter 3 reads resolution 0.
				props_oids[iter] = regardingResolutionsOIDs[iter - regardingTasksOIDs.Count];
                props_tags[iter] = new TPropertyTag[] { FDAppServer.ObjectDataManagment.Schema.PropertyTags.ObjectCreationTime, EDMSSchema.Resolution.Attributes.EDMS_FIELD_DATE_CREATION.Tag };
			}

			// Rows come back in props_oids order, so row n is a task while n is below the task
			// count, and a resolution after that.
			ObjectProperty[][] props_values = objMan.GetProperties(props_oids, props_tags);

			// Property writes for each object are collected here and sent together by
			// SetProperties.
			using (ObjectPropertiesHolder oph = new ObjectPropertiesHolder(templateCreateArgs.Session))
			{
				// tasks
				for (int n = 0; n < regardingTasksOIDs.Count; n++)
				{
					if (props_values[n] == null) continue;

					// Points whose two dates came back with unexpected tag types are skipped, so
					// the file-time reads below only see the requested date values.
					if (props_values[n][0].PropertyTag.Type != EDMSSchema.PropertyTags.CA_Task.EDMS_FIELD_DATE_CREATION.Type
							|| props_values[n][1].PropertyTag.Type != EDMSSchema.PropertyTags.CA_Task.EDMS_FIELD_DATE_FINISH_DEADLINE.Type)
						continue;


					DateTimeCorrectionInfoHolder corrInfo = new DateTimeCorrectionInfoHolder();

					// Records the offset from creation to deadline under OnAfterRouteCreated and
					// returns it. The next descriptor reuses that same offset, measured from the
					// point's StartDate, under OnAfterPointsStarted.
					TimeSpan timeSpan = _CreateCorrectionDescriptor(corrInfo, regardingTasksOIDs[n], props_values[n], RouteManagerEventType.OnAfterRouteCreated);

					DateTimeCorrectionDescriptor corrDesc = new DateTimeCorrectionDescriptor
					{
						SrcTag = RouteSchema.RoutePoint.Attributes.StartDate.Tag,
						DstTag = EDMSSchema.PropertyTags.CA_Task.EDMS_FIELD_DATE_FINISH_DEADLINE,
						TimeSpan = timeSpan,
						Context = RouteManagerEventType.OnAfterPointsStarted
					};

					corrInfo.AddValue(corrDesc);

					// Each task stores one serialized holder containing both descriptors.
					oph.AddProperties(regardingTasksOIDs[n], new ObjectProperty[1] { ObjectPropertyBuilder.Create(corrInfo.Serialize(), EDMSSchema.PropertyTags.EDMS_Routes_BasePoint.DateCorrections) });
				}

				// resolutions
				for (int n = regardingTasksOIDs.Count; n < regardingTasksOIDs.Count + regardingResolutionsOIDs.Count; n++)
				{
					if (props_values[n] == null)
						continue;

                    if (props_values[n][0].PropertyTag.Type != FDAppServer.ObjectDataManagment.Schema.PropertyTags.ObjectCreationTime.Type
                            || props_values[n][1].PropertyTag.Type != EDMSSchema.PropertyTags.CA_Task.EDMS_FIELD_DATE_CREATION.Type)
						continue;


					DateTimeCorrectionInfoHolder corrInfo = new DateTimeCorrectionInfoHolder();
					// A resolution gets a single descriptor, from object creation time to its
					// creation-date attribute. The returned offset is not needed here.
					_CreateCorrectionDescriptor(corrInfo, regardingResolutionsOIDs[n - regardingTasksOIDs.Count], props_values[n], RouteManagerEventType.OnAfterRouteCreated);

					oph.AddProperties(regardingResolutionsOIDs[n - regardingTasksOIDs.Count], new ObjectProperty[1] { ObjectPropertyBuilder.Create(corrInfo.Serialize(), EDMSSchema.PropertyTags.EDMS_Routes_BasePoint.DateCorrections) });
				}


				// ---
				if (oph.OIDsToProps.Count != 0)
				{
					// The batch write happens only when at least one point produced corrections.
					oph.SetProperties();
				}
			}
		}

		private TimeSpan _CreateCorrectionDescriptor(DateTimeCorrectionInfoHolder correctionHolder, OID oid, ObjectProperty[] props, RouteManagerEventType context)
		{
			// Both values are read as Windows file times and converted to local time before
			// subtracting. Creation on Monday 09:00 and a deadline on Wednesday 18:00 give an
			// offset of 2 days 9 hours. The offset is negative if the destination date is earlier.
			DateTime srcDateTime = DateTime.FromFileTime(props[0].Value.GettVal()).ToLocalTime();
			TimeSpan timeSpan = DateTime.FromFileTime(props[1].Value.GettVal()).ToLocalTime() - srcDateTime;

			DateTimeCorrectionDescriptor corrDesc = new DateTimeCorrectionDescriptor();

			// The tags are taken from the returned properties rather than from the request, so the
			// descriptor names exactly the tags that were read.
			corrDesc.SrcTag = props[0].PropertyTag;
			corrDesc.DstTag = props[1].PropertyTag;
			corrDesc.TimeSpan = timeSpan;
            corrDesc.Context = context;

			correctionHolder.AddValue(corrDesc);

			// Returned so that the task path can build its start-date-based descriptor with the
			// same offset.
			return timeSpan;
		}
	}
}
