/*
 * Copies a route object and its points under a new parent, then restores the links between the
 * copied points. The route is copied first with its points and run-state attributes excluded. Its
 * points are then copied in batches under the new route, and the source-to-copy OID pairs reported
 * by each copy call go into one shared map. That map is used last to re-add NextRoutePoints and
 * Route references on the copies, so that they point at the copied objects instead of the
 * originals.
 */
using System;
using System.Collections.Generic;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using ObjectWithDigitalSignatures = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.ObjectWithDigitalSignatures;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema;
using TOID = DS.OID;
using OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes
{
	class RouteCopy2
	{
		/// <summary>
		/// Type code for a single OID property. _CalculateObjectsToFix compares a tag type with it
		/// both with and without flags, to tell single OID values from multi-valued ones.
		/// </summary>
		const int PT_OID = 0x0F00;

		IObjectDataManager _Obj;
		TPropertyTag _ReportDateTag;
		TPropertyTag _SubjectTag;
		TPropertyTag _NotificationContentsTag;
		TPropertyTag _AssistantReviewDateTag;
		TPropertyTag _AssistantDeliveredToTag;

		public RouteCopy2(IObjectDataManager obj)
		{
			if (obj == null) throw new ArgumentNullException("obj");
			_Obj = obj;
			// Extra point attributes built from raw tag values. They serve only as exclusions, so
			// copied points do not carry them over.
			_ReportDateTag = PropertyTag.FromUInt32(0x50A50040);
			_SubjectTag = PropertyTag.FromUInt32(0x0037001E);
			_NotificationContentsTag = PropertyTag.FromUInt32(0x50AF001E);
			_AssistantReviewDateTag = PropertyTag.FromUInt32(0x72A40040);
			_AssistantDeliveredToTag = PropertyTag.FromUInt32(0x73A50040);
		}

		/// <summary>
		/// Returns the OID of the new route under parentObjectOID in containerTag. Throws
		/// ObjectNotExists when the route copy yields nothing and InvalidRouteException when the
		/// source route has no points.
		/// </summary>
		public TOID CopyRouteObject(TOID parentObjectOID, TPropertyTag containerTag, TOID existingRouteOID)
		{
			#region Copy Route

			// RoutePoints is excluded so that the route copy comes without points, which are
			// copied separately below. The other tags keep authorship, dates, the linked document
			// and the cancel state off the copy.
			List<TPropertyTag> exclusionTags = new List<TPropertyTag>();
			exclusionTags.Add(Schema.Route.Attributes.Author.Tag);
			exclusionTags.Add(Schema.Route.Attributes.FinishDate.Tag);
			exclusionTags.Add(Schema.Route.Attributes.LinkedDocument.Tag);
			exclusionTags.Add(Schema.Route.Attributes.StartDate.Tag);
			exclusionTags.Add(Schema.Route.Attributes.RoutePoints.Tag);
			exclusionTags.Add(Schema.Route.Attributes.Cancelled.Tag);

			TOID[][] allSourceOIDs = null;
			TOID[][] allDestOIDs = null;
			TOID[][] createdOIDs = _Obj.CopyObjects(new TOID[][] { new TOID[] { existingRouteOID } }, new TOID[] { parentObjectOID }, new TPropertyTag[] { containerTag }, out allSourceOIDs, out allDestOIDs, exclusionTags.ToArray());
			if (createdOIDs == null || createdOIDs[0] == null) throw new ObjectNotExists();

			// Maps each source OID to its copy across all copy calls. The same map later resolves
			// the references read from the original points.
			Dictionary<TOID, TOID> objectToReplace = new Dictionary<TOID, TOID>(OID.EqualityComparer.Instance);
			_FillReplaceDictionary(allSourceOIDs, allDestOIDs, objectToReplace);

			// Points are read from the original route, so their order here sets the order of
			// newPointsIDs used when links are corrected.
			TOID[] pointsIDsToCopy = _Obj.GetChildren(existingRouteOID, Schema.Route.Attributes.RoutePoints.Tag);
			if (pointsIDsToCopy == null || pointsIDsToCopy.Length == 0) throw new InvalidRouteException(string.Format(Resources.NoPoints, OID.ToString(existingRouteOID)));

			// Excluding NextRoutePoints and Route keeps the copies from pointing at the original
			// objects; those links are re-added later from the map. The remaining tags drop
			// results, read marks, signatures and dates.
			List<TPropertyTag> pointsExclusionTags = new List<TPropertyTag>();
			pointsExclusionTags.Add(Schema.RoutePoint.Attributes.Active.Tag);
			pointsExclusionTags.Add(Schema.RoutePoint.Attributes.Author.Tag);
			pointsExclusionTags.Add(Schema.RoutePoint.Attributes.FinishDate.Tag);
			pointsExclusionTags.Add(Schema.RoutePoint.Attributes.LinkedDocument.Tag);
			pointsExclusionTags.Add(Schema.RoutePoint.Attributes.StartDate.Tag);
			pointsExclusionTags.Add(Schema.RoutePoint.Attributes.NextRoutePoints.Tag);
			pointsExclusionTags.Add(Schema.RoutePoint.Attributes.Route.Tag);
			pointsExclusionTags.Add(Schema.RoutePoint.Attributes.CoordinationResult.Tag);
			pointsExclusionTags.Add(PropertyTags.ObjectReaded);
			pointsExclusionTags.Add(_ReportDateTag);
			pointsExclusionTags.Add(_SubjectTag);
			pointsExclusionTags.Add(_NotificationContentsTag);
			pointsExclusionTags.Add(_AssistantDeliveredToTag);
			pointsExclusionTags.Add(_AssistantReviewDateTag);
			pointsExclusionTags.Add(ObjectWithDigitalSignatures.Attributes.DigitalSignatures.Tag);

			// pointsCount is compared before it is incremented, so with a limit of 10 a batch is
			// sent when its eleventh point is added, or at the last point. Example: 25 points are
			// sent as 11, 11 and 3.
			const int MAX_POINTS_PER_REQUEST = 10;
			int i = 0;
			int pointsCount = 0;
			List<TOID> pointsIDs = new List<TOID>();
			List<TOID> routesIDs = new List<TOID>();
			List<TPropertyTag> containerTags = new List<TPropertyTag>();
			List<TOID> newPointsIDs = new List<TOID>();
			do
			{
				TOID pointID = pointsIDsToCopy[i];
				// Every point goes into the RoutePoints container of the single route created
				// above.
				TOID routeID = createdOIDs[0][0];

				pointsIDs.Add(pointID);
				routesIDs.Add(routeID);
				containerTags.Add(Schema.Route.Attributes.RoutePoints.Tag);

				i++;
				if (pointsCount == MAX_POINTS_PER_REQUEST || i == pointsIDsToCopy.Length)
				{
					// Each batch adds its source-to-copy pairs to the shared map and appends the
					// created OIDs to newPointsIDs in the order returned.
					TOID[][] createdPoints = _Obj.CopyObjects(new TOID[][] { pointsIDs.ToArray() }, routesIDs.ToArray(), containerTags.ToArray(), out allSourceOIDs, out allDestOIDs, pointsExclusionTags.ToArray());
					_FillReplaceDictionary(allSourceOIDs, allDestOIDs, objectToReplace);
					for (int j = 0; j < createdPoints.Length; j++) newPointsIDs.AddRange(createdPoints[j]);

					// The lists are reused for the next batch, so they must be emptied after each
					// request.
					pointsIDs.Clear();
					routesIDs.Clear();
					containerTags.Clear();
					pointsCount = 0;
				}
				else pointsCount++;

			} while (i < pointsIDsToCopy.Length);
			#endregion

			#region Correct Points Links

			List<TOID> objectsToFix = new List<TOID>();
			List<TPropertyTag[]> tagsToFix = new List<TPropertyTag[]>();
			List<TOID[][]> objsToAdd = new List<TOID[][]>();

			for (int j = 0; j < newPointsIDs.Count; j++)
			{
				if (objectToReplace.TryGetValue(newPointsIDs[j], out TOID newObjectOID)) newPointsIDs[j] = newObjectOID;
			}

			// Reads the two link attributes of the original points. Row m is paired with
			// newPointsIDs[m], so both depend on the same point order.
			DS.ObjectProperty[][] oidTags = _Obj.GetProperties(pointsIDsToCopy, new DS.TPropertyTag[] { Schema.RoutePoint.Attributes.NextRoutePoints.Tag, Schema.RoutePoint.Attributes.Route.Tag });

			for (int m = 0; m < oidTags.Length; m++)
			{
				// A null row is skipped. Index 0 is NextRoutePoints and index 1 is Route,
				// following the requested tag order.
				if (oidTags[m] != null)
				{
					_CalculateObjectsToFix(oidTags[m][0], objectToReplace, newPointsIDs[m], objectsToFix, tagsToFix, objsToAdd);
					_CalculateObjectsToFix(oidTags[m][1], objectToReplace, newPointsIDs[m], objectsToFix, tagsToFix, objsToAdd);
				}
			}

			// All collected links are written in one AddChildren call, and only when at least one
			// was found.
			if (objsToAdd.Count != 0) _Obj.AddChildren(objectsToFix.ToArray(), tagsToFix.ToArray(), objsToAdd.ToArray());

			#endregion

			return createdOIDs[0][0];
		}

		/// <summary>
		/// Pairs allSourceOIDs[i] with allDestOIDs[i] for each outer group, so allDestOIDs needs at
		/// least as many groups as allSourceOIDs.
		/// </summary>
		private void _FillReplaceDictionary(TOID[][] allSourceOIDs, TOID[][] allDestOIDs, Dictionary<TOID, TOID> objectToReplace)
		{
			for (int i = 0; i < allSourceOIDs.Length; i++) Sets.FillDictionary<TOID, TOID>(objectToReplace, allSourceOIDs[i], allDestOIDs[i]);
		}

		/// <summary>
		/// Turns one link property of an original point into a pending AddChildren entry for
		/// parentOID, which is the copy. Only referenced OIDs that were copied are kept, mapped to
		/// their copies; unmatched ones are dropped. A property with no matches adds nothing, and
		/// the three lists grow in step.
		/// </summary>
		private void _CalculateObjectsToFix(ObjectProperty oidProp, Dictionary<TOID, TOID> objectToReplace, TOID parentOID, List<TOID> parentObjectsOIDs, List<TPropertyTag[]> tagsToFix, List<TOID[][]> objsToAdd)
		{
			// A property whose base type is not OID is ignored.
			if (PropertyTag.TypeRemoveFlags(oidProp.PropertyTag.Type) != PT_OID) return;

			List<TOID> idsToFix = new List<TOID>();
			TOID[] idsToCheck = null;
			// An exact match means a single OID. Otherwise a flag is set, and the value is read as
			// a multi-valued OID list.
			if (oidProp.PropertyTag.Type == PT_OID)
			{
				idsToCheck = new TOID[] { oidProp.Value.GetoidVal() };
			}
			else
			{
				idsToCheck = oidProp.Value.GetMVoidVal();
			}
			for (int j = 0; j < idsToCheck.Length; j++)
			{
				if (objectToReplace.TryGetValue(idsToCheck[j], out TOID idToFix)) idsToFix.Add(idToFix);
			}
			if (idsToFix.Count != 0)
			{
				parentObjectsOIDs.Add(parentOID);
				tagsToFix.Add(new TPropertyTag[] { oidProp.PropertyTag });
				objsToAdd.Add(new TOID[][] { idsToFix.ToArray() });
			}
		}
	}
}
