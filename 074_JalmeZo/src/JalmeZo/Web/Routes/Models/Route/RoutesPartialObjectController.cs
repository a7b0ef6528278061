/*
 * Controls the routes partial form on a document card and changes only whether it starts hidden.
 * When an object is loaded, the decision depends on lite mode and on whether the document has a
 * Routes attribute. Otherwise the base class decides.
 */
using Modules = JalmeZo.Web.Modules;
using Extenders = JalmeZo.Web.Extenders;
using ExternalModules = Dravodor.JalmeZo.ExternalModules;

using DS;
using Dravodor.JalmeZo.DigitalSignature;
using JalmeZo.Web.Extenders;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Routes.GridHelpers;

namespace JalmeZo.Web.Routes.Models.Route
{
    public class RoutesPartialObjectController : JalmeZo.Web.Controllers.BaseControllerFormObjectController
    {
        public RoutesPartialObjectController(
            Modules.Forms.IFormInfo formInfo,
            JalmeZo.Web.Controllers.ApplicationController ApplicationController,
            JalmeZo.Web.Models.PartialFormModel partialFormModel
            )
            : base(formInfo, ApplicationController, partialFormModel)
        {
        }

        protected override bool HideInLoad
        {
            get
            {
                if (_PartialFormModel.ObjectHolder != null)
                {
                    // In lite mode the form is hidden whenever the object shown is not the one
                    // that was opened, compared by OID.
                    if ((!_PartialFormModel.ObjectOID.ToOID().IsEquals(_PartialFormModel.OpeningOID.ToOID()))
                        &&
                        (_ApplicationController.WebClientSettings.LiteMode))
                        return true;

                    // A document without the Routes attribute gets no routes form.
                    if (!_PartialFormModel.ObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Document.Attributes.Routes.Tag].Exists)
                        return true;

                    return false;
                }

                // With no object holder loaded, the base class's rule applies.
                return base.HideInLoad;
            }
        }

    }
}
