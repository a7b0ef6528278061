/*
 * Form controller for signatures. It keeps the form view-only after loading and before saving, and
 * fills the signature's display name from its author and date before the base save runs.
 */
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Models;

namespace JalmeZo.Web.EDMS.Models.DocumentSignature
{
    public class DocumentSignaturePartialObjectController : BasePartialViewObjectController
    {
        public DocumentSignaturePartialObjectController(Modules.Forms.IFormInfo formInfo, ApplicationController ApplicationController, PartialFormModel partialFormModel) : base(formInfo, ApplicationController, partialFormModel)
        {

        }
        public override void AfterLoad()
        {
            base.AfterLoad();
            _PartialFormModel.EditMode = EditMode.ViewOnly; 
        }

        public override void BeforeSave()
        {
            _PartialFormModel.EditMode = EditMode.ViewOnly;
            // Runs before base.BeforeSave so that the display name is part of what gets saved.
            WebDocumentSignatureHelper.FillSignatureDisplayName(_PartialFormModel.ObjectHolder);
            base.BeforeSave();
        }
    }
}
