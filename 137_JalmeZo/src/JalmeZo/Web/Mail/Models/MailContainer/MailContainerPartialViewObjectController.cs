/*
 * Controller for the mail container form. Before the base load runs, BeforeLoad puts the
 * application controller's session into ViewData so that views rendered for the form can read it.
 * UniqueName reports MailContainerPartialContainerInfo's key.
 */
using JalmeZo.Web.Extenders;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Models;
using JalmeZo.Web.Modules.Forms;

namespace JalmeZo.Web.Mail.Models.MailContainer
{
    public class MailContainerPartialViewObjectController : BasePartialViewObjectController
    {
        public MailContainerPartialViewObjectController(IFormInfo formInfo, ApplicationController ApplicationController, PartialFormModel partialFormModel)
            : base(formInfo, ApplicationController, partialFormModel)
        {
        }

        public override void BeforeLoad()
        {
            // "JalmeZoSession" is a string key, so any view that reads the session must use
            // exactly this key. Setting it before base.BeforeLoad makes it available during the
            // base load.
            _ApplicationController.ViewData["JalmeZoSession"] = _ApplicationController.SessionJalmeZo;

            base.BeforeLoad();
        }

        public override string UniqueName
        {
            get { return MailContainerPartialContainerInfo.FormUniqueName; }
        }
    }
}
