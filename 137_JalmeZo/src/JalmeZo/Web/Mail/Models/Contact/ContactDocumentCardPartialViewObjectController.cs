using JalmeZo.Web.Extenders;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.Models;
using JalmeZo.Web.Mail.Models.InboundMessage;
using JalmeZo.Web.Modules.DocumentCard;

namespace JalmeZo.Web.Mail.Models.Contact
{
    /// <summary>
    /// Contact card controller: the card opens for editing, as the inbound message card's does, so that 097's Save and Edit stand
    /// in its toolbar.
    /// </summary>
    public class ContactDocumentCardPartialViewObjectController : JalmeZo.Web.DocumentCard.Models.DocumentCard.DocumentCardPartialViewObjectController
    {
        public ContactDocumentCardPartialViewObjectController(IFormInfo formInfo, ApplicationController ApplicationController, PartialFormModel partialFormModel)
            : base(formInfo, ApplicationController, partialFormModel)
        {
        }

        public override void BeforeLoad()
        {
            _PartialFormModel.EditMode = EditMode.EditOnly;

            base.BeforeLoad();
        }

        public override string UniqueName
        {
            get { return ContactDocumentCardPartialFormInfo.FormUniqueName; }
        }
    }
}
