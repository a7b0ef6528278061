/*
 * Controller for the contacts container form. BeforeLoad only defers to the base controller's
 * load, and UniqueName reports ContactContainerPartialContainerInfo's key, which ties this
 * controller to that form info.
 */
using JalmeZo.Web.Extenders;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Models;
using JalmeZo.Web.Modules.Forms;

namespace JalmeZo.Web.Mail.Models.Contact
{
    public class ContactContainerPartialViewObjectController : BasePartialViewObjectController
    {
        public ContactContainerPartialViewObjectController(IFormInfo formInfo, ApplicationController ApplicationController, PartialFormModel partialFormModel)
            : base(formInfo, ApplicationController, partialFormModel)
        {
        }

        public override void BeforeLoad()
        {
            base.BeforeLoad();
        }

        public override string UniqueName
        {
            get { return ContactContainerPartialContainerInfo.FormUniqueName; }
        }
    }
}
