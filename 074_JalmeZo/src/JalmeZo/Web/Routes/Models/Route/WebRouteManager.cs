/*
 * Wraps a RouteManager built from the session and passes route deletion, stopping, copying,
 * validation, starting and template creation to it or to its ServerRouteManager. Route points are
 * created through the session instead: the route is opened, a child object of the requested
 * category is made under its route-points attribute, filled by the static helpers, and saved. The
 * static helpers set a point's route, author, task type, a date correction, linked document and
 * content, or its executor and display name. Dispose hands the owned RouteManager to
 * Disposable.TryDisposeAndClear.
 */
using System;

namespace JalmeZo.Web.Routes.Models.Route
{
    using DS;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes;
    using Dravodor.JalmeZo.ExternalModules.EDMS.Routes;
    using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes;
    using Dravodor.TemplateLibrary;
    using static JalmeZo.Web.Routes.Helpers.RouteAndRoutePointHelper;
    using Route = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Route;
    using RoutePoint = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint;
    using RoutesTemplates = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutesTemplates;
    using Library = Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema.Library.Schema.Library;

    public class WebRouteManager : IDisposable
    {
        #region Private variables

        /// <summary>
        /// Session shared with the RouteManager and also used directly for property reads and
        /// object creation.
        /// </summary>
        private readonly IJalmeZoSession _JalmeZoSession;
        /// <summary>
        /// Not readonly because Dispose passes it by ref.
        /// </summary>
        private RouteManager _RouteManager;

        #endregion


        #region Public constructors, destructors

        public WebRouteManager(IJalmeZoSession jalmeZoSession)
        {
            _JalmeZoSession = jalmeZoSession;
            _RouteManager = new RouteManager(_JalmeZoSession);
        }

        public void Dispose()
        {
            Disposable.TryDisposeAndClear(ref _RouteManager);
        }

        #endregion // Public constructors, destructors

        #region Public functions

        public string GetRouteDeleteMessageQuestion(OID routeOID)
        {
            return _RouteManager.GetRouteDeleteMessageQuestion(routeOID);
        }

        public void DeleteRoute(OID routeOID)
        {
            // Returns without deleting and without an exception when the route manager refuses
            // removal.
            if (!_RouteManager.CanRemoveRoute(routeOID)) return;

            // Only the linked document is read, because the delete call needs the document OID
            // together with the route OID.
            IPropertyValueHolder[] properties = _JalmeZoSession.GetObjectProperties(routeOID,
                new DS.TPropertyTag[] { Route.Attributes.LinkedDocument.Tag });

            // A route with no readable or existing linked document is left in place.
            if (properties == null || properties.Length == 0) return;

            if (!properties[0].Exists) return;

            DS.OID documentOID = properties[0].Property.GetoidVal();

            _RouteManager.DeleteRoute(documentOID, routeOID);
        }

        public void StopRoute(OID routeOID)
        {
            _RouteManager.ServerRouteManager.StopRoutes(new OID[] { routeOID });
        }

        public void CreateCopyRoute(OID documentOID, OID routeOID)
        {
            _RouteManager.CreateCopyRoute(documentOID, routeOID);
        }

        public void ValidateRoute(DS.OID documentOID, DS.OID routeOID)
        {
            _RouteManager.ServerRouteManager.ValidateRoute(routeOID, documentOID);
        }

        public void StartRoute(DS.OID documentOID, DS.OID routeOID)
        {
            // StartRoutes is reached only if ValidateRoute returns normally.
            ValidateRoute(documentOID, routeOID);
            _RouteManager.ServerRouteManager.StartRoutes(new DS.OID[] { routeOID });
        }

        public void CreateTemplateFromExistingRoute(DS.OID parentObjectOID, DS.OID routeOID, string routeName)
        {
            // The template is stored under the Routes attribute of the templates schema beneath
            // the given parent object.
            _RouteManager.CreateTemplateFromExistingRoute(parentObjectOID, routeOID, RoutesTemplates.Attributes.Routes.Tag,
                routeName);
        }

        public DS.OID CreateRoutePoint(DS.OID routeOID, DS.OID routePointCategoryOID)
        {
            using (IObjectHolder route = _JalmeZoSession.OpenObject(routeOID))
            {
                // One category OID is requested and the first result is taken; a null entry is
                // rejected below as a schema error.
                ICategoryDescriptionHolder category = _JalmeZoSession.CategoriesManager.GetCategories(new OID[] { routePointCategoryOID })[0];
                IAttributeDescriptionHolder routePointsAttribute = route.Category[Route.Attributes.RoutePoints.Tag];

                if (routePointsAttribute == null) throw new Exception(Resources.SchemeError);
                if (category == null) throw new Exception(Resources.SchemeError);

                using (IObjectHolder routepoint = route.CreateObject(routePointsAttribute, category))
                {
                    IObjectHolderExtender routePointHolderExtender = routepoint as IObjectHolderExtender;

                    // Holders that do not implement IObjectHolderExtender keep their default
                    // saving behaviour.
                    if (routePointHolderExtender != null)
                    {
                        routePointHolderExtender.AllowSavingToServer = false;
                    }


                    // Stays Unspecified when the route has no linked document, so FillRoutePoint
                    // then skips document linking and content copying.
                    DS.OID documentOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
                    if (route[Route.Attributes.LinkedDocument.Tag].Exists)
                    {
                        documentOID = route[Route.Attributes.LinkedDocument.Tag].OID;
                    }

                    FillRoutePoint(routepoint, documentOID, route.Id);

                    // The new point is saved before its parent route.
                    routepoint.SaveChanges();
                    route.SaveChanges();

                    // The caller receives the Id of the newly created point.
                    return routepoint.Id;
                }
            }
        }

        public static void FillRoutePoint(IObjectHolder pointObject, DS.OID documentOID, DS.OID routeOID)
        {
            pointObject[RoutePoint.Attributes.Route.Tag].OID = routeOID;
            pointObject[RoutePoint.Attributes.Author.Tag].OID = pointObject.Session.ActAsUserOID;
            // The task type comes from the point's category through RoutePointToTaskType.
            pointObject[PropertyTags.EDMS_Routes_ExecutionPoint.EDMS_FIELD_DOC_TYPE].OID = RoutePointToTaskType(pointObject.CategoryId);

            _SaveInNewPointEstimatedDate(pointObject);
            if (!documentOID.IsEmptyOrUnspecified())
            {
                pointObject[RoutePoint.Attributes.LinkedDocument.Tag].OID = documentOID;

                // Reads the library-wide flag that controls whether document content is copied
                // into the task.
                ObjectProperty[] library = pointObject.Session.ObjectDataManager.GetProperties(Library.Objects.LibraryOID,
                        new DS.TPropertyTag[] { Library.Attributes.DoNotSubstituteTheContentOfTheDocumentForTask.Tag });

                // Content is copied when the flag is missing, has another tag, or is false, and
                // skipped only when it is present and true.
                if (library == null || library.Length == 0 ||
                    !library[0].PropertyTag.IsEquals(Library.Attributes.DoNotSubstituteTheContentOfTheDocumentForTask.Tag) ||
                    !library[0].Value.GetbVal())
                {
                    IPropertyValueHolder[][] documentValues = pointObject.Session.GetObjectsProperties(new OID[] { documentOID },
                                                                                                      new TPropertyTag[] { PropertyTags.CA_Task.EDMS_FIELD_DOCUMENT_CONTENT });

                    // Only the outer array is null-checked; one document and one tag were
                    // requested, so index [0][0] is used.
                    if (documentValues != null && documentValues[0][0].Exists)
                    {
                        pointObject[RoutePoint.Attributes.Content.Tag].StringValue = documentValues[0][0].Property.GetstrVal();
                    }
                }
            }
        }

        private static void _SaveInNewPointEstimatedDate(IObjectHolder pointObject)
        {
            // Builds a single date correction and stores it in serialized form on the point.
            DateTimeCorrectionInfoHolder corrections = new DateTimeCorrectionInfoHolder();

            DateTimeCorrectionDescriptor startDateAddFinishDateCorrection = new DateTimeCorrectionDescriptor();
            // The correction applies in the after-route-created context.
            startDateAddFinishDateCorrection.Context = RouteManagerEventType.OnAfterRouteCreated;
            startDateAddFinishDateCorrection.SrcTag = RoutePoint.Attributes.StartDate.Tag;
            startDateAddFinishDateCorrection.DstTag = RoutePoint.Attributes.EstimatedFinishDate.Tag;
            // One day, so a start date of the 10th gives an estimated finish on the 11th.
            startDateAddFinishDateCorrection.TimeSpan = new TimeSpan(1, 0, 0, 0);
            corrections.AddValue(startDateAddFinishDateCorrection);

            string[] serializedCorrections = corrections.Serialize();

            // The DateCorrections property is written only when serialization produced at least
            // one string.
            if (serializedCorrections.Length > 0)
            {
                pointObject[PropertyTags.EDMS_Routes_BasePoint.DateCorrections].StringValues = serializedCorrections;
            }
        }

        public static void FillRoutePointExecutor(IObjectHolder pointObject, DS.OID employeeOID)
        {
            pointObject[RoutePoint.Attributes.Executor.Tag].OID = employeeOID;
            // The executor info is used only for its string form in the display name.
            RoutePointExecutor executorInfo = new RoutePointExecutor(employeeOID, pointObject.Session);
            // The display name joins the category name and the executor text with ". ", e.g.
            // "Approval. " followed by the executor text.
            pointObject[Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName].StringValue = string.Format("{0}. {1}", pointObject.Category.DisplayName, executorInfo);
        }

        #endregion
    }
}
