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
    /// Contact card controller with no extra load or save steps.
    /// </summary>
    public class ContactDocumentCardPartialViewObjectController : JalmeZo.Web.DocumentCard.Models.DocumentCard.DocumentCardPartialViewObjectController
    {
        public ContactDocumentCardPartialViewObjectController(IFormInfo formInfo, ApplicationController ApplicationController, PartialFormModel partialFormModel)
            : base(formInfo, ApplicationController, partialFormModel)
        {
        }

        public override string UniqueName
        {
            // Returns the inbound message card's unique name rather than the contact card's.
            get { return InboundMessageDocumentCardPartialFormInfo.FormUniqueName; }
        }
    }
}
