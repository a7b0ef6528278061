/*
 * Extends the web route point helper for resolution points, which fan out into one next route
 * point per executor. UpdateControlsState first runs the base refresh. It then caches the point's
 * content, the distinct executors of its next points and their latest estimated finish date.
 * UpdatePoints compares against that cache, so the refresh must run before it. CreatePoints,
 * UpdatePoints and RemovePoints add, edit and delete next points selected by executor.
 * UpdateAgrementInfo separately reads the approval points of the linked document and exposes a
 * full name for each executor, plus whether that executor's latest counted result was agreement.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using DS;

using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Coordination.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using static Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Approval;
using static Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Documents;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Routes;
using Dravodor.JalmeZo.ObjectModel.Data;

using JalmeZo.Web.Routes.Models.Route;
using JalmeZo.Web.Routes.Models.RoutePoint;

using ExecutionPointTags = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.EDMS_Routes_ExecutionPoint;
using OIDEqualityComparer = Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer;

namespace JalmeZo.Web.Routes.Models.Resolution
{
    public class ResolutionWebRoutePointHelper : WebRoutePointHelper
    {
        public ResolutionWebRoutePointHelper(IObjectHolder objectHolder)
            : base(objectHolder)
        {
        }

        public ResolutionWebRoutePointHelper(IJalmeZoSession jalmeZoSession, OID routePointOID)
            : base(jalmeZoSession, routePointOID)
        {
        }

        /// <summary>
        /// Overrides the base refresh so that every control state update also recomputes Content,
        /// ExecutorsOIDs and ExecutionDate.
        /// </summary>
        public override void UpdateControlsState()
        {
            base.UpdateControlsState();

            UpdateResolutionControlsState();
        }

        public void UpdateResolutionControlsState()
        {
            // A missing content attribute yields an empty string, never null.
            if (RoutePointObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.Content.Tag].Exists)
                Content = RoutePointObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.Content.Tag].StringValue;
            else
                Content = String.Empty;

            // The OID comparer makes the set drop repeated executors, so two next points assigned
            // to the same user give one entry.
            HashSet<OID> executorsOIDs = new HashSet<OID>(OIDEqualityComparer.Instance);
            // Starts at DateTime.MinValue and only grows; if no next point has a finish date, it
            // stays at MinValue.
            var executionDate = DateTime.MinValue;
            // Next points without an executor are skipped entirely, so their finish dates do not
            // count either.
            using (var objectContainer = RoutePointObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.NextRoutePoints.Tag].OpenChildrenObjectsContainer())
                foreach (var objectHolder in objectContainer.QueryObjects(0, false))
                    if (objectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.Executor.Tag].Exists)
                    {
                        executorsOIDs.Add(objectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.Executor.Tag].OID);

                        if (objectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.EstimatedFinishDate.Tag].Exists)
                        {
                            var nextExecutionDate = objectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.EstimatedFinishDate.Tag].DateValue;
                            // Keeps the latest date: next points due on the 3rd and the 10th leave
                            // ExecutionDate at the 10th.
                            if (executionDate < nextExecutionDate)
                                executionDate = nextExecutionDate;
                        }
                    }

            // A HashSet has no defined enumeration order, so ExecutorsOIDs has no guaranteed
            // order.
            ExecutorsOIDs = executorsOIDs.ToArray();
            ExecutionDate = executionDate;
        }

        /// <summary>
        /// Cached by UpdateResolutionControlsState; UpdatePoints compares against it to detect
        /// changed content.
        /// </summary>
        public string Content { get; private set; }

        public OID[] ExecutorsOIDs { get; private set; }

        /// <summary>
        /// Latest estimated finish date among next points that have an executor; DateTime.MinValue
        /// when there are none.
        /// </summary>
        public DateTime ExecutionDate { get; private set; }

        /// <summary>
        /// When no approval result is found, AgreementExecutors and AgreementExecutorsPosition are
        /// left untouched, so they keep their previous values, which stay null until a first
        /// successful call.
        /// </summary>
        public void UpdateAgrementInfo()
        {
            OID[] agreementPointOIDs = _GetDocuemntApprovalPointOIDs();
            var executors = _FindExecutors(agreementPointOIDs);
            if (executors == null || executors.Count == 0)
            {
                return;
            }

            var executorsOIDs = new List<OID>();
            var executorsPositions = new List<bool>();
            foreach (var pair in executors)
            {
                executorsOIDs.Add(pair.Key);
                executorsPositions.Add(pair.Value);
            }

            // Names are matched to OIDs by index, so this relies on GetUserInfos returning one
            // entry per requested OID, in the same order.
            UserInfo[] userInfos = RoutePointObjectHolder.Session.AccessControlManager.UserManagment.GetUserInfos(executorsOIDs.ToArray());

            var executorsNames = new List<string>();
            for (var i = 0; i < executorsOIDs.Count; i++)
                executorsNames.Add(userInfos[i].FullName);

            AgreementExecutors = executorsNames.ToArray();
            // Parallel to AgreementExecutors: entry i is true when executor i's latest counted
            // result was agreement.
            AgreementExecutorsPosition = executorsPositions.ToArray();
        }

        /// <summary>
        /// Returns null when there are no approval points, or when the property read does not
        /// return one row per point. Otherwise it maps each executor to whether their most recent
        /// counted result was agreement; the map can be empty.
        /// </summary>
        private Dictionary<OID, bool> _FindExecutors(OID[] approvalPointOIDs)
        {
            if (approvalPointOIDs == null || approvalPointOIDs.Length == 0)
            {
                return null;
            }

            // Reads the executor, coordination result and report date for every point in one call;
            // the indexes 0, 1 and 2 below assume the values come back in this tag order.
            IPropertyValueHolder[][] executorsProperties = RoutePointObjectHolder.Session.GetObjectsProperties(approvalPointOIDs,
                new TPropertyTag[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.Executor.Tag, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.CoordinationResult.Tag, ExecutionPointTags.EDMS_FIELD_REPORT_DATE });
            if (executorsProperties == null || executorsProperties.Length != approvalPointOIDs.Length)
            {
                return null;
            }

            var executorsAgreements = new Dictionary<OID, bool>(OIDEqualityComparer.Instance);

            var executorsAgreingDates = new Dictionary<OID, DateTime>(OIDEqualityComparer.Instance);

            for (var i = 0; i < approvalPointOIDs.Length; i++)
            {
                // A point missing any of the three values is ignored.
                if (executorsProperties[i].Length == 3
                    && executorsProperties[i][0].Exists && executorsProperties[i][1].Exists && executorsProperties[i][2].Exists)
                {
                    var executorOID = executorsProperties[i][0].Property.GetoidVal();
                    var result = executorsProperties[i][1].Property.GetoidVal();
                    // The report date is stored as a Windows file time.
                    var date = DateTime.FromFileTime(executorsProperties[i][2].Property.GettVal());

                    // A result where the executor was taken off the concordance is dropped before
                    // the date check, so it never replaces an earlier result.
                    if (result.IsEquals(Result.TakenOffFromConcordanceOID))
                    {
                        continue;
                    }

                    var agreed = result.IsEquals(Result.AgreeOID);

                    DateTime lastAgreingDate;
                    bool hasValue = executorsAgreingDates.TryGetValue(executorOID, out lastAgreingDate);
                    // For each executor the latest report date wins, and on equal dates the later
                    // point in the array wins. For example, agreed on the 1st and then disagreed
                    // on the 5th gives false.
                    if (hasValue == false || lastAgreingDate <= date)
                    {
                        executorsAgreingDates[executorOID] = date;
                        executorsAgreements[executorOID] = agreed;
                    }
                }
            }

            return executorsAgreements;
        }

        /// <summary>
        /// Returns null when the point has no linked document or the document has no execution
        /// points. Otherwise it returns the distinct execution points of that document whose
        /// category is, or inherits from, the approval category.
        /// </summary>
        private OID[] _GetDocuemntApprovalPointOIDs()
        {
            if (RoutePointObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.LinkedDocument.Tag].Exists == false)
            {
                return null;
            }

            using (var linkedDocumentObject = RoutePointObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.LinkedDocument.Tag].OpenObject())
            {
                if (linkedDocumentObject[Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_IncomingLetter.EDMS_FIELD_DOCUMENT_EXECUTION].Exists == false)
                {
                    return null;
                }

                var routePointOIDs = linkedDocumentObject[Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_IncomingLetter.EDMS_FIELD_DOCUMENT_EXECUTION].OIDs;
                var categoriesOids = RoutePointObjectHolder.Session.CategoriesManager.GetObjectsCategoryOIDs(routePointOIDs);
                // The target list repeats the approval category OID once per point, so belongs[i]
                // answers the check for routePointOIDs[i].
                var belongs = RoutePointObjectHolder.Session.CategoriesManager.IsOrInheritedFrom(categoriesOids, categoriesOids.Select(item => EDMS_Approval.Category.OID).ToArray());

                var agreementRoutePointOIDsSet = new HashSet<OID>(OIDEqualityComparer.Instance);

                for (var i = 0; i < routePointOIDs.Length; i++)
                    if (belongs[i])
                        agreementRoutePointOIDsSet.Add(routePointOIDs[i]);
                return agreementRoutePointOIDsSet.ToArray();
            }
        }

        /// <summary>
        /// Filled by UpdateAgrementInfo with one full name per executor who has a counted approval
        /// result.
        /// </summary>
        public string[] AgreementExecutors { get; private set; }

        public bool[] AgreementExecutorsPosition { get; private set; }

        /// <summary>
        /// Writes only what changed against the cached Content and ExecutionDate, to every next
        /// point whose executor is in the list. It returns without writing when the list is empty,
        /// nothing changed, or no next point matches.
        /// </summary>
        internal void UpdatePoints(OID[] executorsOIDs, string content, DateTime executionDate)
        {
            if (executorsOIDs == null || executorsOIDs.Length == 0)
            {
                return;
            }

            List<ObjectProperty> objectProperties = new List<ObjectProperty>();
            // Ordinal comparison, so any difference in case or characters counts as a change.
            if (String.CompareOrdinal(content, Content) != 0)
            {
                objectProperties.Add(ObjectPropertyBuilder.Create(content, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.Content.Tag));
            }

            if (executionDate != ExecutionDate)
            {
                // One date is written to all selected points, even if they had different finish
                // dates before.
                objectProperties.Add(ObjectPropertyBuilder.Create(executionDate, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.EstimatedFinishDate.Tag));
            }

            if (objectProperties.Count == 0)
            {
                return;
            }

            OID[] pointsOIDs = _GetPointsOIDs(executorsOIDs);
            if (pointsOIDs == null || pointsOIDs.Length == 0)
            {
                return;
            }

            this.RoutePointObjectHolder.Session.ObjectDataManager.SetProperties(pointsOIDs, objectProperties.ToArray());
        }

        /// <summary>
        /// Collects the ids of next points whose executor is in the given set. An executor with
        /// several next points contributes all of them, and each point is listed once.
        /// </summary>
        private OID[] _GetPointsOIDs(OID[] executorsOIDs)
        {
            if (executorsOIDs == null || executorsOIDs.Length == 0)
            {
                return null;
            }

            HashSet<OID> executorsOIDsSet = new HashSet<OID>(executorsOIDs, OIDEqualityComparer.Instance);
            HashSet<OID> pointsOIDsSet = new HashSet<OID>(OIDEqualityComparer.Instance);
            using (var objectContainer = RoutePointObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.NextRoutePoints.Tag].OpenChildrenObjectsContainer())
                foreach (var objectHolder in objectContainer.QueryObjects(0, false))
                    if (objectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.Executor.Tag].Exists
                        && executorsOIDsSet.Contains(objectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.Executor.Tag].OID))
                    {
                        pointsOIDsSet.Add(objectHolder.Id);
                    }

            return pointsOIDsSet.ToArray();
        }

        /// <summary>
        /// Creates one next point per given OID with no deduplication, so a repeated OID yields two
        /// points. Each point is saved on its own, then the route is saved, and only then are the
        /// new ids added to NextRoutePoints and this point saved.
        /// </summary>
        internal void CreatePoints(OID[] executorsOIDs, string content, DateTime executionDate)
        {
            if (executorsOIDs == null || executorsOIDs.Length == 0)
            {
                return;
            }

            OID pointTypeOID;
            ICategoryDescriptionHolder pointCategory;
            // Type and category are copied from an existing next point, so new points match
            // earlier ones.
            _GetFirstNextPointType(out pointTypeOID, out pointCategory);

            var attributeDescriptionHolder = _RoutePointHolder.RouteObject.Category[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Route.Attributes.RoutePoints.Tag];
            if (attributeDescriptionHolder == null)
            {
                // Returns before creating anything when the route category has no route points
                // attribute.
                return;
            }

            List<OID> pointsOIDs = new List<OID>();
            foreach (var executorOID in executorsOIDs)
            {
                using (IObjectHolder routePoint = _RoutePointHolder.RouteObject.CreateObject(attributeDescriptionHolder, pointCategory))
                {
                    routePoint[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.Route.Tag].OID = _RoutePointHolder.RouteObject.Id;
                    // The author is the user the session acts as.
                    routePoint[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.Author.Tag].OID = routePoint.Session.ActAsUserOID;
                    routePoint[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.Executor.Tag].OID = executorOID;
                    routePoint[ExecutionPointTags.EDMS_FIELD_DOC_TYPE].OID = pointTypeOID;
                    routePoint[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.EstimatedFinishDate.Tag].DateValue = executionDate;
                    routePoint[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.Content.Tag].StringValue = content;
                    // Called after the fields are set and before SaveChanges, so whatever it fills
                    // is saved with the point.
                    WebRouteManager.FillRoutePointExecutor(routePoint, executorOID);
                    routePoint.SaveChanges();

                    pointsOIDs.Add(routePoint.Id);
                }
            }

            _RoutePointHolder.RouteObject.SaveChanges();

            RoutePointObjectHolder.AddObjects(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.NextRoutePoints.Tag, pointsOIDs.ToArray());
            RoutePointObjectHolder.SaveChanges();
        }

        /// <summary>
        /// Asks the container for one next point. When the result is not exactly one point, or that
        /// point lacks a document type, it falls back to the ExecutionAutoClose task type and the
        /// ExecutionAutoClosePoint category.
        /// </summary>
        private void _GetFirstNextPointType(out OID typeOID, out ICategoryDescriptionHolder pointCategory)
        {
            using (var container = RoutePointObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.NextRoutePoints.Tag].OpenChildrenObjectsContainer())
            {
                var nextPointObjects = container.QueryObjects(1, false);

                if (nextPointObjects == null || nextPointObjects.Length != 1 || nextPointObjects[0][Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_Task.EDMS_FIELD_DOC_TYPE].Exists == false)
                {
                    typeOID = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Documents.Task.TaskType.ExecutionAutoClose;
                    pointCategory = RoutePointObjectHolder.Session.CategoriesManager.GetCategories(new[] { Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Routes.ExecutionAutoClosePoint.Category.OID })[0];
                }
                else
                {
                    typeOID = nextPointObjects[0][Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CA_Task.EDMS_FIELD_DOC_TYPE].OID;
                    pointCategory = nextPointObjects[0].Category;
                }
            }
        }

        /// <summary>
        /// Deletes every next point assigned to any of the given executors; null or empty input, or
        /// no match, deletes nothing.
        /// </summary>
        internal void RemovePoints(OID[] executorsOIDs)
        {
            var pointsOIDs = _GetPointsOIDs(executorsOIDs);
            if (pointsOIDs == null || pointsOIDs.Length == 0)
            {
                return;
            }

            RoutePointObjectHolder.Session.ObjectDataManager.DeleteObjects(pointsOIDs);
        }
    }
}
