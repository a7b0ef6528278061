/*
 * Copies a route by reading a chosen set of its attributes and creating new objects from them. The
 * new route keeps only its category and display name. Each point keeps its category and name and,
 * when present, its executor, content, document type and date corrections; a fixed date-correction
 * entry is filled in for some categories. Points are created under the new route inside a
 * transaction, and their NextRoutePoints links are then rebuilt by mapping old point OIDs to the
 * new ones.
 */
using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;
using DS;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using TOID = DS.OID;
using OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes
{
	#region RouteCopy
	class RouteCopy3
	{
		/// <summary>
		/// Both managers are set once in the constructor and are never null.
		/// </summary>
		IObjectDataManager _Obj;
		ITransactionManager _TransMngr;

		#region  Constants
		/// <summary>
		/// Date-correction entry written for points that have none of their own but whose category
		/// is listed in _POINT_CATEGORIES_FILL_TERM.
		/// </summary>
		private const string _TERM_1_DAY = "0x852A0040 0x50A20040 1.00:00:00 OnAfterPointsStarted";

		/// <summary>
		/// Order matters: _GetBasicProperties reads results at positions 0, 1 and 2 and checks each
		/// tag to detect a missing value.
		/// </summary>
		static readonly DS.TPropertyTag[] _BASIC_ROUTE_TAGS = new DS.TPropertyTag[]
		{			
			PropertyTags.ObjectCategoryOID,
			PropertyTags.DisplayName,
			Schema.Route.Attributes.RoutePoints.Tag,			
		};

		public static TPropertyTag _EDMS_FIELD_DOC_TYPE = PropertyTag.FromUInt32(0x50AC0F00); //"EDMS_FIELD_DOC_TYPE"

		/// <summary>
		/// Multi-valued string attribute holding a point's date corrections. It is copied as is or
		/// filled from _TERM_1_DAY.
		/// </summary>
		public static TPropertyTag _DateCorrections = PropertyTag.FromUInt32(0x6673101E);

		/// <summary>
		/// Order matters: _GetPointsProperties reads results at positions 0 to 6, so a tag inserted
		/// here shifts every index used there.
		/// </summary>
		static readonly DS.TPropertyTag[] _BASIC_POINT_TAGS = new DS.TPropertyTag[]
		{
			PropertyTags.ObjectCategoryOID,
			PropertyTags.DisplayName,
			Schema.RoutePoint.Attributes.Executor.Tag,
			Schema.RoutePoint.Attributes.Content.Tag,
			_EDMS_FIELD_DOC_TYPE,
			_DateCorrections,			
			Schema.RoutePoint.Attributes.NextRoutePoints.Tag,
		};

		/// <summary>
		/// Used as a set of point categories; only the keys are read.
		/// </summary>
		private static readonly Dictionary<TOID, object> _POINT_CATEGORIES_FILL_TERM = new Dictionary<TOID, object>(OID.EqualityComparer.Instance)
		{
			{ OID.FromString("00000004D854F9E627424BACB08AA434B17F7885"), null},
			{ OID.FromString("00000004A072E60AE1D147A084A3FF55AD5EF599"), null},
			{ OID.FromString("0000000410C5F39BCF8C4D44B403E1029D7646E4"), null},
			{ OID.FromString("0000000467DC336C6EBA4C2CA117D1DDDE55EE61"), null},
			{ OID.FromString("0000000426B2FECE05B249B99E6709CAEFA5F88D"), null},
			{ OID.FromString("000000049D98E14A420F47B39A6765A70512AE86"), null},
			{ OID.FromString("00000004A4CF4A93228A47D29D23C465DBF3F023"), null},
			{ OID.FromString("000000042F0D8352BF654462978A19CDE7886081"), null},
		};
		#endregion

		public RouteCopy3(IObjectDataManager obj, ITransactionManager transMngr)
		{
			if (obj == null) throw new ArgumentNullException("obj");
			if (transMngr == null) throw new ArgumentNullException("transMngr");

			_Obj = obj;
			_TransMngr = transMngr;
		}

		/// <summary>
		/// Everything is read from the source before the transaction starts, so a missing route,
		/// point or required tag throws before anything is created.
		/// </summary>
		public TOID CopyRouteObject(TOID parentObjectOID, TPropertyTag containerTag, TOID existingRouteOID)
		{
			TOID[] pointIDsToCopy;
			ObjectProperty[] routeProperties = _GetBasicProperties(existingRouteOID, out pointIDsToCopy);

			Dictionary<TOID, OIDSet> nextPointsExists = new Dictionary<TOID, OIDSet>(OID.EqualityComparer.Instance);

			ObjectProperty[][] pointProperties = _GetPointsProperties(pointIDsToCopy, nextPointsExists);
			Dictionary<TOID, TOID> replacedOid = new Dictionary<TOID, TOID>(OID.EqualityComparer.Instance);

			// Commit runs only when tran is not null; otherwise nothing is committed here. An
			// exception skips Commit.
			using (var tran = _TransMngr.BeginTransactionIfNotExist())
			{
				TOID newRouteOid = _Obj.CreateObject(parentObjectOID, containerTag, routeProperties);
				// The first pass creates every point, so the map from old to new OIDs is complete
				// before any link is written.
				for (int i = 0; i < pointIDsToCopy.Length; i++)
				{
					ObjectProperty[] properties = pointProperties[i];
					TOID newPointOid = _Obj.CreateObject(newRouteOid, Schema.Route.Attributes.RoutePoints.Tag, properties);
					replacedOid[pointIDsToCopy[i]] = newPointOid;
				}

				// In the second pass each old next-point OID is looked up in the map. A next point
				// that is not among this route's points has no entry, and the indexer throws
				// KeyNotFoundException.
				for (int i = 0; i < pointIDsToCopy.Length; i++)
				{
					TOID oldPointOid = pointIDsToCopy[i];
					TOID newPointOid = replacedOid[oldPointOid];
					Set<TOID> nextPointOids = new OIDSet();
					OIDSet masOldOid;
					if (nextPointsExists.TryGetValue(oldPointOid, out masOldOid))
					{
						foreach (var oldOid in masOldOid)
						{
							TOID newOid = replacedOid[oldOid.Key];
							nextPointOids.Add(new TOID[] { newOid });
						}
					}

					// Points without next points get no AddChildren call.
					if (nextPointOids.Count > 0)
					{
						_Obj.AddChildren(newPointOid, Schema.RoutePoint.Attributes.NextRoutePoints.Tag, nextPointOids.ToArray());
					}
				}
				if (tran != null) tran.Commit();

				return newRouteOid;
			}
		}

		/// <summary>
		/// Builds one property array per point, in pointsIDs order, and records each point's next
		/// points in nextPointsExists under the old point OID. Throws ArgumentNullException for a
		/// null or empty array, ObjectNotExists for a missing point and KeyNotFoundException when
		/// the category or display name is absent.
		/// </summary>
		private ObjectProperty[][] _GetPointsProperties(TOID[] pointsIDs, Dictionary<TOID, OIDSet> nextPointsExists)
		{
			if (pointsIDs == null || pointsIDs.Length == 0) throw new ArgumentNullException("pointsIDs");

			var result = new ObjectProperty[pointsIDs.Length][];
			ObjectProperty[][] objProperties = _Obj.GetProperties(pointsIDs, _BASIC_POINT_TAGS);

			for (int i = 0; i < pointsIDs.Length; i++)
			{
				var properties = objProperties[i];
				if (properties == null) throw new ObjectNotExists("point: " + pointsIDs[i].ToStringRepresentation());
				var list = new List<ObjectProperty>();

				// A tag mismatch at a position means the point lacks that attribute. Category and
				// name are required; the attributes below are optional.
				if (!PropertyTags.ObjectCategoryOID.IsEquals(properties[0].PropertyTag)) throw new KeyNotFoundException("tag: " + PropertyTags.ObjectCategoryOID.ToStringRepresentation());
				if (!PropertyTags.DisplayName.IsEquals(properties[1].PropertyTag)) throw new KeyNotFoundException("tag: " + PropertyTags.DisplayName.ToStringRepresentation());

				TOID categoryOID = properties[0].Value.GetoidVal();
				list.Add(ObjectPropertyBuilder.Create(categoryOID, PropertyTags.ObjectCategoryOID));
				list.Add(ObjectPropertyBuilder.Create(properties[1].Value.GetstrVal(), PropertyTags.DisplayName));
				if (Schema.RoutePoint.Attributes.Executor.Tag.IsEquals(properties[2].PropertyTag)) list.Add(ObjectPropertyBuilder.Create(properties[2].Value.GetoidVal(), Schema.RoutePoint.Attributes.Executor.Tag));
				if (Schema.RoutePoint.Attributes.Content.Tag.IsEquals(properties[3].PropertyTag)) list.Add(ObjectPropertyBuilder.Create(properties[3].Value.GetstrVal(), Schema.RoutePoint.Attributes.Content.Tag));
				if (_EDMS_FIELD_DOC_TYPE.IsEquals(properties[4].PropertyTag)) list.Add(ObjectPropertyBuilder.Create(properties[4].Value.GetoidVal(), _EDMS_FIELD_DOC_TYPE));
				// A point's own date corrections take precedence; the fixed entry is only a
				// fallback for the listed categories.
				if (_DateCorrections.IsEquals(properties[5].PropertyTag))
				{
					list.Add(ObjectPropertyBuilder.Create(properties[5].Value.GetMVstrVal(), _DateCorrections));
				}
				else
				{
					string termPattern;
					if (_FillTerm(categoryOID, out termPattern)) list.Add(ObjectPropertyBuilder.Create(new string[] { termPattern }, _DateCorrections));
				}
				// Next points are not copied as a property because they still refer to the old
				// points; they are relinked after creation.
				if (Schema.RoutePoint.Attributes.NextRoutePoints.Tag.IsEquals(properties[6].PropertyTag))
				{
					TOID[] createdPointIds = properties[6].Value.GetMVoidVal();
					OIDSet set = new OIDSet();
					set.AddRange(createdPointIds);
					nextPointsExists[pointsIDs[i]] = set;
				}

				result[i] = list.ToArray();
			}
			return result;
		}

		/// <summary>
		/// Returns true with _TERM_1_DAY when the category is listed, otherwise false with a null
		/// pattern.
		/// </summary>
		private bool _FillTerm(TOID pointCategoryID, out string termPattern)
		{
			termPattern = null;
			if (_POINT_CATEGORIES_FILL_TERM.ContainsKey(pointCategoryID))
			{
				termPattern = _TERM_1_DAY;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns the route's category and display name for the new route and passes its point
		/// OIDs out through pointIDs. Throws when the route or any of the three tags is missing.
		/// </summary>
		private ObjectProperty[] _GetBasicProperties(TOID id, out TOID[] pointIDs)
		{
			ObjectProperty[] result = _Obj.GetProperties(id, _BASIC_ROUTE_TAGS);
			if (result == null) throw new ObjectNotExists("id: " + id.ToStringRepresentation());
			if (!PropertyTags.ObjectCategoryOID.IsEquals(result[0].PropertyTag)) throw new KeyNotFoundException("tag: " + PropertyTags.ObjectCategoryOID.ToStringRepresentation());
			if (!PropertyTags.DisplayName.IsEquals(result[1].PropertyTag)) throw new KeyNotFoundException("tag: " + PropertyTags.DisplayName.ToStringRepresentation());
			if (!Schema.Route.Attributes.RoutePoints.Tag.IsEquals(result[2].PropertyTag)) throw new KeyNotFoundException(string.Format(Resources.NoPoints, id.ToStringRepresentation()));
			
			pointIDs = result[2].Value.GetMVoidVal();
			return new ObjectProperty[]
			{
				ObjectPropertyBuilder.Create(result[0].Value.GetoidVal(), PropertyTags.ObjectCategoryOID),
				ObjectPropertyBuilder.Create(result[1].Value.GetstrVal(), PropertyTags.DisplayName),
			};
		}
	}
	#endregion
}
