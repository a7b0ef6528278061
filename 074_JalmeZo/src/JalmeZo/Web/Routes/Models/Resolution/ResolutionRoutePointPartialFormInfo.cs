/*
 * Describes the partial form for a resolution route point: its view, page position, caption, icon,
 * category, its own resolution toolbar view, and the ResolutionRoutePointPartialObjectController
 * that CreateObjectController builds on this instance.
 */
using System;

using JalmeZo.Web.Controllers;
using JalmeZo.Web.Models;
using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.Modules.ToolBar;

namespace JalmeZo.Web.Routes.Models.Resolution
{
    public class ResolutionRoutePointPartialFormInfo : IPartialFormInfo, IFormInfoOverride, IToolBarInfo
    {
        /// <summary>
        /// Full type name, returned by UniqueName.
        /// </summary>
        public static string FormUniqueName = typeof(ResolutionRoutePointPartialFormInfo).FullName;

        public string URL
        {
            get { return "~/Views/Resolution/_Show.cshtml"; }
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
            get { return Resources.ResolutionRoutePointPartialName; }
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
            // A single category name; a new array is built on each read.
            get { return new[] { "Dravodor.Document.SB.Resolution" }; }
        }

        public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel partialFormModel)
        {
            return new ResolutionRoutePointPartialObjectController(this, applicationController, partialFormModel);
        }

        public string[] OverridenFromsUniqueNames
        {
            // Besides the object properties form, it names the document card form through that
            // class's FormUniqueName field.
            get { return new[] { "JalmeZo.Web.ObjectForm.Models.ObjectProperties.ObjectPropertiesPartialFormInfo", JalmeZo.Web.DocumentCard.Models.DocumentCard.DocumentCardPartialFormInfo.FormUniqueName }; }
        }

        public string ToolBarUrl
        {
            // Points to a resolution-specific toolbar view instead of the shared route point
            // toolbar used by the execution and registration forms.
            get { return "~/Views/Resolution/_ResolutionPointToolBar.cshtml"; }
        }
    }
}
