using Dravodor.JalmeZo.ApplicationServer;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using DS;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Routes;
using System;
using System.Collections.Generic;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Routing.Utils
{
    /// <summary>
    /// Manages the route (create, start)
    /// </summary>
    public class Route
    {
        /// <summary>
        /// Only the constructor that takes a transaction manager sets _Trans; a Route built from an
        /// existing ID has no _Trans, and CreateRoute rejects it.
        /// </summary>
        private IObjectDataManager _Obj;
        private ApplicationServer.ITransactionManager _Trans;
        private OID _UserID;
        private RouteTypes _RouteType;

        /// <summary>
        /// The document ID for which the route was formed
        /// </summary>
        public OID DocumentID { get; private set; }

        /// <summary>
        /// Steps run in the order they were added; each step is linked after the points of the step
        /// before it.
        /// </summary>
        private List<RouteStep> _Steps = new List<RouteStep>();

        /// <summary>
        /// Maintains a route for working with an object in the database
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="trans"></param>
        /// <param name="userID">Author</param>
        /// <param name="routeID">Route ID to create; if not specified, it will be generated automatically</param>
        /// <param name="routeType"></param>
        /// <param name="documentID">Document ID for which the route was formed</param>
        public Route(IObjectDataManager obj, ApplicationServer.ITransactionManager trans, OID userID, OID routeID, RouteTypes routeType, OID documentID)
        {
            _Obj = obj ?? throw new ArgumentNullException("obj");
            _Trans = trans ?? throw new ArgumentNullException("trans");
            _RouteType = routeType;
            _UserID = userID;
            ID = routeID;
            // An empty or unspecified route ID gets a new OID, so callers may pass Unspecified and
            // read the generated value from ID afterwards.
            if (ID.IsEmptyOrUnspecified())
                ID = ApplicationServer.Converters.OID.NewOID(RoutesStorage.OID._base);
            DocumentID = documentID;
            // The route is always attached to a document's route list in CreateRoute, so a missing
            // document ID is rejected here rather than during the transaction.
            if (DocumentID.IsEmptyOrUnspecified())
                throw new ArgumentException("documentID");
        }

        /// <summary>
        /// Designed to interact with an existing route
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="routeID"></param>
        public Route(IObjectDataManager obj, OID routeID)
        {
            // This constructor leaves _Trans, DocumentID and the route type unset; it is only for
            // reading state such as Finished, not for CreateRoute or starting by document.
            _Obj = obj ?? throw new ArgumentNullException("obj");
            ID = routeID;
        }

        /// <summary>
        /// Adds a step to the route (steps are executed in a sequence)
        /// </summary>
        /// <param name="points">Points of the current step</param>
        public void AddStep(params RoutePoint[] points)
        {
            // _Steps is created by its initializer, so this check only matters if the field is
            // ever set to null.
            if (_Steps == null) _Steps = new List<RouteStep>();
            // The step is bound to this.ID now, so ID must not change after steps are added.
            var step = new RouteStep(_Obj, this.ID, points);
            _Steps.Add(step);
        }

        /// <summary>
        /// List of route points
        /// </summary>
        public RoutePoint[] Points
        {
            get
            {
                // Returns null, not an empty array, when no steps have been added; callers must
                // check for null.
                RoutePoint[] rez = null;
                if (_Steps != null && _Steps.Count > 0)
                {
                    List<RoutePoint> lst = new List<RoutePoint>();
                    for (int i = 0; i < _Steps.Count; i++)
                    {
                        lst.AddRange(this._Steps[i].Points);
                    }
                    rez = lst.ToArray();
                }
                return rez;
            }
        }

        /// <summary>
        /// ID routes in the database
        /// </summary>
        public OID ID { get; private set; }

        /// <summary>
        /// Whether the route can be removed automatically (true if all points are created as approved)
        /// </summary>
        public bool AllowAutomaticRemoving { get; set; }

        /// <summary>
        /// Is the route over or not
        /// </summary>
        public bool Finished
        {
            get
            {
                var prp = _Obj.GetProperties(this.ID, BusinessLogic.Routes.Schema.Route.Attributes.FinishDate.Tag);
                // A null result is taken to mean the route object does not exist in the database.
                if (prp == null) throw new ApplicationException(string.Format(Resources.ExceptionWorkflowNotExists, this.ID.ToStringRepresentation()));
                // The finish date property is only present once the route has finished, so its tag
                // being returned at the first position is the test for completion.
                if (prp[0].PropertyTag.IsEquals(BusinessLogic.Routes.Schema.Route.Attributes.FinishDate.Tag)) return true;
                else return false;
            }
        }

        /// <summary>
        /// Determines the type of route from the category
        /// </summary>
        /// <param name="routeCategory"></param>
        /// <returns></returns>
        public static RouteTypes GetRouteTypeFromCategory(OID routeCategory)
        {
            // Unknown categories fall back to RouteTypes.Route instead of failing, unlike the
            // reverse mapping below, which throws.
            RouteTypes rez = RouteTypes.Route;
            if (routeCategory.IsEquals(BusinessLogic.Routes.Schema.Route.Category.OID)) rez = RouteTypes.Route;
            else if (routeCategory.IsEquals(BaseRoute.Category.OID)) rez = RouteTypes.RouteForDocuments;
            else if (routeCategory.IsEquals(Execution.Category.OID)) rez = RouteTypes.ExecutionRoute;
            else if (routeCategory.IsEquals(Approval.Category.OID)) rez = RouteTypes.ApprovalRoute;
            else if (routeCategory.IsEquals(Signature.Category.OID)) rez = RouteTypes.SignatureRoute;
            else if (routeCategory.IsEquals(Registration.Category.OID)) rez = RouteTypes.RegistrationRoute;
            return rez;
        }

        /// <summary>
        /// Determines the route category from the route type
        /// </summary>
        /// <param name="routeType"></param>
        /// <param name="namePattern"></param>
        /// <returns></returns>
        private OID _GetRouteCategoryFromRouteType(RouteTypes routeType, out string namePattern)
        {
            var categoryOID = ApplicationServer.Converters.OID.Unspecified;
            switch (routeType)
            {
                case RouteTypes.Route:
                    categoryOID = BusinessLogic.Routes.Schema.Route.Category.OID;
                    namePattern = Resources.WorkflowNamePattern;
                    break;
                case RouteTypes.RouteForDocuments:
                    categoryOID = BaseRoute.Category.OID;
                    namePattern = Resources.WorkflowNamePatternForDocs;
                    break;
                case RouteTypes.ExecutionRoute:
                    categoryOID = Execution.Category.OID;
                    namePattern = Resources.WorkflowNamePatternExecution;
                    break;
                case RouteTypes.ApprovalRoute:
                    categoryOID = Approval.Category.OID;
                    namePattern = Resources.WorkflowNamePatternApproval;
                    break;
                case RouteTypes.SignatureRoute:
                    categoryOID = Signature.Category.OID;
                    namePattern = Resources.WorkflowNamePatternSign;
                    break;
                case RouteTypes.RegistrationRoute:
                    categoryOID = Registration.Category.OID;
                    namePattern = Resources.WorkflowNamePatternRegistration;
                    break;
                default:
                    // Every RouteTypes value must have a case here; a new enum member without one
                    // makes CreateRoute throw.
                    throw new ArgumentException("routeType");
            };
            return categoryOID;
        }

        /// <summary>
        /// Routes the root object (BusinessLogic)
        /// </summary>
        /// <param name="mgr"></param>
        public void CreateRoute(IManager mgr)
        {
            // The storage manager is looked up by the module name "Business logic"; a null result
            // is rejected by the overload below.
            IRouteStorageManager sm = (IRouteStorageManager)mgr.GetExternalModuleInterface("Business logic", typeof(IRouteStorageManager).FullName);
            CreateRoute(sm);
        }

        /// <summary>
        /// Creates a route based on steps and points
        /// </summary>
        /// <param name="routeStorageManager"></param>
        public void CreateRoute(IRouteStorageManager routeStorageManager)
        {
            if (routeStorageManager == null) throw new ArgumentNullException("routeStorageManager");
            // Guards against use after the read-only constructor, which has no transaction
            // manager.
            if (_Trans == null) throw new ApplicationException("_Trans == null wrong constructor used");

            var properties = new List<ObjectProperty>();
            string userName = _Obj.GetObjectDisplayName(this._UserID);
            string namePattern;
            var catOID = _GetRouteCategoryFromRouteType(_RouteType, out namePattern);
            // The name pattern takes the document's display name as {0} and the author's as {1}.
            string name = string.Format(namePattern, _Obj.GetObjectDisplayName(DocumentID), userName);
            properties.Add(ObjectPropertyBuilder.Create(catOID, PropertyTags.ObjectCategoryOID));
            properties.Add(ObjectPropertyBuilder.Create(name, PropertyTags.DisplayName));
            properties.Add(ObjectPropertyBuilder.Create(DocumentID, BusinessLogic.Routes.Schema.Route.Attributes.LinkedDocument.Tag));
            properties.Add(ObjectPropertyBuilder.Create(_UserID, BusinessLogic.Routes.Schema.Route.Attributes.Author.Tag));
            // The flag is written only when true, so an absent property means automatic removal is
            // not allowed.
            if (this.AllowAutomaticRemoving)
                properties.Add(ObjectPropertyBuilder.Create(true, BusinessLogic.Routes.Schema.Route.Attributes.AllowAutomaticRemoving.Tag));

            // Joins an outer transaction if one exists; in that case trans is null and the commit
            // is left to the outer owner.
            using (var trans = _Trans.BeginTransactionIfNotExist())
            {
                OID storageID = ApplicationServer.Converters.OID.Unspecified;
                storageID = routeStorageManager.GetRouteStorage();
                // The route object must exist before any step is added, because each step reads
                // and writes children of this ID.
                _Obj.CreateObjectWithOID(storageID, RoutesStorage.Attributes.Routes.Tag, this.ID, properties.ToArray());

                if (_Steps != null && _Steps.Count > 0)
                {
                    for (int i = 0; i < _Steps.Count; i++)
                    {
                        // Steps are added in list order; each one finds the current last points,
                        // so reordering this loop changes the route graph.
                        _Steps[i].AddToRoute();
                    }
                }

                // The document is linked only after all points exist, inside the same transaction,
                // so a failure leaves no partial link once rolled back.
                _Obj.AddChild(DocumentID, BusinessLogic.Routes.Schema.Document.Attributes.Routes.Tag, this.ID);
                
                // No commit when an outer transaction owns the work; an exception before this line
                // disposes the transaction without committing.
                if (trans != null) trans.Commit();
            }
        }
    }
}
