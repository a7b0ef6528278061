/*
 * Describes the partial form that shows a publication route point: its view, page position,
 * localized caption, icon, category and the controller that serves it. Unlike the execution and
 * registration forms, it declares no toolbar view. CreateObjectController returns a
 * PublicationRoutePointPartialObjectController built on this instance, and that controller
 * switches the form to view-only.
 */
using System;

using JalmeZo.Web.Controllers;
using JalmeZo.Web.Models;
using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.Routes.Models.Publication;
using JalmeZo.Web.Routes.Models.RoutePoint.Collaborators;

namespace JalmeZo.Web.Routes.Models.Publication
{
    public class PublicationRoutePointPartialFormInfo : IPartialFormInfo, IFormInfoOverride
    {
        /// <summary>
        /// Holds the type's full name, which UniqueName returns.
        /// </summary>
        public static string FormUniqueName = typeof(PublicationRoutePointPartialFormInfo).FullName;

        public string URL
        {
            get { return "~/Views/Publication/_PublicationRoutePointShow.cshtml"; }
        }

        public PositionEnum Position
        {
            get { return PositionEnum.Page; }
        }

        public int PositionIndex
        {
            get { return 1; }
        }

        public string Name
        {
            // Read from the resources, so the localized text is the name shown on screen.
            get { return Resources.PublicationRoutePointPartialName; }
        }

        public string Description
        {
            get { return String.Empty; }
        }

        public string UniqueName
        {
            get { return PublicationRoutePointPartialFormInfo.FormUniqueName; }
        }

        public string Icon
        {
            get { return "/Content/Temp/JalmeZo.Web.DocumentCard.Content.Images.Dictionary_Document_16.png"; }
        }

        public string[] CategoryNames
        {
            get { return new[] { "JalmeZo.EDMS.Route.Publication of document in folder" }; }
        }

        public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel partialFormModel)
        {
            return new PublicationRoutePointPartialObjectController(this, applicationController, partialFormModel);
        }

        public string[] OverridenFromsUniqueNames
        {
            // Besides the object properties form, it also names the collaborators container
            // through that class's own FormUniqueName field, so the entry follows that type's name
            // rather than a copied string.
            get { return new[] { "JalmeZo.Web.ObjectForm.Models.ObjectProperties.ObjectPropertiesPartialFormInfo", CollaboratorsPartialContainerInfo.FormUniqueName }; }
        }
    }
}
