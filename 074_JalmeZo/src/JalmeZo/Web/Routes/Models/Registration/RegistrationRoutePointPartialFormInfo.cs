/*
 * Describes the partial form for a registration route point: its view, page position, caption,
 * icon, category, toolbar view, and the RegistrationRoutePointPartialObjectController that the
 * host gets from CreateObjectController.
 */
using System;

using JalmeZo.Web.Controllers;
using JalmeZo.Web.Models;
using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.Modules.ToolBar;

namespace JalmeZo.Web.Routes.Models.Registration
{
    public class RegistrationRoutePointPartialFormInfo : IPartialFormInfo, IFormInfoOverride, IToolBarInfo
    {
        /// <summary>
        /// Full type name, returned by UniqueName and usable by other forms to refer to this one.
        /// </summary>
        public static string FormUniqueName = typeof(RegistrationRoutePointPartialFormInfo).FullName;

        public string URL
        {
            get { return "~/Views/Registration/_RegistrationRoutePointShow.cshtml"; }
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
            get { return Resources.RegistrationRoutePointPartialName; }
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
            get { return new[] { "JalmeZo.EDMS.Approval.Registration" }; }
        }

        public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel partialFormModel)
        {
            return new RegistrationRoutePointPartialObjectController(this, applicationController, partialFormModel);
        }

        public string[] OverridenFromsUniqueNames
        {
            // Names both the object properties form and the execution route point form. The second
            // name is taken from that class's FormUniqueName field rather than written out, so it
            // follows the type name.
            get { return new[] { "JalmeZo.Web.ObjectForm.Models.ObjectProperties.ObjectPropertiesPartialFormInfo", Execution.ExecutionRoutePointPartialFormInfo.FormUniqueName }; }
        }

        public string ToolBarUrl
        {
            // Uses the same route point toolbar view as the execution form.
            get { return "~/Views/RoutePoint/_RoutePointToolBar.cshtml"; }
        }
    }
}
