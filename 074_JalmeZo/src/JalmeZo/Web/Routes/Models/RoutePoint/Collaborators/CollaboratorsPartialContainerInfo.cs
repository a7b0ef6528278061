/*
 * Describes the collaborators container on a route point form by returning fixed metadata through
 * several form, container and toolbar interfaces; only the name and description come from
 * resources. The class has no instance fields, so every instance reports the same values.
 * ContainerTag and ContainerAttributeName both point the container at the route point Executors
 * attribute. The toolbar is bound to the CollaboratorsContainerControl action of the Routes
 * controller.
 */
using System;
using System.Web.Mvc;

using DS;

using Dravodor.JalmeZo.ObjectModel.Data;

using JalmeZo.Web.Models;
using JalmeZo.Web.Modules;
using JalmeZo.Web.Modules.Containers;
using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.Modules.ToolBar;
using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;

namespace JalmeZo.Web.Routes.Models.RoutePoint.Collaborators
{
    public class CollaboratorsPartialContainerInfo : IPartialContainerInfo, IPartialFormInfo, IFormInfo, IBaseFormInfo, IControllerFormInfo, IToolBarInfo
    {
        /// <summary>
        /// The full type name is the form's unique name and UniqueName returns it, so renaming the
        /// class or moving it to another namespace changes the form's identity.
        /// </summary>
        public static String FormUniqueName = typeof(CollaboratorsPartialContainerInfo).FullName;

        #region IPartialContainerInfo implementation
        /// <summary>
        /// An empty string means no separate toolbar URL is given here.
        /// </summary>
        public string ToolBarUrl { get { return String.Empty; } }
        #endregion
        #region IPartialFormInfo implementation
        public String URL
        {
            get
            {
                return String.Empty;
            }
        }
        /// <summary>
        /// Always the left position, whatever the point or user.
        /// </summary>
        public JalmeZo.Web.Modules.Forms.PositionEnum Position
        {
            get
            {
                return PositionEnum.Left;
            }
        }
        #endregion
        #region IFormInfo implementation
        public string Name
        {
            get
            {
                return Resources.CollaboratorsContainerName;
            }
        }
        public string Description
        {
            get
            {
                return Resources.CollaboratorsContainerDescription;
            }
        }

        public string UniqueName
        {
            get
            {
                return FormUniqueName;
            }
        }

        public string Icon
        {
            get
            {
                return "/Content/Temp/JalmeZo.Web.Routes.Content.Images.users_16.png";
            }
        }

        public int PositionIndex
        {
            get { return 6; }
        }
        
        /// <summary>
        /// Each call builds a new one-element array, so a caller changing it does not affect later
        /// calls.
        /// </summary>
        public String[] CategoryNames
        {
            get
            {
                return new String[] { "JalmeZo.Business logic.Routes.Route point" };
            }
        }

        #endregion

        #region IControllerFormInfo implementation
        /// <summary>
        /// Returns null, so no object controller is created for this form.
        /// </summary>
        public IPartialViewObjectController CreateObjectController(JalmeZo.Web.Controllers.ApplicationController applicationController, PartialFormModel partialFormModel)
        {
            return null;
        }

        #endregion
        /// <summary>
        /// The Executors attribute tag as a string; ContainerAttributeName names the same
        /// attribute, so the two should stay in step.
        /// </summary>
        public string ContainerTag
        {
            get
            {
                return Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.Executors.Tag.ToStringRepresentation();
            }
        }
        public String ContainerAttributeName
        {
            get
            {
                return "Executors";
            }
        }

        #region IToolBarInfo implementation

        public string ControllerName
        {
            get
            {
                return "Routes";
            }
        }

        public string ActionName
        {
            get
            {
                return "CollaboratorsContainerControl";
            }
        }

        #endregion

        /// <summary>
        /// False: the container is not shown when the form loads.
        /// </summary>
        public bool ShowInLoad
        {
            get
            {
                return false;
            }
        }
    }
}
