/*
 * Controller for the inbound message document card, also created by the report card. Before the
 * base document card load runs, it forces the partial form model into edit-only mode, and
 * UniqueName reports the inbound message card's key.
 */
using JalmeZo.Web.Extenders;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.Models;
using JalmeZo.Web.Mail.Models.InboundMessage;
using JalmeZo.Web.Modules.DocumentCard;

namespace JalmeZo.Web.Mail.Models.InboundMessage
{
    public class InboundMessageDocumentCardPartialViewObjectController : JalmeZo.Web.DocumentCard.Models.DocumentCard.DocumentCardPartialViewObjectController
    {
        public InboundMessageDocumentCardPartialViewObjectController(IFormInfo formInfo, ApplicationController ApplicationController, PartialFormModel partialFormModel)
            : base(formInfo, ApplicationController, partialFormModel)
        {
        }

        

        public override void BeforeLoad()
        {
            // This is set before calling base, so the base load already runs in edit-only mode.
            _PartialFormModel.EditMode = EditMode.EditOnly;

            base.BeforeLoad();
        }

        public override string UniqueName
        {
            get { return InboundMessageDocumentCardPartialFormInfo.FormUniqueName; }
        }
    }
}
