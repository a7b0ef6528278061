/*
 * A partial object form controller that sets the form model to view-only before load and again
 * before save, then calls the base steps, so the form stays read-only whatever edit mode the model
 * held.
 */
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.Models;

namespace JalmeZo.Web.ObjectContainer.Models.ObjectContainer.View
{
    public class ViewPartialObjectController : BasePartialViewObjectController
    {
        public ViewPartialObjectController(IFormInfo formInfo, ApplicationController ApplicationController, PartialFormModel partialFormModel) 
            : base(formInfo, ApplicationController, partialFormModel)
        {
        }

        public override void BeforeLoad()
        {
            _PartialFormModel.EditMode = EditMode.ViewOnly;
            base.BeforeLoad();
        }

        public override void BeforeSave()
        {
            _PartialFormModel.EditMode = EditMode.ViewOnly;
            base.BeforeSave();
        }
    }
}
