/*
 * Inserts approval points for a list of extra approvers into a document's route, next to an
 * existing point that asked for them. CreatePoints reads that point's content, date correction and
 * stage flag. It then builds a map from every route point to its next points with
 * _GetRouteNextPointsStruct and has the stages resolver number the route into stages. Inside one
 * transaction it has the point creator make one approval point per user. It then either hands the
 * new points to the stage adder to join the following stage, or splices them directly between the
 * requesting point and its current successors. The session and the three collaborators are fixed
 * at construction.
 */
#region Using directives

using System;
using System.Collections.Generic;

using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using BusinessLogic = Dravodor.JalmeZo.ExternalModules.BusinessLogic;
using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;
using Dravodor.TemplateLibrary;
using RoutePoint = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint;
using DS;

#endregion Using directives

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Routes.ApprovalAddOthers
{
	internal class ApprovalAddOthersManager :
		DisposableMarshalByRefObject,
		IApprovalAddOthersManager
	{
		#region IApprovalAddOthersManager members
		
		/// <exception cref="ArgumentNullException"><paramref name="userSession"/> == null</exception>
		/// <exception cref="ArgumentNullException"><paramref name="approvalPointCreator"/> == null</exception>
		/// <exception cref="ArgumentNullException"><paramref name="stagePointsAdd"/> == null</exception>
		public ApprovalAddOthersManager(ISession userSession, IApprovalPointCreator approvalPointCreator, IStagePointsAdd stagePointsAdd, IStagesResolver stagesResolver)
		{
			// All four collaborators are required, stagesResolver included, although the exception
			// doc comments above list only three of them.
			if (userSession == null)
				throw new ArgumentNullException("userSession");
            if (approvalPointCreator == null)
                throw new ArgumentNullException("approvalPointCreator");
            if (stagePointsAdd == null)
				throw new ArgumentNullException("stagePointsAdd");
            if (stagesResolver == null)
                throw new ArgumentNullException("stagesResolver");

            _UserSession = userSession;
			_ApprovalPointCreator = approvalPointCreator;
			_StagePointsAdd = stagePointsAdd;
            _StagesResolver = stagesResolver;
		}
		
		/// <exception cref="ObjectNotExists">approvalAddOthersPointID &#32;не существует</exception>
		public void CreatePoints(DS.OID documentID, DS.OID routeID, DS.OID approvalAddOthersPointID, DS.OID authorID, DS.OID[] approvalUserIDsToAdd)
		{
			
			IObjectDataManager obj = _UserSession.ObjectDataManager;

            // The four tags are requested in a fixed order, and the code below reads slots 0 to 3
            // by that order. A tag check on each slot tells whether that property was actually
            // returned for the point.
            var props = obj.GetProperties(approvalAddOthersPointID, new DS.TPropertyTag[] { ApprovalWithAddOthers.Attributes.AdditionalApproversContent.Tag,RoutePoint.Attributes.Content.Tag, PropertyTags.EDMS_Routes_BasePoint.DateCorrections, ApprovalWithAddOthers.Attributes.DoNotCreateNewStageIfNextStageExists.Tag });
			if(props == null)
				throw new ObjectNotExists("approvalAddOthersPointID: " + approvalAddOthersPointID.ToStringRepresentation());

			var approvalsData = string.Empty;
            // Additional-approvers content takes priority and the point's own content is the
            // fallback. When neither is returned, the new points get an empty string.
            if (props[0].PropertyTag.IsEquals(ApprovalWithAddOthers.Attributes.AdditionalApproversContent.Tag))
            {
                approvalsData = props[0].Value.GetstrVal();
            }
            else if(props[1].PropertyTag.IsEquals(RoutePoint.Attributes.Content.Tag))
            {
                approvalsData = props[1].Value.GetstrVal();
            }

            string dateCorrectionValue = null;
			if (props[2].PropertyTag.IsEquals(PropertyTags.EDMS_Routes_BasePoint.DateCorrections))
            {
                // Only the first value of the multi-valued date corrections is carried over. When
                // it is absent the value stays null, and the point creator then substitutes its
                // default pattern.
                dateCorrectionValue = props[2].Value.GetMVstrVal()[0];
			}

            var doNotCreateNewStageIfNextStageExistsVal = false;
			if (props[3].PropertyTag.IsEquals(ApprovalWithAddOthers.Attributes.DoNotCreateNewStageIfNextStageExists.Tag))
            {
                doNotCreateNewStageIfNextStageExistsVal = props[3].Value.GetbVal();
			}
			
			// The display name of the approval category becomes the name prefix of every new
			// point.
			var catDescr = _UserSession.ObjectDataManager.CategoriesManager.GetCategoryDescription(Approval.EDMS_Approval.Category.OID, ApplicationServer.ObjectDataManagment.Categories.CategoryDescription.Fields.DisplayName,  ApplicationServer.ObjectDataManagment.Categories.AttributeDescription.Fields.None, false);
			if(catDescr == null)
				throw new ApplicationException("catDescrs == null");

			var approvalPointName = catDescr.DisplayName;
			var routeStruct = _GetRouteNextPointsStruct(obj, routeID);
            // Stages are numbered from the start of the route. For A -> B -> C the result is
            // 0:{A}, 1:{B}, 2:{C}.
            var sortedStagesStruct = _StagesResolver.GetStages(routeStruct);
            // If the requesting point is found in no stage, it counts as stage 0. Otherwise the
            // loop stops at the first stage that contains it.
            int stageWhereAdd = 0;
            foreach (var stage in sortedStagesStruct)
            {
                if(stage.Value.ContainsKey(approvalAddOthersPointID))
                {
                    //point in this stage
                    stageWhereAdd = stage.Key;
                    break;
                }
            }

            // Commit is called only when a transaction object was returned. An exception inside
            // the block skips the commit.
            using (var transaction = _UserSession.TransactionManager.BeginTransactionIfNotExist())
            {
                //точки согласовани€
                var pointIDs = new DS.OID[approvalUserIDsToAdd.Length];
                // One new point is made per user ID, in the same order, so a repeated ID gets its
                // own separate point.
                for (var i = 0; i < approvalUserIDsToAdd.Length; ++i)
                {
                    var approvalUserID = approvalUserIDsToAdd[i];
                    pointIDs[i] = _ApprovalPointCreator.CreateApprovalPoint(obj, documentID, routeID, authorID, approvalUserID, approvalPointName, approvalsData,
                                                              dateCorrectionValue);
                }

                if (doNotCreateNewStageIfNextStageExistsVal)
                {
                    // With the flag set, the new points join the stage after the requesting
                    // point's stage. For stages 0:{A}, 1:{B}, 2:{C} with A requesting, they sit
                    // beside B, linked from A and to C, and existing links stay.
                    _StagePointsAdd.AddPointsToStage(obj, pointIDs, stageWhereAdd+1, sortedStagesStruct);
                }
                else
                {
                    OIDSet prevStagePoints;
                    // Otherwise the new points are spliced in right after the requesting point.
                    // For A -> {B, C} and new points P1, P2 the result is A -> {P1, P2}, P1 -> {B,
                    // C}, P2 -> {B, C}. A point with no next points leaves nothing to remove or
                    // pass on.
                    routeStruct.TryGetValue(approvalAddOthersPointID, out prevStagePoints);
                        
                    //remove current point from nexts
                    DS.OID[] prevStagePointsIDsToRemove = null;
                    if (prevStagePoints != null && prevStagePoints.Count > 0)
                    {
                        prevStagePointsIDsToRemove = prevStagePoints.ToArray();
                    }

                    if (prevStagePointsIDsToRemove != null)
                    {
                        // Old successors are unlinked before the new points are added, so the
                        // requesting point ends up with only the new points as next points.
                        obj.RemoveChildren(approvalAddOthersPointID, RoutePoint.Attributes.NextRoutePoints.Tag, prevStagePointsIDsToRemove);
                    }

                    //add this new approval point to next
                    obj.AddChildren(approvalAddOthersPointID, RoutePoint.Attributes.NextRoutePoints.Tag, pointIDs);
                    
                    if (prevStagePointsIDsToRemove != null)
                    {
                        var pointIDs2 = new List<DS.OID>();
                        var tags = new List<DS.TPropertyTag[]>();
                        var tagValues = new List<DS.OID[][]>();
                        for (var i = 0; i < pointIDs.Length; ++i)
                        {
                            pointIDs2.Add(pointIDs[i]);
                            tags.Add(new[] { RoutePoint.Attributes.NextRoutePoints.Tag });
                            tagValues.Add(new[] { prevStagePointsIDsToRemove });
                        }
                        // One batched call with parallel arrays: entry i gives pointIDs[i] the
                        // NextRoutePoints tag and the full array of old successors.
                        obj.AddChildren(pointIDs2.ToArray(), tags.ToArray(), tagValues.ToArray());
                    }
                }

                if (transaction != null)
                    transaction.Commit();
            }
		}
		
		#endregion IApprovalAddOthersManager members
        /// <summary>
        /// Maps each point of the route to the set of its next points, reading the NextRoutePoints
        /// children of all points in one call. A route with no points throws ApplicationException.
        /// Only the first child group of each result is read, matching the single tag requested.
        /// </summary>
        private Dictionary<DS.OID, OIDSet> _GetRouteNextPointsStruct(IObjectDataManager obj, DS.OID routeID)
        {
            // The OID equality comparer makes lookups by point ID, such as
            // routeStruct.TryGetValue, match by value.
            var result = new Dictionary<DS.OID, OIDSet>(ApplicationServer.Converters.OID.EqualityComparer.Instance);
            var pointIDs = obj.GetChildren(routeID, Route.Attributes.RoutePoints.Tag);
            
            if (pointIDs == null || pointIDs.Length == 0)
                throw new ApplicationException("pointIDs empty for route " + routeID.ToStringRepresentation());

            var points = obj.GetChildren(pointIDs, new DS.TPropertyTag[] { RoutePoint.Attributes.NextRoutePoints.Tag }, true);
            foreach (var point in points)
            {
                DS.OID pointID = point.ParentOID;
                var nextChildTag = point.Children;
                OIDSet items = null;
                if (nextChildTag != null && nextChildTag.Length > 0)
                {
                    var nextChildIDs = point.Children[0].OIDs;
                    if (nextChildIDs != null && nextChildIDs.Length > 0)
                    {
                        items = new OIDSet();
                        items.AddRange(nextChildIDs);
                    }
                }

                // End points are stored with a null set rather than being left out, and
                // StagesResolver uses exactly that to find the last stage.
                result[pointID] = items;
            }
            return result;
        }

        #region Internal data
		
		private ISession _UserSession;
		private IApprovalPointCreator _ApprovalPointCreator;
		private IStagePointsAdd _StagePointsAdd;
        private IStagesResolver _StagesResolver;

		#endregion Internal data

	}//~class ApprovalAddOthersManager
}
