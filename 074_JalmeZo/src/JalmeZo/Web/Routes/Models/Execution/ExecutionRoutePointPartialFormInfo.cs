/*
 * Describes the partial form that shows an execution route point: the view it renders, its place
 * on the page, its localized caption, its icon, its category, its toolbar view and the controller
 * that drives it. The host reads these properties and calls CreateObjectController to get an
 * ExecutionRoutePointPartialObjectController bound to this instance.
 */
using System;

using JalmeZo.Web.Controllers;
using JalmeZo.Web.Models;
using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.Modules.ToolBar;

namespace JalmeZo.Web.Routes.Models.Execution
{
    public class ExecutionRoutePointPartialFormInfo : IPartialFormInfo, IFormInfoOverride, IToolBarInfo
    {
        /// <summary>
        /// Set to the type's full name, so other form infos can refer to this form by the same
        /// string; the registration form lists it among the forms it overrides.
        /// </summary>
        public static string FormUniqueName = typeof(ExecutionRoutePointPartialFormInfo).FullName;

        public string URL
        {
            get { return "~/Views/Execution/_Show.cshtml"; }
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
            get { return Resources.ExecutionRoutePointPartialName; }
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
            // A new array is built on each read, so a caller that changes it does not affect what
            // the next caller sees.
            get { return new[] { "JalmeZo.EDMS.Routes.Execution point" }; }
        }

        public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel partialFormModel)
        {
            return new ExecutionRoutePointPartialObjectController(this, applicationController, partialFormModel);
        }

        public string[] OverridenFromsUniqueNames
        {
            get { return new[] { "JalmeZo.Web.ObjectForm.Models.ObjectProperties.ObjectPropertiesPartialFormInfo" }; }
        }

        public string ToolBarUrl
        {
            get { return "~/Views/RoutePoint/_RoutePointToolBar.cshtml"; }
        }
    }
}
