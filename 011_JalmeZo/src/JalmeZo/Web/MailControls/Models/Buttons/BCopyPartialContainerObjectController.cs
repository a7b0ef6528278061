/*
 * Keeps the user's ShowBCopyControl mail setting in sync with a boolean field on the BCopy form.
 * BeforeLoad copies the stored value into the form model under BCopyActionFormInfo.FormUniqueName.
 * BeforeSave reads the field back, writes it to the settings, marks them changed only when the
 * value differs, and then lets the base class persist them.
 */
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Extenders;
using JalmeZo.Web.Modules.Forms;
using System;

namespace JalmeZo.Web.MailControls.Models.Buttons
{
    public class BCopyPartialContainerObjectController : ButtonsPartialContainerObjectController
    {
        #region Constructor

        public BCopyPartialContainerObjectController(JalmeZo.Web.Modules.Forms.IFormInfo formInfo, ApplicationController ApplicationController, JalmeZo.Web.Models.PartialFormModel partialFormModel)
            : base(formInfo, ApplicationController, partialFormModel)
        {
        }
        #endregion Constructor

        #region BasePartialViewObjectController Members

        public override void BeforeLoad()
        {
            base.BeforeLoad();

            _PartialFormModel.SetPartialPropertyValue(BCopyActionFormInfo.FormUniqueName, "ShowBCopyControl", MailUserSettingsHelper.MailSettings.ShowBCopyControl);
        }

        public override void BeforeSave()
        {
            bool oldValue = MailUserSettingsHelper.MailSettings.ShowBCopyControl;
            // Captured before the assignment below, so the change test compares against the value
            // that was stored.
            Nullable<bool> newValue = _PartialFormModel.GetPartialPropertyBoolValue(BCopyActionFormInfo.FormUniqueName, "ShowBCopyControl");

            // A missing value counts as false: if the stored setting is true and the form returns
            // null, the setting becomes false, the flag is raised and the base class saves it.
            if (newValue.HasValue && newValue.Value)
            {
                MailUserSettingsHelper.MailSettings.ShowBCopyControl = true;
            }
            else
            {
                MailUserSettingsHelper.MailSettings.ShowBCopyControl = false;
            }

            if (oldValue != MailUserSettingsHelper.MailSettings.ShowBCopyControl)
            {
                IsSettingsChanged = true;
            }

            // Must run after IsSettingsChanged is set, because the base decides from that flag
            // whether to save.
            base.BeforeSave();
        }

        #endregion BasePartialViewObjectController Members
    }
}
