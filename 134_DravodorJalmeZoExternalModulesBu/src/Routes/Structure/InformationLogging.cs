/*
 * Writes a readable trace of one route into a caller's list of strings: a header line with name,
 * identifier, author and point count, then one line per route point. LogWorkflow reads the route's
 * properties, then fetches all point properties in one batch call. It builds a PointInfo for each
 * point, which loads its values from the property array and formats its own line. Values are taken
 * by array position, so each property array must follow the order of the tags requested.
 */
namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Structure {
    using System;
    using System.Collections.Generic;

    using DS;

    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
    using Dravodor.TemplateLibrary;

    using OIDConverter = Dravodor.JalmeZo.ApplicationServer.Converters.OID;


    /// <summary>
    /// Класс для формирования лога о пути рабочего процесса
    /// </summary>
    public class InformationLogging {

	private IObjectDataManager _Obj;


	public InformationLogging(IObjectDataManager obj) {
	    _Obj = obj ?? throw new ArgumentNullException("obj");
	}


	public void LogWorkflow(OID routeID, List<string> destLog) {
	    // The returned array follows request order: 0 display name, 1 route points, 2 author. Each
	    // slot is read only if its tag matches, otherwise that value keeps its default.
	    ObjectProperty[] routeProperties = _Obj.GetProperties(routeID,
		PropertyTags.DisplayName, Route.Attributes.RoutePoints.Tag, Route.Attributes.Author.Tag);

	    // A null result is treated as a missing route: one line is logged and nothing more.
	    if (routeProperties == null) {
		destLog.Add("Route not exists: " + routeID.ToStringRepresentation());
		return;
	    }

	    string routeName = string.Empty;
	    if (routeProperties[0].PropertyTag.IsEquals(PropertyTags.DisplayName))
		routeName = routeProperties[0].Value.GetstrVal();

	    string authorInfo = string.Empty;
	    if (routeProperties[2].PropertyTag.IsEquals(Route.Attributes.Author.Tag)) {
		OID authorID = routeProperties[2].Value.GetoidVal();
		// The author appears as display name followed by the identifier in parentheses.
		authorInfo = _Obj.GetObjectDisplayName(authorID) + " (" + authorID.ToStringRepresentation() + ")";
	    }

	    OID[] pointsInRoute = null;
	    int pointCount = 0;

	    // Without the route points property the count stays 0 and no point lines follow.
	    if (routeProperties[1].PropertyTag.IsEquals(Route.Attributes.RoutePoints.Tag)) {
		pointsInRoute = routeProperties[1].Value.GetMVoidVal();
		pointCount = pointsInRoute.Length;
	    }

	    string routeInfo = string.Format("Route: {0} {1} Author: {2}, points: {3}",
		routeName, routeID.ToStringRepresentation(), authorInfo, pointCount);

	    destLog.Add(routeInfo);


	    if (pointsInRoute != null && pointsInRoute.Length > 0) {
		// One call fetches every point; row i of the result belongs to pointsInRoute[i], which the
		// loop below relies on.
		ObjectProperty[][] pointsInRouteProperties = _Obj.GetProperties(pointsInRoute, PointInfo.TAGS);

		Dictionary<OID, PointInfo> pointsInfo = new Dictionary<OID, PointInfo>(OIDConverter.EqualityComparer.Instance);

		for (int i = 0; i < pointsInRoute.Length; i++) {
		    ObjectProperty[] properties = pointsInRouteProperties[i];
		    // A null row marks a missing point; it still gets a line, flagged as not existing, and
		    // loading is skipped.
		    bool exists = properties != null;

		    PointInfo info = new PointInfo(pointsInRoute[i], exists);
		    pointsInfo[info.ID] = info;

		    if (exists)
			info.LoadFromProps(properties);
		    info.Log(destLog);
		}
	    }
	}
    }



    internal class PointInfo {
	/// <summary>
	/// The order of these tags fixes the indexes LoadFromProps reads, so reordering or adding tags
	/// must be matched there; arrays of any other length are rejected.
	/// </summary>
	public static readonly TPropertyTag[] TAGS = new TPropertyTag[] {
	    PropertyTags.DisplayName,			// Название
	    PropertyTags.ObjectCategoryOID,		// Категория РТ
	    RoutePoint.Attributes.Executor.Tag,		// Исполнитель
	    RoutePoint.Attributes.Active.Tag,		// Статус активности
	    RoutePoint.Attributes.FinishDate.Tag,	// Дата окончания
	    RoutePoint.Attributes.NextRoutePoints.Tag		// Следующие РТ
	};


	public PointInfo(OID id, bool exists) {
	    ID = id;
	    Exists = exists;

	    // The identifiers get Unspecified up front so Log has a value to print when those
	    // properties are not returned.
	    CategoryID = ExecutorID = OIDConverter.Unspecified;
	}


	public bool Exists { get; private set; }
	public OID ID { get; private set; }
	public string Name { get; private set; }
	public OID CategoryID { get; private set; }
	public OID ExecutorID { get; private set; }
	public bool Active { get; private set; }
	public DateTime FinishDate { get; private set; }
	public Dictionary<OID, object> NextPoints { get; private set; }
	public OID[] NextPointsIDs { get; private set; }


	public void LoadFromProps(ObjectProperty[] props) {
	    if (props == null)
		throw new ArgumentNullException("props");

	    if (props.Length != TAGS.Length)
		throw new ArgumentException("props.Length != TAGS.Length", "TAGS");


	    if (props[0].PropertyTag.IsEquals(PropertyTags.DisplayName))
		Name = props[0].Value.GetstrVal();

	    if (props[1].PropertyTag.IsEquals(PropertyTags.ObjectCategoryOID))
		CategoryID = props[1].Value.GetoidVal();

	    if (props[2].PropertyTag.IsEquals(RoutePoint.Attributes.Executor.Tag))
		ExecutorID = props[2].Value.GetoidVal();

	    if (props[3].PropertyTag.IsEquals(RoutePoint.Attributes.Active.Tag))
		Active = props[3].Value.GetbVal();


	    if (props[4].PropertyTag.IsEquals(RoutePoint.Attributes.FinishDate.Tag))
		FinishDate = DateTime.FromFileTime(props[4].Value.GettVal()).ToLocalTime();

	    if (props[5].PropertyTag.IsEquals(RoutePoint.Attributes.NextRoutePoints.Tag)) {
		NextPointsIDs = props[5].Value.GetMVoidVal();
		NextPoints = new Dictionary<OID, object>(OIDConverter.EqualityComparer.Instance);
		// Keeps the raw array, which Log uses, and also a dictionary keyed by the same
		// identifiers.
		Sets.FillDictionary(NextPoints, NextPointsIDs);
	    }
	}


	public void Log(List<string> destLog) {
	    if (!Exists) {
		destLog.Add("PointID: " + ID.ToStringRepresentation() + " NOT EXISTS");
		return;
	    }

	    string finishInfo = string.Empty;
	    // MinValue means no finish date was loaded, so the finish part of the line is left blank.
	    if (FinishDate != DateTime.MinValue)
		finishInfo = string.Format("FinishDate: {0}", FinishDate);

	    // Next points print as "(null)" when absent or empty, otherwise as identifiers joined with
	    // semicolons.
	    string nextPoints = "(null)";
	    if (NextPointsIDs != null && NextPointsIDs.Length > 0) {
		nextPoints = string.Join(";", OIDConverter.ToStrings(NextPointsIDs));
	    }

	    destLog.Add(string.Format("PointID: {0} {1} Category:{2} Active:{3} {4} NextPoints:{5}",
		ID.ToStringRepresentation(), Name, CategoryID.ToStringRepresentation(), Active,
		finishInfo, nextPoints));
	}
    }
}
