/*
 * Deep-copies a route: the route object is copied under a given parent container, its points are
 * copied into the new route in batches, and every OID reference that still points at a source
 * object is then redirected to the matching copy. Each CopyObjects call reports source and
 * destination OIDs, which are merged into one source-to-copy map. That map drives the last step,
 * where the new route's point list and each copied point's next-point and route links are scanned.
 * Matching references are then removed and replaced in one RemoveChildren call followed by one
 * AddChildren call.
 */
using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using String = System.String;
using OID = DS.OID;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using DS;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes
{
	class RouteCopy
	{
		/// <summary>
		/// Object data manager used for every copy, read and child update; set once by the
		/// constructor, which rejects null.
		/// </summary>
		private IObjectDataManager _Obj;

		public RouteCopy(IObjectDataManager obj)
		{
			if(obj == null) throw new ArgumentNullException("obj");

			_Obj = obj;
		}

		/// <summary>
		/// Returns the OID of the new route. excludedTags is forwarded to every CopyObjects call,
		/// so those properties are left out of both the route copy and the point copies.
		/// </summary>
		public OID CopyRouteObject(OID parentObjectOID, TPropertyTag containerTag, OID existingRouteOID,
			params TPropertyTag[] excludedTags)
		{
			OID[][] allSourceOIDs = null;
			OID[][] allDestOIDs = null;
			var copyResult = _Obj.CopyObjects(new OID[][] { new OID[] {existingRouteOID}},
				new OID[] {parentObjectOID}, new TPropertyTag[] {containerTag},
				out allSourceOIDs, out allDestOIDs, excludedTags);


			// A null result, or a null entry for the single requested route, means the source
			// route could not be copied.
			if(copyResult == null || copyResult[0] == null)
				throw new ObjectNotExists();

			// Maps each source OID to its copy; keys are compared with the converter's OID
			// comparer rather than default equality.
			Dictionary<OID, OID> objectToReplace = new Dictionary<OID, OID>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);

			_FillReplaceDictionary(allSourceOIDs, allDestOIDs, objectToReplace);

			var routePointsOIDsProperty =
			_Obj.GetProperties(existingRouteOID, new TPropertyTag[] { Schema.Route.Attributes.RoutePoints.Tag });

			// The route must carry its RoutePoints property with the expected multi-valued OID
			// type; otherwise it is rejected as a route without points.
			if (routePointsOIDsProperty == null || routePointsOIDsProperty[0].PropertyTag.Type != Schema.Route.Attributes.RoutePoints.Tag.Type)
				throw new InvalidRouteException(String.Format(Resources.NoPoints, ApplicationServer.Converters.OID.ToString(existingRouteOID)));

			var routePointsOIDs = routePointsOIDsProperty[0].Value.GetMVoidVal();

			// batchSize counts the points added since the last flush, and a flush happens when it
			// is already 10 or the last point is reached. With 25 points the flushes come after
			// points 11, 22 and 25. An empty point list skips the loop entirely.
			int startIndex = 0;
			int batchSize = 0;
			List<OID> sourceOIDs = new List<OID>();
			List<OID> destOIDs = new List<OID>();
			List<TPropertyTag> containerTags = new List<TPropertyTag>();

			List<OID> allRoutePoints = new List<OID>();

			while (startIndex < routePointsOIDs.Length)
			{
				sourceOIDs.Add(routePointsOIDs[startIndex]);
				destOIDs.Add(copyResult[0][0]);
				containerTags.Add(Schema.Route.Attributes.RoutePoints.Tag);

				if (batchSize == 10 || startIndex == routePointsOIDs.Length - 1)
				{
					var allDestOIDs2 = _Obj.CopyObjects(new OID[][] { sourceOIDs.ToArray() },
					destOIDs.ToArray(), containerTags.ToArray(), out allSourceOIDs, out allDestOIDs, excludedTags);

					// The out arrays are overwritten by each batch, so they are merged into the
					// map right after each call.
					_FillReplaceDictionary(allSourceOIDs, allDestOIDs, objectToReplace);

					// Copied point OIDs are appended in batch order, and the loop over
					// propertyResult relies on this: allRoutePoints[i] is treated as the copy of
					// routePointsOIDs[i].
					for (int i = 0; i < allDestOIDs2.Length; i++)
						allRoutePoints.AddRange(allDestOIDs2[i]);

					sourceOIDs.Clear();
					destOIDs.Clear();
					containerTags.Clear();
					batchSize = 0;
				}
				else
				{
					batchSize++;
				}

				startIndex++;
			}

			// Reads the source route's point list again and queues a fix on the new route, so any
			// source point OID in that list is scheduled for removal and replacement by its copy.
			var routePointsOIDsProperty2 =
				_Obj.GetProperties(existingRouteOID, new TPropertyTag[] { Schema.Route.Attributes.RoutePoints.Tag });

			// These four lists are appended together by _CalculateObjectsToFix, so index k in each
			// describes the same parent, property, removals and additions.
			List<OID> parentObjectsOIDs = new List<OID>();
			List<TPropertyTag[]> tagsToFix = new List<TPropertyTag[]>();
			List<OID[][]> objsToRemove = new List<OID[][]>();
			List<OID[][]> objsToAdd = new List<OID[][]>();

			_CalculateObjectsToFix(routePointsOIDsProperty2[0], objectToReplace, copyResult[0][0],
				parentObjectsOIDs, tagsToFix, objsToRemove, objsToAdd);

			// Any OID in allRoutePoints that is itself a key of the map is swapped for its mapped
			// value before it is used as a fix target.
			for (int i = 0; i < allRoutePoints.Count; i++)
			{
				OID destOID = ApplicationServer.Converters.OID.Unspecified;

				// If routePointOID comprised as a key in objectsToReplace,
				// update it with the corresponding value.
				if (objectToReplace.TryGetValue(allRoutePoints[i], out destOID))
					allRoutePoints[i] = destOID;
			}

			// Reads NextRoutePoints and Route of the source points in the order of
			// routePointsOIDs, so row i describes the point whose copy is allRoutePoints[i].
			var propertyResult =
			_Obj.GetProperties(routePointsOIDs, new TPropertyTag[]
			{   Schema.RoutePoint.Attributes.NextRoutePoints.Tag,
				Schema.RoutePoint.Attributes.Route.Tag});

			// Null rows are skipped; otherwise next-point links to copied points, and the link
			// back to the source route, are queued for redirection on the copied point.
			for (int i = 0; i < propertyResult.Length; i++)
			{
				if (propertyResult[i] != null)
				{
					// Determines whether specified OIDs (in OID property) exists in objectsToReplace.Keys. If yes,
					// prepares operation of removal those OIDs from property value.
					_CalculateObjectsToFix(propertyResult[i][0], objectToReplace, allRoutePoints[i],
						parentObjectsOIDs, tagsToFix, objsToRemove, objsToAdd);
					_CalculateObjectsToFix(propertyResult[i][1], objectToReplace, allRoutePoints[i],
						parentObjectsOIDs, tagsToFix, objsToRemove, objsToAdd);
				}
			}

			if (objsToRemove.Count != 0)
			{
				try
				{
				if (parentObjectsOIDs != null && parentObjectsOIDs.Count > 0
					&& tagsToFix != null && tagsToFix.Count > 0
					&& objsToRemove != null && objsToRemove.Count > 0)
				{
					for (int l = 0; l < parentObjectsOIDs.Count; l++)
					{
						System.IO.File.AppendAllText(@"D:\Shared\Routes\Remove.txt",
							String.Format("ParentOID - {0}{1}",
							parentObjectsOIDs[l].ToStringRepresentation(), System.Environment.NewLine));

						System.IO.File.AppendAllText(@"D:\Shared\Routes\Remove.txt",
							String.Format("tagsToFix:{0}", System.Environment.NewLine));
						for (int k = 0; k < tagsToFix[l].Length; k++)
						{
							System.IO.File.AppendAllText(@"D:\Shared\Routes\Remove.txt",
								String.Format("{0}{1}",
								tagsToFix[l][k].ToStringRepresentation(), System.Environment.NewLine));
						}

						System.IO.File.AppendAllText(@"D:\Shared\Routes\Remove.txt",
							String.Format("objsToRemove:{0}", System.Environment.NewLine));
						for (int l2 = 0; l2 < objsToRemove[l].Length; l2++)
						{
							System.IO.File.AppendAllText(@"D:\Shared\Routes\Remove.txt",
								String.Format("{0}{1}", l2.ToString(), System.Environment.NewLine));
							for (int k = 0; k < objsToRemove[l][l2].Length; k++)
							{
								System.IO.File.AppendAllText(@"D:\Shared\Routes\Remove.txt",
									String.Format("{0}{1}",
									objsToRemove[l][l2][k].ToStringRepresentation(), System.Environment.NewLine));
							}
						}
					}
				}
				}
				catch (System.IO.IOException) { }
				catch (UnauthorizedAccessException) { }
				// Removal runs before addition, so each queued property loses its source OIDs
				// before gaining the copies; both calls share the same parent and tag lists.
				_Obj.RemoveChildren(parentObjectsOIDs.ToArray(), tagsToFix.ToArray(), objsToRemove.ToArray());
			}

			// objsToAdd and objsToRemove always grow together, so this runs exactly when the
			// removal above ran.
			if (objsToAdd.Count != 0)
				_Obj.AddChildren(parentObjectsOIDs.ToArray(), tagsToFix.ToArray(), objsToAdd.ToArray());

			return copyResult[0][0];
		}

		/// <summary>
		/// Feeds each source and destination array pair from a CopyObjects call into the shared
		/// map, walking both outer arrays by the same index.
		/// </summary>
		private void _FillReplaceDictionary(OID[][] allSourceOIDs, OID[][] allDestOIDs, Dictionary<OID, OID> objectToReplace)
		{
			for (int i = 0; i < allSourceOIDs.Length; i++)
				Dravodor.TemplateLibrary.Sets.FillDictionary(objectToReplace, allSourceOIDs[i], allDestOIDs[i]);
		}

		/// <summary>
		/// Queues a fix for one OID property of parentOID. Flags are stripped from the type so that
		/// both single and multi-valued OID properties pass; any other type is ignored. Example: a
		/// value of [A, B, C] with A and C in the map queues removal of [A, C] and addition of [A',
		/// C'] on parentOID, leaving B untouched. Nothing is queued when no value is in the map.
		/// </summary>
		private void _CalculateObjectsToFix(ObjectProperty oidProp, Dictionary<OID, OID> objectToReplace,
				OID parentOID, List<OID> parentObjectsOIDs, List<TPropertyTag[]> tagsToFix,
				List<OID[][]> objsToRemove, List<OID[][]> objsToAdd)
		{
			if (PropertyTag.TypeRemoveFlags(oidProp.PropertyTag.Type) != DS.ptOID.ConstVal)
			{
				return;
			}

			List<OID> sourceOIDs = new List<OID>();
			List<OID> destOIDs = new List<OID>();
			OID[] oids = null;

			if (oidProp.PropertyTag.Type == DS.ptOID.ConstVal)
				oids = new OID[] { oidProp.Value.GetoidVal() };
			else
				oids = oidProp.Value.GetMVoidVal();

			for (int i = 0; i < oids.Length; i++)
			{
				OID destOID = ApplicationServer.Converters.OID.Unspecified;
				if (objectToReplace.TryGetValue(oids[i], out destOID))
				{
					sourceOIDs.Add(oids[i]);
					destOIDs.Add(destOID);
				}
			}

			if (sourceOIDs.Count != 0)
			{
				parentObjectsOIDs.Add(parentOID);
				tagsToFix.Add(new TPropertyTag[] { oidProp.PropertyTag });
				objsToRemove.Add(new OID[][] { sourceOIDs.ToArray() });
				objsToAdd.Add(new OID[][] { destOIDs.ToArray() });
			}
		}
	}
}
