/*
 * Defines a route model in which a Route owns an array of RoutePoint objects and each point stores
 * only the OIDs of its next points. Every forward or backward query resolves those OIDs through
 * the route's OID-to-point map, which is built lazily. Assigning Route.Points links each point
 * back to its route, fills parallel OID and category arrays and resets the map; a point's previous
 * points can only be computed after that link exists. Forward and backward searches share one
 * depth-first walker that records visited OIDs, so each point is reported at most once per call,
 * even in cyclic routes. The hand-written setters on Route, Route2 and RoutePoint OR a flag into a
 * Fields bitmask that records which values were actually assigned.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.Serialization;
using System.Text;


namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes
{
    /// <summary>
    /// Исключения, выбрасываемые при ошибках, связанных с маршрутами.
    /// </summary>
    [Serializable()]
    public class RouteException : Exception
    {
        /// <summary>
        /// Создает новый экземпляр RouteException.
        /// </summary>
        public RouteException()
            : base()
        {
        }

        /// <summary>
        /// Создает новый экземпляр RouteException.
        /// </summary>
        public RouteException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Создает новый экземпляр RouteException.
        /// </summary>
        public RouteException(string message, Exception innerException)
            :base(message, innerException)
        {
        }

        /// <summary>
        /// Создает новый экземпляр RouteException.
        /// </summary>
        public RouteException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// Исключения, выбрасываемые при ошибках, возникающих в период проверки
    /// корректности маршрута в проводнике по маршруту.
    /// </summary>
    [Serializable()]
    public class RouteValidationException : Exception
    {
        /// <summary>
        /// Создает новый экземпляр RouteValidationException.
        /// </summary>
        public RouteValidationException()
            : base()
        {
        }

        /// <summary>
        /// Создает новый экземпляр RouteValidationException.
        /// </summary>
        public RouteValidationException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Создает новый экземпляр RouteValidationException.
        /// </summary>
        public RouteValidationException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Создает новый экземпляр RouteValidationException.
        /// </summary>
        public RouteValidationException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// Исключения, выбрасываемые при ошибках, возникающих в период проверки
    /// корректности маршрута.
    /// </summary>
    [Serializable()]
    public class InvalidRouteException : Exception
    {
        /// <summary>
        /// Создает новый экземпляр InvalidRouteException.
        /// </summary>
        public InvalidRouteException()
            : base()
        {
        }

        /// <summary>
        /// Создает новый экземпляр InvalidRouteException.
        /// </summary>
        public InvalidRouteException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Создает новый экземпляр InvalidRouteException.
        /// </summary>
        public InvalidRouteException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Создает новый экземпляр InvalidRouteException.
        /// </summary>
        public InvalidRouteException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    // данные о точке (для создания маршрута по шаблону)
    [Serializable()]
    public class PointNode
    {
        /// <summary>
        /// OID категории объекта "Точка".
        /// </summary>
        public DS.OID PointOID
        {
            get;
            set;
        }
        
        /// <summary>
        /// Относительный шаг точки (от начала маршрута).
        /// </summary>
        public int Step
        {
            get;
            set;
        }

        /// <summary>
        /// Child nodes of this template point; ForEach reaches them only through its isRecursive
        /// predicate, and null means the node has no children.
        /// </summary>
        public PointNode[] Children
        {
            get;
            set;
        }

        /// <summary>
        /// Visits only the given top-level array: with no predicate supplied, Children are never
        /// descended into.
        /// </summary>
        public static void ForEach(PointNode[] nodes, Action<PointNode> action)
        {
            ForEach(nodes, action, null);
        }

        /// <summary>
        /// Walks depth-first in pre-order: each node is passed to action before its children, and a
        /// node's Children are visited only when isRecursive returns true for that node. For
        /// [A(children [B(children [C])])] with isRecursive true only for A, action sees A then B,
        /// and C is skipped. A null action still lets the walk recurse, a null array is a no-op,
        /// and no visited set is kept, so the Children links must form a tree.
        /// </summary>
        public static void ForEach(PointNode[] nodes, Action<PointNode> action, Predicate<PointNode> isRecursive)
        {
            //обработка массива указателей рекурсивно.
            if (nodes == null)
            {
                return;
            }
            for (int i = 0; i < nodes.Length; i++)
            {
                if (action != null)
                {
                    action(nodes[i]);
                }

                if (isRecursive != null && isRecursive(nodes[i]))
                {
                    ForEach(nodes[i].Children, action, isRecursive);
                }
            }
        }
    }
}

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes
{
    /// <summary>
    /// Strongly typed reader for this assembly's embedded route strings; every lookup goes through
    /// the shared ResourceManager and the Culture override.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {

        private static global::System.Resources.ResourceManager resourceMan;

        /// <summary>
        /// Null by default; a null culture passed to ResourceManager.GetString makes it use the
        /// current thread's UI culture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources()
        {
        }

        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // Created lazily without a lock, so concurrent first reads may each build a
                // manager; the assignment that runs last is the one kept.
                if ((resourceMan == null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на This is not a point.
        /// </summary>
        internal static string ThisIsNotAPoint
        {
            get
            {
                // ResourceManager.GetString returns null if the key is missing from the resources
                // it searches.
                return ResourceManager.GetString("ThisIsNotAPoint", resourceCulture);
            }
        }
    }
}

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes
{    
    /// <summary>
    /// Класс, представляющий описание маршрута.
    /// </summary>
    [Serializable()]
    public class Route
    {
        /// <summary>
        /// Конструктор класса Route.
        /// </summary>
        public Route()
        {
        }


        /// <summary>
        /// Each property backed by a field like this one ORs its RouteFields flag into _Fields in
        /// its setter. Fields therefore reports which values were assigned, even when the assigned
        /// value equals the default.
        /// </summary>
        private DS.OID _OID = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID;
        /// <summary>
        /// OID маршрута.
        /// </summary>
        public DS.OID OID
        {
            get
            {
                return _OID;
            }
            set
            {
                _Fields |= RouteFields.OID;
                _OID = value;
            }
        }


        private DS.OID _CategoryOID = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID;
        /// <summary>
        /// OID категории маршрута.
        /// </summary>
        public DS.OID CategoryOID
        {
            get
            {
                return _CategoryOID;
            }
            set
            {
                _Fields |= RouteFields.CategoryOID;
                _CategoryOID = value;
            }
        }


        private DS.OID _Author = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID;
        /// <summary>
        /// Ответственный за создание маршрута.
        /// Пользователь, создавший маршрут.
        /// </summary>
        public DS.OID Author
        {
            get
            {
                return _Author;
            }
            set
            {
                _Fields |= RouteFields.Author;
                _Author = value;
            }
        }


        private DS.OID _LinkedDocument = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID;
        /// <summary>
        /// Объект, к которому привязан маршрут.
        /// </summary>
        public DS.OID LinkedDocument
        {
            get
            {
                return _LinkedDocument;
            }
            set
            {
                _Fields |= RouteFields.LinkedDocument;
                _LinkedDocument = value;
            }
        }


        private string _DisplayName = String.Empty;
        /// <summary>
        /// Наименование маршрута.
        /// </summary>
        public string DisplayName
        {
            get
            {
                return _DisplayName;
            }
            set
            {
                _Fields |= RouteFields.DisplayName;
                _DisplayName = value;
            }
        }

        /// <summary>
        /// Set only by the Points setter: element i is the OID that Points[i] had at that moment,
        /// so a point OID changed later is not reflected until Points is assigned again. Null
        /// before Points is set and whenever it is set to null.
        /// </summary>
        public DS.OID[] PointsOIDs
        {
            get;
            private set;
        }


        /// <summary>
        /// Parallel to PointsOIDs: element i is the CategoryOID of Points[i], captured when Points
        /// was assigned.
        /// </summary>
        public DS.OID[] PointsCategoryOIDs
        {
            get;
            private set;
        }

        RoutePoint[] _Points;

        /// <summary>
        /// Точки маршрута.
        /// </summary>
        public RoutePoint[] Points
        {
            get
            {
                return _Points;
            }
            set
            {
                _Fields |= RouteFields.Points;

                // Empties the OID map so the next OIDToRoutePoint read rebuilds it from the new
                // array. Replacing an element in place (route.Points[i] = p) bypasses this setter
                // and leaves the map, the parallel arrays and the point's Route link stale, so
                // change the point set by assigning a whole new array.
                _ClearCaches();

                _Points = value;
                PointsOIDs = null;
                PointsCategoryOIDs = null;

                // A null array leaves both parallel arrays null; otherwise they are sized to
                // match, and every element must be non-null because each one is dereferenced
                // below.
                if (value != null)
                {
                    PointsOIDs = new DS.OID[value.Length];
                    PointsCategoryOIDs = new DS.OID[value.Length];
                }

                if (_Points != null)
                {
                    for (int i = 0; i < _Points.Length; i++)
                    {
                        // RoutePoint.PreviousPointsOIDs relies on this back-link, so a point can
                        // only answer that query after it has passed through this setter; the
                        // assignment also sets RoutePointFields.Route on the point.
                        _Points[i].Route = this;
                        PointsOIDs[i] = _Points[i].OID;
                        PointsCategoryOIDs[i] = _Points[i].CategoryOID;
                    }
                }
            }
        }

        /// <summary>
        /// Stays default(DateTime) until assigned; check Fields for RouteFields.FinishDate or
        /// RouteFields.BeginDate to tell an unset date from a real one.
        /// </summary>
        System.DateTime _FinishDate;

        /// <summary>
        /// Дата окончания маршрута.
        /// </summary>
        public System.DateTime FinishDate
        {
            get
            {
                return _FinishDate;
            }
            set
            {
                _Fields |= RouteFields.FinishDate;
                _FinishDate = value;
            }
        }


        System.DateTime _BeginDate;
        /// <summary>
        /// Дата начала маршрута.
        /// Состояние последнего действия с маршрутом – дата создания маршрута.
        /// </summary>
        public System.DateTime BeginDate
        {
            get
            {
                return _BeginDate;
            }
            set
            {
                _Fields |= RouteFields.BeginDate;
                _BeginDate = value;
            }
        }

        /// <summary>
        /// Not serialized, so a deserialized Route starts with null here, and the map is rebuilt on
        /// the first use of OIDToRoutePoint.
        /// </summary>
        [NonSerialized()]
        private Dictionary<DS.OID, RoutePoint> _OIDToRoutePoint;

        public RouteState RouteState
        {
            get;
            set;
        }

        /// <summary>
        /// Protected so that derived route classes can record their own flags, as Route2.NextRoutes
        /// does.
        /// </summary>
        protected RouteFields _Fields;

        /// <summary>
        /// Поля маршрута, содержащие заполненные данные.
        /// </summary>
        public RouteFields Fields
        {
            get
            {
                return _Fields;
            }
        }


        #region Private and internal methods

        private void _ClearCaches()
        {
            if (_OIDToRoutePoint != null)
            {
                _OIDToRoutePoint.Clear();
            }
        }

        /// <summary>
        /// Built on demand with the OID equality comparer and refilled whenever it is empty, which
        /// covers both the first read and the state after _ClearCaches. If two points share an OID,
        /// the later one in Points wins: for points P0 and P1 that both carry OID X, the map holds
        /// X → P1. A route with an empty Points array rescans it on every read and adds nothing.
        /// </summary>
        internal Dictionary<DS.OID, RoutePoint> OIDToRoutePoint
        {
            get
            {
                if (_OIDToRoutePoint == null)
                {
                    _OIDToRoutePoint = new Dictionary<DS.OID, RoutePoint>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
                }

                if (_OIDToRoutePoint.Count == 0 && Points != null)
                {
                    for (int i = 0; i < Points.Length; i++)
                    {
                        _OIDToRoutePoint[Points[i].OID] = Points[i];
                    }
                }

                return _OIDToRoutePoint;
            }
        }

        /// <summary>
        /// Returns an array with the same length and order as the input, with null for each OID not
        /// found in this route: [A, Z] with Z unknown gives [pointA, null]. A null argument returns
        /// null rather than an empty array. Callers read the result by position, as
        /// _InternalGetPoints does with [0].
        /// </summary>
        public RoutePoint[] GetRoutePointsFromOIDs(params DS.OID[] pointsOIDs)
        {
            if (pointsOIDs == null)
            {
                return null;
            }

            List<RoutePoint> points = new List<RoutePoint>();

            for (int i = 0; i < pointsOIDs.Length; i++)
            {
                RoutePoint point = null;

                OIDToRoutePoint.TryGetValue(pointsOIDs[i], out point);

                points.Add(point);
            }

            return points.ToArray();
        }



        /// <summary>
        /// Selects which OID list to follow from a point, so one walker serves both forward and
        /// backward queries.
        /// </summary>
        delegate DS.OID[] Source(RoutePoint p);

        /// <summary>
        /// Forward variant of the walker: the neighbours of each point come from its
        /// NextPointsOIDs.
        /// </summary>
        DS.OID[] _InternalGetNextPoints(Dictionary<DS.OID, object> processedObjects, DS.OID pointOID, bool recursive, 
            Predicate<RoutePoint> predicate, Predicate<RoutePoint> recursivePredicate)
        {
            return _InternalGetPoints(processedObjects, pointOID, recursive, predicate, recursivePredicate, p => p.NextPointsOIDs);
        }

        /// <summary>
        /// Depth-first walk from pointOID. If the start point is not in the route, or its source
        /// list is null or empty, the result is empty. Each neighbour that exists in the route, is
        /// not yet in processedObjects and passes predicate is appended and marked. When recursive
        /// is set and recursivePredicate accepts that neighbour, its own neighbours are appended
        /// right after it. For A→[B, C] and B→[D], a recursive walk from A yields [B, D, C]. All
        /// levels share processedObjects, so each OID appears at most once.
        /// </summary>
        DS.OID[] _InternalGetPoints(Dictionary<DS.OID, object> processedObjects, DS.OID pointOID, bool recursive, 
            Predicate<RoutePoint> predicate, Predicate<RoutePoint> recursivePredicate, Source source)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            List<DS.OID> points = new List<DS.OID>();

            RoutePoint p = GetRoutePointsFromOIDs(pointOID)[0];

            if (p == null)
            {
                return points.ToArray();
            }

            DS.OID[] nextPoints = source(p);

            if (nextPoints == null || nextPoints.Length == 0)
            {
                return points.ToArray();
            }

            RoutePoint[] nextRoutePoints = GetRoutePointsFromOIDs(nextPoints);

            for (int i = 0; i < nextRoutePoints.Length; i++)
            {
                RoutePoint rp = nextRoutePoints[i];

                // Neighbours missing from the route are skipped without error. Only accepted
                // neighbours are marked, so a neighbour rejected by predicate here can still be
                // added when it is reached through another point. The start point is never marked,
                // so in the cycle A→B→A a recursive walk from A returns [B, A].
                if (rp != null && !processedObjects.ContainsKey(nextPoints[i]))
                {
                    if (predicate == null || predicate(rp))
                    {
                        points.Add(nextPoints[i]);
                        processedObjects[nextPoints[i]] = null;

                        if (recursive)
                        {
                            // recursivePredicate only stops descent: a neighbour it rejects is
                            // still in the result, but its own neighbours are not explored from
                            // here.
                            if (recursivePredicate == null || recursivePredicate(rp))
                            {
                                DS.OID[] foundChildren = _InternalGetPoints(processedObjects, nextPoints[i], recursive, predicate,
                                    recursivePredicate, source);

                                if (foundChildren != null)
                                {
                                    points.AddRange(foundChildren);
                                }
                            }
                        }
                    }
                }
            }

            return points.ToArray();
        }

        /// <summary>
        /// Finds predecessors by reusing the walker with a source that returns every point OID in
        /// the route and a predicate that keeps points whose NextPointsOIDs contain pointOID.
        /// Recursion is off, so only direct predecessors come back, in Points order: for A→B and
        /// C→B, GetPreviousPoints(B) gives [A, C]. Returns null when Points is null, and an empty
        /// array when pointOID is not a point of this route. A point that links to itself is its
        /// own predecessor. Each call scans all points and their next lists.
        /// </summary>
        public DS.OID[] GetPreviousPoints(DS.OID pointOID)
        {
            DS.OID[] sources = this.PointsOIDs;
            if (sources == null)
            {
                return null;
            }

            Dictionary<DS.OID, object> processedObjects = new Dictionary<DS.OID, object>(
                JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);

            return _InternalGetPoints(processedObjects, pointOID, false, p =>
            {
                DS.OID[] nextPoints = p.NextPointsOIDs;
                
                if (nextPoints == null)
                {
                    return false;
                }

                for (int i = 0; i < nextPoints.Length; i++)
                {
                    if (Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals(nextPoints[i], pointOID))
                    {
                        return true;
                    }
                }

                return false;

            }, null, p => sources);
        }


        #endregion

        #region Public methods

        /// <summary>
        /// Выдает все точки маршрута, до которых нельзя проследовать из других точек.
        /// </summary>
        /// <returns>
        /// OID точек маршрута, удовлетворяющих условию.
        /// Пустой массив выдается в случае отсутствия удовлетворяющих условию точек.
        /// </returns>
        public DS.OID[] GetFirstPoints(Predicate<RoutePoint> predicate)
        {
            if (Points == null)
            {
                return new DS.OID[0];
            }

            List<DS.OID> points = new List<DS.OID>();

            for (int i = 0; i < Points.Length; i++)
            {
                DS.OID[] previousPoints = Points[i].PreviousPointsOIDs;

                if (previousPoints == null || previousPoints.Length == 0)
                {
                    if (predicate == null || predicate(Points[i]))
                    {
                        points.Add(Points[i].OID);
                    }
                }
            }

            return points.ToArray();
        }

        public DS.OID[] GetFirstPoints()
        {
            return GetFirstPoints(null);
        }

        /// <summary>
        /// Выдает все точки маршрута, из которых нельзя проследовать к другим точкам.
        /// </summary>
        /// <returns>
        /// OID точек маршрута.
        /// Пустой массив выдается в случае отсутствия точек без следующих точек.
        /// </returns>
        public DS.OID[] GetLastPoints()
        {
            if (Points == null)
            {
                return new DS.OID[0];
            }

            List<DS.OID> points = new List<DS.OID>();

            for (int i = 0; i < Points.Length; i++)
            {
                if (Points[i].NextPointsOIDs == null || Points[i].NextPointsOIDs.Length == 0)
                {
                    points.Add(Points[i].OID);
                }
            }

            return points.ToArray();
        }

        /// <summary>
        /// Получить точки на следующем по отношению к указанной точке шаге.
        /// </summary>
        /// <param name="stepPoint">Точка шага.</param>
        /// <returns>Точки на следующем шаге.</returns>
        public DS.OID[] GetStepPoints(DS.OID stepPoint)
        {
            DS.OID[] nextPoints = GetNextPoints(stepPoint, false); 

            if (nextPoints == null || nextPoints.Length == 0)
            {
                return GetLastPoints();
            }

            RoutePoint[] nextRoutePoints = GetRoutePointsFromOIDs(nextPoints);

            Dictionary<DS.OID, object> result = new Dictionary<DS.OID, object>(JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);

            for (int i = 0; i < nextRoutePoints.Length; i++)
            {
                if (nextRoutePoints[i] != null && nextRoutePoints[i].PreviousPointsOIDs != null)
                {
                    for (int j = 0; j < nextRoutePoints[i].PreviousPointsOIDs.Length; j++)
                    {
                        // Попробуем добыть предыдущую точку.
                        RoutePoint prevPoint = GetRoutePointsFromOIDs(nextRoutePoints[i].PreviousPointsOIDs[j])[0];

                        // Предыдущая точка найдена.
                        if (prevPoint != null)
                        {
                            bool pointFound = false;

                            //Проверим, есть ли в предыдущей точка stepPoint? Если да, то groupPoint - начало развилки, дальше ее
                            //идти не надо.                                
                            if (prevPoint.PreviousPointsOIDs != null)
                            {
                                for (int k = 0; k < prevPoint.PreviousPointsOIDs.Length; k++)
                                {
                                    //Указанная точка найдена среди предыдущих
                                    pointFound = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals(
                                        prevPoint.PreviousPointsOIDs[k], stepPoint);

                                    if (pointFound)
                                    {
                                        break;
                                    }
                                }
                            }

                            // The break leaves only the j loop: this successor's predecessors
                            // listed after the matching one are not examined, while later
                            // successors are still scanned. For S→A, A→X, S→X with Points order S,
                            // A, X, the successors of S are [A, X]. A's predecessor S is added.
                            // X's predecessors are [S, A]: S is added, then A has S among its
                            // predecessors, so the loop stops and the result is {S}.
                            if (pointFound == true)
                            {
                                //BUG #1098568 Отображение маршрута некорректно при объединении после развилки.
                                break;
                            }

                            result[nextRoutePoints[i].PreviousPointsOIDs[j]] = null;
                        }
                    }
                }
            }

            return Dravodor.TemplateLibrary.Sets.GetKeyArray(result);

        }

        #region GetNextPoints
        
        /// <summary>
        /// Direct or recursive successors, with no filtering.
        /// </summary>
        public DS.OID[] GetNextPoints(DS.OID pointOID, bool recursive)
        {
            return GetNextPoints(pointOID, recursive, null, null);
        }

        /// <summary>
        /// A fresh visited set per call keeps results independent of earlier queries; an OID
        /// missing from the route yields an empty array.
        /// </summary>
        public DS.OID[] GetNextPoints(DS.OID pointOID, bool recursive, Predicate<RoutePoint> predicate, Predicate<RoutePoint> recursivePredicate)
        {
            Dictionary<DS.OID, object> processedObjects = new Dictionary<DS.OID, object>(
                JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);

            return _InternalGetNextPoints(processedObjects, pointOID, recursive, predicate, recursivePredicate);
        }

        #endregion GetNextPoints

        #endregion Public methods
    }

}

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes
{
    /// <summary>
    /// Класс, представляющий описание маршрута.
    /// </summary>
    [Serializable()]
    public class Route2 : Route
    {
        DS.OID[] _NextRoutes;

        /// <summary>
        /// OIDs of the routes this route leads to; GetPreviousRoutes inverts these links across a
        /// set of routes.
        /// </summary>
        public DS.OID[] NextRoutes
        {
            get
            {
                return _NextRoutes;
            }
            set
            {
                _NextRoutes = value;
                _Fields |= RouteFields.NextRoutes;
            }
        }

        /// <summary>
        /// Builds a reverse index from each OID listed in any Route2.NextRoutes to the set of
        /// Route2 objects that list it, then looks up fromRoute.OID. Entries that are not Route2,
        /// or whose NextRoutes is null, are skipped. The inner sets use default equality, which for
        /// these classes is reference equality, so a route that names the same next OID twice
        /// appears once: R1.NextRoutes = [R3] and R2.NextRoutes = [R3, R3] give {R1, R2} for R3.
        /// Returns null when no route leads to fromRoute; allRoutes and fromRoute must be non-null.
        /// </summary>
        public static Route2[] GetPreviousRoutes(Route[] allRoutes, Route2 fromRoute)
        {
            Dictionary<DS.OID, Dictionary<Route2, object>> previousRoutesDictionary = new Dictionary<DS.OID, Dictionary<Route2, object>>(
                Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);

            for (int i = 0; i < allRoutes.Length; i++)
            {
                Route2 route2 = allRoutes[i] as Route2;
                if (route2 != null && route2.NextRoutes != null)
                {
                    for (int j = 0; j < route2.NextRoutes.Length; j++)
                    {
                        Dictionary<Route2, object> previousRoutes;
                        if (!previousRoutesDictionary.TryGetValue(route2.NextRoutes[j], out previousRoutes))
                        {
                            previousRoutes = new Dictionary<Route2, object>();
                            previousRoutesDictionary.Add(route2.NextRoutes[j], previousRoutes);
                        }
                        previousRoutes[route2] = null;
                    }
                }
            }

            Dictionary<Route2, object> previousRoutesFor;
            if (previousRoutesDictionary.TryGetValue(fromRoute.OID, out previousRoutesFor))
            {
                return Dravodor.TemplateLibrary.Sets.GetKeyArray(previousRoutesFor);
            }

            return null;
        }
    }

    [Serializable()]
    public class Route3 : Route2
    {
        public DS.ObjectProperty[] AdditionalProperties
        {
            get;
            set;
        }
    }
}

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes
{
    [Serializable()]
    public class RouteOperationResult
    {
        /// <summary>
        /// Результат исполнения маршрута в общем виде: удача/неудача.
        /// </summary>
        public bool Success
        {
            get;
            set;
        }

        /// <summary>
        /// В случае неудачного исполнения маршрута - ошибка, выставленная
        /// исполнителем.
        /// </summary>
        public string Message
        {
            get;
            set;
        }
    }
}

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes
{
    [Serializable()]
    public class RoutePoint2 : RoutePoint
    {
        public DS.ObjectProperty[] AdditionalPropepries
        {
            get;
            set;
        }
    }

    // точка маршрута
    [Serializable()]
    public class RoutePoint
    {
        /// <summary>
        /// Конструктор класса RoutePoint.
        /// </summary>
        public RoutePoint()
        {
        }

        /// <summary>
        /// Same pattern as Route: each setter in this class ORs its RoutePointFields flag into
        /// _Fields.
        /// </summary>
        DS.OID _OID = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID;

        /// <summary>
        /// OID точки маршрута.
        /// </summary>
        public DS.OID OID
        {
            get
            {
                return _OID;
            }
            // Changing the OID of a point that is already in a route does not update the route's
            // OID map or PointsOIDs; reassign Route.Points afterwards so that lookups find the
            // point.
            set
            {
                _Fields |= RoutePointFields.OID;
                _OID = value;
            }
        }


        DS.OID _CategoryOID = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID;

        /// <summary>
        /// OID категории объекта "Точка".
        /// </summary>
        public DS.OID CategoryOID
        {
            get
            {
                return _CategoryOID;
            }
            set
            {
                _Fields |= RoutePointFields.CategoryOID;
                _CategoryOID = value;
            }
        }


        DS.OID _AuthorOID = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID;

        /// <summary>
        /// OID пользователя, создавшего точку маршрута.
        /// </summary>
        public DS.OID AuthorOID
        {
            get
            {
                return _AuthorOID;
            }
            set
            {
                _Fields |= RoutePointFields.Author;
                _AuthorOID = value;
            }
        }


        /// <summary>
        /// Defaults to Converters.OID.Unspecified, not to the Objects.UnspecifiedObjectOID used by
        /// the other OID fields of this class.
        /// </summary>
        DS.OID _LinkedDocumentOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;

        /// <summary>
        /// Связанный с точкой маршрута объект. 
        /// В случае если этот объект удаляется, то если 
        /// в параметрах точки 
        /// "Удалять точку, если удален внешний объект, с которым она связана"
        /// включена,
        /// то в случае удаления объекта точка в маршруте также удаляется. 
        /// </summary>
        public DS.OID LinkedDocument
        {
            get
            {
                return _LinkedDocumentOID;
            }
            set
            {
                _Fields |= RoutePointFields.LinkedDocument;
                _LinkedDocumentOID = value;
            }
        }


        DS.OID _ExecutorOID = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID;

        /// <summary>
        /// OID пользователя или группы пользователей, ответственных за точку.
        /// </summary>
        public DS.OID ExecutorOID
        {
            get
            {
                return _ExecutorOID;
            }
            set
            {
                _Fields |= RoutePointFields.Executor;
                _ExecutorOID = value;
            }
        }


        string _DisplayName = String.Empty;
        /// <summary>
        /// Имя, отображаемое с иконшкой и типом точки в списке.
        /// </summary>
        public string DisplayName
        {
            get
            {
                return _DisplayName;
            }
            set
            {
                _Fields |= RoutePointFields.DisplayName;
                _DisplayName = value;
            }
        }


        /// <summary>
        /// Point dates stay default(DateTime) until assigned; Fields tells an unset date from a
        /// real one.
        /// </summary>
        DateTime _ExecutorExaminationDate;

        /// <summary>
        /// Дата рассмотрения точки маршрута исполнителем.
        /// Используется только для точек-согласований.
        /// </summary>
        public DateTime ExecutorExaminationDate
        {
            get
            {
                return _ExecutorExaminationDate;
            }
            set
            {
                _Fields |= RoutePointFields.ExecutorExaminationDate;
                _ExecutorExaminationDate = value;
            }
        }


        DateTime _EstimatedFinishDate;

        /// <summary>
        /// Дата истечения срока выполнения работ.
        /// </summary>
        public DateTime EstimatedFinishDate
        {
            get
            {
                return _EstimatedFinishDate;
            }
            set
            {
                _Fields |= RoutePointFields.EstimatedFinishDate;
                _EstimatedFinishDate = value;
            }
        }


        DateTime _FinishDate;

        public DateTime FinishDate
        {
            get
            {
                return _FinishDate;
            }
            set
            {
                _Fields |= RoutePointFields.FinishDate;
                _FinishDate = value;
            }
        }


        DateTime _BeginDate;

        public DateTime BeginDate
        {
            get
            {
                return _BeginDate;
            }
            set
            {
                _Fields |= RoutePointFields.BeginDate;
                _BeginDate = value;
            }
        }


        DS.OID[] _NextPoints;

        /// <summary>
        /// Outgoing links of this point and the only stored edge data: predecessors, first and last
        /// points and step points are all derived from these lists across the route. The OIDs are
        /// resolved through the owning route, and the walker skips any OID that names no point.
        /// </summary>
        public DS.OID[] NextPointsOIDs
        {
            get
            {
                return _NextPoints;
            }
            set
            {
                _Fields |= RoutePointFields.NextPoints;

                _ClearCaches();

                _NextPoints = value;
            }
        }

        /// <summary>
        /// Back-reference set by Route.Points. The field is not marked NonSerialized, so
        /// serializing a point also serializes the route it refers to, including that route's other
        /// points.
        /// </summary>
        Route _Route;

        /// <summary>
        /// Маршрут, которому принадлежит точка.
        /// </summary>
        public Route Route
        {
            get
            {
                return _Route;
            }
            set
            {
                _Fields |= RoutePointFields.Route;
                _Route = value;
            }
        }

        RoutePointFields _Fields;

        /// <summary>
        /// Поля точки маршрута, содержащие заполненные данные.
        /// </summary>
        public RoutePointFields Fields
        {
            get
            {
                return _Fields;
            }
        }

        bool _Active;
        /// <summary>
        /// Индикатор активности точки маршрута.
        /// </summary>
        public bool Active
        {
            get
            {
                return _Active;
            }
            set
            {
                _Fields |= RoutePointFields.Active;
                _Active = value;
            }
        }

        /// <summary>
        /// Внутренний метод, очищающий кэш точек маршрута.
        /// </summary>
        private void _ClearCaches()
        {

        }

        /// <summary>
        /// Cвязанные точки.
        /// </summary>
        /// <remarks>
        /// Свойство не хранит данных: перед передачей в сервер (в параметрах метода) нужно очистить свойство Route, 
        /// иначе свойство LinkedPoints становится бессмысленным.
        /// </remarks>
        public DS.OID[] LinkedPoints
        {
            // Returns null on every read; assigning a value only records
            // RoutePointFields.LinkedPoints and discards the value.
            get
            {
                return null;
            }
            set
            {
                _Fields |= RoutePointFields.LinkedPoints;
            }
        }

        /// <summary>
        /// Предыдущие точки.
        /// </summary>
        public DS.OID[] PreviousPointsOIDs
        {
            // Computed on every read by scanning the owning route. It throws
            // NullReferenceException when Route is unset, returns null when the route has no
            // Points array, and returns an empty array when this point's OID is not among the
            // route's points.
            get
            {
                return this.Route.GetPreviousPoints(this.OID);
            }
        }
    }




    public class RoutePointsByCategory
    {
        /// <summary>
        /// Resolves pointsOIDs in evContext.Route, then makes one batched IsOrInheritedFrom call
        /// that pairs each point's CategoryOID with the entry at the same index of the array built
        /// from categoryOID. The returned OIDs and resultPoints both keep input order and
        /// duplicates: for [P1, P2] and a batch answer of [false, true], both hold only P2. An OID
        /// not found in the route throws ApplicationException, naming the point and evContext.OID,
        /// before the batch call is made.
        /// </summary>
        public static DS.OID[] FilterByCategory(IRouteContext evContext, DS.OID categoryOID, DS.OID[] pointsOIDs, out RoutePoint[] resultPoints)
        {
            if (evContext == null)
            {
                throw new ArgumentNullException("evContext");
            }

            if (DS.OIDExtensions.IsEmptyOrUnspecified(categoryOID))
            {
                throw new ArgumentException("categoryOID.IsEmptyOrUnspecified", "categoryOID");
            }

            // An empty array is rejected like null, so callers must check for the no-points case
            // before calling.
            if (pointsOIDs == null || pointsOIDs.Length == 0)
            {
                throw new ArgumentException("pointsOIDs", "pointsOIDs");
            }

            RoutePoint[] points = evContext.Route.GetRoutePointsFromOIDs(pointsOIDs);

            DS.OID[] pointCategoryOIDs = new DS.OID[pointsOIDs.Length];

            DS.OID[] categoryOIDs = DS.OIDExtensions.CreateArray(categoryOID, pointsOIDs.Length);

            for (int i = 0; i < points.Length; i++)
            {
                RoutePoint p = points[i];

                if (p == null)
                {
                    throw new ApplicationException(String.Format(
                        "Point {0} not found in route {1}",
                        DS.OIDExtensions.ToStringRepresentation(pointsOIDs[i]),
                        DS.OIDExtensions.ToStringRepresentation(evContext.OID)));
                }

                pointCategoryOIDs[i] = p.CategoryOID;
            }

            bool[] result = evContext.Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(pointCategoryOIDs, categoryOIDs);

            List<DS.OID> _resultPoints = new List<DS.OID>();

            List<RoutePoint> _resultRoutePoints = new List<RoutePoint>();

            for (int i = 0; i < pointsOIDs.Length; i++)
            {
                // result[i] is read as the answer for pointsOIDs[i] and points[i].
                if (result[i])
                {
                    RoutePoint p = points[i];

                    _resultPoints.Add(p.OID);
                    _resultRoutePoints.Add(p);
                }
            }

            resultPoints = _resultRoutePoints.ToArray();

            return _resultPoints.ToArray();
        }
    }
}

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes
{
    [Serializable()]
    public class TemplateCreateEventArgs
    {
        /// <summary>
        /// Used as a set: only the keys matter and every value is null, so adding a tag twice keeps
        /// one entry.
        /// </summary>
        Hashtable _ExcludedTags = new Hashtable();

        /// <summary>
        /// Returns a fresh copy on each read, so changing the array does not affect the set;
        /// Hashtable key order is unspecified, so callers should not rely on it.
        /// </summary>
        public DS.TPropertyTag[] ExcludedTags
        {
            get
            {
                DS.TPropertyTag[] result = new DS.TPropertyTag[_ExcludedTags.Count];

                _ExcludedTags.Keys.CopyTo(result, 0);

                return result;
            }
        }

        /// <summary>
        /// A null tags array throws NullReferenceException at tags.Length; tags already present are
        /// simply overwritten.
        /// </summary>
        public void AddExcludedTags(params DS.TPropertyTag[] tags)
        {
            for (int i = 0; i < tags.Length; i++)
            {
                _ExcludedTags[tags[i]] = null;
            }
        }

        /// <summary>
        /// Removing a tag that is not in the set does nothing.
        /// </summary>
        public void RemoveExcludedTags(params DS.TPropertyTag[] tags)
        {
            for (int i = 0; i < tags.Length; i++)
            {
                _ExcludedTags.Remove(tags[i]);
            }
        }

        public ApplicationServer.ISession Session
        {
            get;
            set;
        }

        public DS.TPropertyTag ContainerTag
        {
            get;
            set;
        }

        public DS.OID ParentObjectOID
        {
            get;
            set;
        }

        public DS.OID ExistingRouteOID
        {
            get;
            set;
        }

        public DS.OID TemplateOID
        {
            get;
            set;
        }

        /// <summary>
        /// ParentObjectOID, ExistingRouteOID and TemplateOID start as Converters.OID.Unspecified so
        /// that an unset value can be recognized; ContainerTag keeps its type's default.
        /// </summary>
        public TemplateCreateEventArgs(ApplicationServer.ISession session)
        {
            Session = session;
            ParentObjectOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
            ExistingRouteOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
            TemplateOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
        }
    }

}
