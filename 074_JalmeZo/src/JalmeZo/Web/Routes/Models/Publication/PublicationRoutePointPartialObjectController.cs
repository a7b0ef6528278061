/*
 * Controls the publication route point form. After the base load steps run, it puts the form in
 * view-only mode and hides the container form bound to the route point's executors attribute.
 */
namespace JalmeZo.Web.Routes.Models.Publication
{
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
    using Dravodor.JalmeZo.ObjectModel.Data;

    using JalmeZo.Web.Controllers;
    using JalmeZo.Web.Extenders;
    using JalmeZo.Web.Models;
    using JalmeZo.Web.Modules.Containers;
    using JalmeZo.Web.Modules.Forms;
    using JalmeZo.Web.Routes.Models.RoutePoint;
    using static DS.TPropertyTagExtensions;

    public class PublicationRoutePointPartialObjectController : BasePartialViewObjectController
    {
        public PublicationRoutePointPartialObjectController(IFormInfo formInfo, ApplicationController ApplicationController, PartialFormModel partialFormModel)
            : base(formInfo, ApplicationController, partialFormModel)
        {
        }

        public override void BeforeLoad()
        {
            base.BeforeLoad();

            // This is set after base.BeforeLoad, so it overrides whatever edit mode the base
            // chose.
            this._PartialFormModel.EditMode = EditMode.ViewOnly;

            this._HideExecutorsForm();
        }

        private void _HideExecutorsForm()
        {
            foreach (FormInfoHolder formInfoHolder in this._PartialFormModel.FormInfosHolders)
            {
                var controller = formInfoHolder.FormInfo as CustomPartialContainerInfo;
                // Blank tags are skipped before ToPropertyTag is called, so only containers with a
                // real tag are compared with the Executors tag.
                if (controller != null && string.IsNullOrWhiteSpace(controller.ContainerTag) == false && controller.ContainerTag.ToPropertyTag().IsEquals(RoutePoint.Attributes.Executors.Tag))
                {
                    formInfoHolder.Visible = false;
                    // Only the first matching container is hidden; any later container with the
                    // same tag stays visible.
                    break;
                }
            }
        }
    }
}
