/*
 * Describes the routes container on a document card. It ties the card to the document's Routes
 * attribute by tag and name. It is served through the "Routes" controller's "ShowRoutes" action,
 * because it has no view URL. It also creates a RoutesPartialObjectController whenever one is
 * requested.
 */
using System;

using Controllers = JalmeZo.Web.Controllers;
using Extenders = JalmeZo.Web.Extenders;
using Modules = JalmeZo.Web.Modules;
using JalmeZo.Web.Modules.Forms;
using IPartialContainerInfo = JalmeZo.Web.Modules.Containers.IPartialContainerInfo;
using Routes = JalmeZo.Web.Routes.Models.Route;
using JalmeZo.Web.Models;
using Properties = JalmeZo.Web.Routes.Properties;

using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes.GridHelpers;
using JalmeZo.Web;
using Dravodor.JalmeZo.DigitalSignature;
using DS;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.EDMS.Plugins.Data;

namespace JalmeZo.Web.Routes.Models.Route
{
    public class RoutesPartialControllerCardInfo : IPartialContainerInfo, Modules.IControllerFormInfo
    {
        public static string FormUniqueName = typeof(RoutesPartialControllerCardInfo).FullName;

        public string URL
        {
            // Reading URL always throws NotSupportedException; the container is reached through
            // ControllerName and ActionName instead.
            get { throw new NotSupportedException(); }
        }

        public Modules.Forms.PositionEnum Position
        {
            get { return Modules.Forms.PositionEnum.DocumentCard; }
        }

        public string Name
        {
            // Name and Description return the same resource string.
            get { return Properties.Resources.RoutesPartialName; }
        }

        public string Description
        {
            get { return Properties.Resources.RoutesPartialName; }
        }

        public string UniqueName
        {
            get { return FormUniqueName; }
        }

        public string Icon
        {
            get { return "/Content/Temp/JalmeZo.Web.Mail.Content.Images.signature.png"; }
        }

        public int PositionIndex
        {
            get { return 5; }
        }

        public string[] CategoryNames
        {
            get
            {
                return new string[] { "JalmeZo.Business logic.Routes.Document" };
            }
        }

        public IPartialViewObjectController CreateObjectController(
            JalmeZo.Web.Controllers.ApplicationController applicationController,
            PartialFormModel partialFormModel)
        {
            // A new controller is built on each call, with this instance passed as its form info.
            return new RoutesPartialObjectController(this, applicationController, partialFormModel);
        }

        public string ContainerTag
        {
            // This is the same Routes attribute tag that RoutesPartialObjectController.HideInLoad
            // looks for on the document, converted to its string representation.
            get { return Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Document.Attributes.Routes.Tag.ToStringRepresentation(); }
        }

        public string ContainerAttributeName
        {
            get { return Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Document.Attributes.Routes.Name; }
        }

        public string ControllerName
        {
            get { return "Routes"; }
        }

        public string ActionName
        {
            get { return "ShowRoutes"; }
        }

        public bool ShowInLoad
        {
            get { return true; }
        }

    }
}
