/*
 * Registers the script route point as a partial form in the card content at index 1, shown through
 * the _ScriptRoutePointShow view. It also names the property keys that the controller writes and
 * ScriptHelper reads. It lists the generic object properties form and the collaborators container
 * as overridden forms, and creates a ScriptRoutePointPartialObjectController for each form model.
 */
using System;
using DS;
using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.Models;
using JalmeZo.Web.Controllers;

using JalmeZo.Web.Modules.Containers;
using JalmeZo.Web.Modules.DocumentCard;
using JalmeZo.Web.Modules;

using JalmeZo.Web.Extenders;
using JalmeZo.Web.SimpleControls.Model;

using JalmeZo.Web.Routes.Models.RoutePoint.Collaborators;

using Dravodor.JalmeZo.ExternalModules.EDMS.DocumentSignature.Schema;

namespace JalmeZo.Web.Routes.Models.Script
{
    public class ScriptRoutePointPartialFormInfo : IPartialFormInfo, IFormInfoOverride
    {
        #region поля и свойства

        /// <summary>
        /// Public, static and assignable: these strings key the partial properties, so the
        /// controller and ScriptHelper only meet if both use the same values.
        /// </summary>
        public static string FormUniqueName = typeof(ScriptRoutePointPartialFormInfo).FullName;

        public static string StateExecutionScriptProperyName = "StateExecutionScript";

        public static string SciptProperyName = "Script";

        public static string ResultProperyName = "Result";

        public string URL
        {
            get { return "~/Views/Script/_ScriptRoutePointShow.cshtml"; }
        }

        public PositionEnum Position
        {
            get { return PositionEnum.Content; }
        }

        public int PositionIndex
        {
            get { return 1; }
        }

        public string Name
        {
            // Read from the resources, so the localized text is the name shown on screen.
            get { return Resources.ScriptRoutePointPartialName; }
        }

        public string Description
        {
            get { return String.Empty; }
        }

        public string UniqueName
        {
            get { return FormUniqueName; }
        }

        public string Icon
        {
            get { return "/Content/Temp/JalmeZo.Web.DocumentCard.Content.Images.Dictionary_Document_16.png"; }
        }

        public string[] CategoryNames
        {
            get { return new string[] { "JalmeZo.Business logic.Routes.Script route point" }; }
        }

        #endregion

        #region методы

        public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel partialFormModel)
        {
            // A new controller is created on each call, bound to this form info.
            return new ScriptRoutePointPartialObjectController(this, applicationController, partialFormModel);
        }

        public string[] OverridenFromsUniqueNames
        {
            get
            {
                // A new array is returned on each access. One entry is a literal type name rather
                // than a type reference, so it will not follow a rename of that class.
                return new string[]
                {
				    "JalmeZo.Web.ObjectForm.Models.ObjectProperties.ObjectPropertiesPartialFormInfo",
                    CollaboratorsPartialContainerInfo.FormUniqueName,
                };
            }
        }

        #endregion
    }
}
