/*
 * Declares an in-place form that can show or hide its routes and points containers and that
 * reloads and selects routes and points by OID. It also sends a document on a route, returning an
 * OID array, and raises OnRouteCreated.
 */
using DS;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes
{
    public interface IRoutesInplaceForm
    {
        IInplaceFormCollectionContainer FormsContainer { get; }
        IActionManager ActionManager { get; }
        bool ShowRoutesContainer { get; set; }
        bool ShowPointsContainer { get; set; }
        /// <summary>
        /// Because of params, ReloadRoutes() with no arguments passes an empty array.
        /// </summary>
        void ReloadRoutes(params OID[] routeOIDs);
        void SelectRouteAndPoint(OID routeOID, OID pointOID);
        void SelectPoint(OID pointOID);
        void SelectRoute(OID routeOID);
        OID[] SendDocumentOnRoute();
        OID[] SendDocumentOnRoute(out bool closeDocumentCard);
        event AfterRouteCreatedEventHandler OnRouteCreated;
    }
}
