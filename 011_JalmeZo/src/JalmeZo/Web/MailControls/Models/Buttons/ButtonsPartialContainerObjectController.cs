/*
 * Base class for button controllers that edit mail user settings. It creates one settings helper
 * per controller on first use, loading the settings at that moment. In BeforeSave it writes them
 * back only when a subclass has set IsSettingsChanged.
 */
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.UserSettings.Mail;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.MailControls.Helpers;
using JalmeZo.Web.Modules.Forms;

namespace JalmeZo.Web.MailControls.Models.Buttons
{
    public class ButtonsPartialContainerObjectController : BasePartialViewObjectController
    {
        private MailUserSettingsHelper _MailUserSettingsHelper;

        /// <summary>
        /// Built from the application controller's session on first access and reused afterwards,
        /// so BeforeLoad and BeforeSave on the same instance share one loaded copy of the settings.
        /// </summary>
        protected MailUserSettingsHelper MailUserSettingsHelper
        {
            get
            {
                if (_MailUserSettingsHelper == null)
                {
                    _MailUserSettingsHelper = new MailUserSettingsHelper(_ApplicationController.SessionJalmeZo);
                    _MailUserSettingsHelper.LoadSettings();
                }

                return _MailUserSettingsHelper;
            }
        }

        protected bool IsSettingsChanged { get; set; }

        public ButtonsPartialContainerObjectController(IFormInfo formInfo, ApplicationController ApplicationController, JalmeZo.Web.Models.PartialFormModel partialFormModel)
            : base(formInfo, ApplicationController, partialFormModel)
        {
        }

        /// <summary>
        /// Subclasses set IsSettingsChanged before calling this method; if they call it first,
        /// their change is not saved.
        /// </summary>
        public override void BeforeSave()
        {
            if (IsSettingsChanged)
            {
                MailUserSettingsHelper.SaveSettings();
            }

            base.BeforeSave();
        }
    }
}
