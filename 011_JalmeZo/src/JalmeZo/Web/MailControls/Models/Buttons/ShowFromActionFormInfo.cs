/*
 * Pairs the ShowFrom action description with its controller, which ties the user's ShowFromControl
 * mail setting to a boolean field on the form. The info exposes fixed display data, a top position
 * and the outbound-message category, and builds a ShowFromPartialContainerObjectController bound
 * to itself. That controller fills the field from the settings in BeforeLoad. In BeforeSave it
 * writes the field back and raises IsSettingsChanged only on a real change, so the base class
 * saves the settings only then.
 */
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Extenders;
using JalmeZo.Web.Modules.Actions;
using JalmeZo.Web.Modules.Forms;
using System;

namespace JalmeZo.Web.MailControls.Models.Buttons
{
    public class ShowFromActionFormInfo : IPartialActionInfo
    {
        #region IPartialFormInfo Members

        public string Name
        {
            get { return "Show from button action"; }
        }

        public string Description
        {
            get { return "Show from button action"; }
        }

        public string UniqueName
        {
            get { return FormUniqueName; }
        }

        public string Icon
        {
            get { return string.Empty; }
        }

        public int PositionIndex
        {
            get { return 15; }
        }

        public string[] CategoryNames
        {
            get { return new[] { Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.OutboundMessage.CategoryName, }; }
        }

        public string URL
        {
            get { return "~/Plugin/JalmeZo.Web.MailControls.dll/JalmeZo.Web.MailControls.Views.Buttons._ShowFromButton.cshtml"; }
        }

        #endregion IPartialFormInfo Members

        #region IPartialActionInfo Members

        public JalmeZo.Web.Modules.Forms.PositionEnum Position
        {
            get { return Modules.Forms.PositionEnum.Top; }
        }

        public string PropertyAttributeName
        {
            get { return string.Empty; }
        }

        public JalmeZo.Web.Modules.Forms.IPartialViewObjectController CreateObjectController(ApplicationController applicationController, JalmeZo.Web.Models.PartialFormModel objectModel)
        {
            return new ShowFromPartialContainerObjectController(this, applicationController, objectModel);
        }

        #endregion IPartialActionInfo Members

        /// <summary>
        /// Static key shared by UniqueName and by the controller's property reads and writes; it
        /// equals the type's full name.
        /// </summary>
        public static string FormUniqueName
        {
            get { return typeof(ShowFromActionFormInfo).FullName; }
        }
    }

    public class ShowFromPartialContainerObjectController : ButtonsPartialContainerObjectController
    {
        #region Constructor

        public ShowFromPartialContainerObjectController(JalmeZo.Web.Modules.Forms.IFormInfo formInfo, ApplicationController ApplicationController, JalmeZo.Web.Models.PartialFormModel partialFormModel)
            : base(formInfo, ApplicationController, partialFormModel)
        {
        }
        #endregion Constructor

        #region BasePartialViewObjectController Members

        /// <summary>
        /// Runs the base load first, then stores the current setting; the first access to
        /// MailUserSettingsHelper loads the settings.
        /// </summary>
        public override void BeforeLoad()
        {
            base.BeforeLoad();

            _PartialFormModel.SetPartialPropertyValue(ShowFromActionFormInfo.FormUniqueName, "ShowFromControl", MailUserSettingsHelper.MailSettings.ShowFromControl);
        }

        public override void BeforeSave()
        {
            // Captured before the assignment below, so the change test compares against the value
            // that was stored.
            bool oldValue = MailUserSettingsHelper.MailSettings.ShowFromControl;
            Nullable<bool> newValue = _PartialFormModel.GetPartialPropertyBoolValue(ShowFromActionFormInfo.FormUniqueName, "ShowFromControl");

            // Null and false both store false; for example, a stored true with a null field turns
            // into false and marks the settings changed.
            if (newValue.HasValue && newValue.Value)
            {
                MailUserSettingsHelper.MailSettings.ShowFromControl = true;
            }
            else
            {
                MailUserSettingsHelper.MailSettings.ShowFromControl = false;
            }

            if (oldValue != MailUserSettingsHelper.MailSettings.ShowFromControl)
            {
                IsSettingsChanged = true;
            }

            // Called last, because the base class saves only if IsSettingsChanged is already true.
            base.BeforeSave();
        }

        #endregion BasePartialViewObjectController Members
    }
}
