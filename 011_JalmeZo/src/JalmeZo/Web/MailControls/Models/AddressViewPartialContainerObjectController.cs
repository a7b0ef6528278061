/*
 * Address view variant of the shared address partial controller: it adds no behaviour of its own
 * and only supplies the view form's unique name, so all loading and saving comes from the base
 * class.
 */
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.Models;

namespace JalmeZo.Web.MailControls.Models
{
    public class AddressViewPartialContainerObjectController: AddressesPartialContainerObjectController
    {
        public AddressViewPartialContainerObjectController(IFormInfo formInfo
                                                            , ApplicationController ApplicationController
                                                            , PartialFormModel partialFormModel)
            :base(formInfo, ApplicationController, partialFormModel)
        {
        }
        public override string UniqueName { get{return AddressViewPartialActionInfo.FormUniqueName;}}
    }
}
