/*
 * Runs message address collection around a partial view's load and save steps. Loading builds a
 * MessageHelper over the partial form model's object holder and calls
 * CollectAllAddressesFromMessage. It then passes that same helper to the _BeforeLoadMessage hook,
 * and only after that runs the base BeforeLoad. Saving repeats the collection unless the message
 * counts as submitted and sent.
 */
using DS;
using Dravodor.JalmeZo.ObjectModel.Data;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.MailControls.Helpers;
using JalmeZo.Web.MailControls.Models;
using JalmeZo.Web.Modules.Forms;

namespace JalmeZo.Web.MailControls.Models
{
    /// <summary>
    /// Класс, рассчитанный на работу с объектами, в которых содержатся адреса
    /// </summary>
    public class AddressesPartialContainerObjectController : BasePartialViewObjectController
    {
        public AddressesPartialContainerObjectController(IFormInfo formInfo, ApplicationController ApplicationController, JalmeZo.Web.Models.PartialFormModel partialFormModel) : base(formInfo, ApplicationController, partialFormModel)
        {
        }

        public override void BeforeLoad()
        {
            var messageHelper = new MessageHelper(_PartialFormModel.ObjectHolder, _PartialFormModel);
            messageHelper.CollectAllAddressesFromMessage();
            _BeforeLoadMessage(messageHelper);
            base.BeforeLoad();
        }

        // Вызывается в конце BeforeLoad
        protected virtual void _BeforeLoadMessage(MessageHelper messageHelper)
        {
        }

        public override void AfterSave()
        {
            var messageHelper = new MessageHelper(_PartialFormModel.ObjectHolder, _PartialFormModel);
            // Once IsSubmittedAndSended returns true, collection is skipped; base.AfterSave runs
            // in both cases.
            if (!messageHelper.IsSubmittedAndSended())
            {
                messageHelper.CollectAllAddressesFromMessage();
            }
            base.AfterSave();
        }

        public static string AddressPartialUniqueName
        {
            // Built from typeof of this class rather than GetType(), so every subclass that does
            // not override UniqueName reports this same name.
            get { return typeof(AddressesPartialContainerObjectController).FullName; }
        }

        public override string UniqueName => AddressPartialUniqueName;
    }
}
