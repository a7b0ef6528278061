/*
 * Declares the sign-message button as a top-positioned partial action for outbound-message forms,
 * placed at index 20, and creates a SignMessagePartialContainerObjectController that loads the
 * signature list for it. It is hidden both for guests and in easy mode. FormUniqueName, the type's
 * full name, is also the key the controller uses for its Signatures and FirstSignatureOID
 * properties.
 */
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Extenders;
using JalmeZo.Web.Modules;
using JalmeZo.Web.Modules.Actions;
using JalmeZo.Web.Modules.Forms;

namespace JalmeZo.Web.MailControls.Models.Buttons
{
    public class SignMessageActionFormInfo : IPartialActionInfo, IGuestFormInfo, IEasyModeFormInfo
    {
        #region IPartialFormInfo Members

        public string Name
        {
            get { return "Sign message button action"; }
        }

        public string Description
        {
            get { return "Sign message button action"; }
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
            get { return 20; }
        }

        public string[] CategoryNames
        {
            get { return new[] { Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.OutboundMessage.CategoryName, }; }
        }

        public string URL
        {
            get { return "~/Plugin/JalmeZo.Web.MailControls.dll/JalmeZo.Web.MailControls.Views.Buttons._SignMessageButton.cshtml"; }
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
            // The controller derives directly from BasePartialViewObjectController, not from the
            // settings-aware button base, so it neither loads nor saves mail settings.
            return new SignMessagePartialContainerObjectController(this, applicationController, objectModel);
        }

        #endregion IPartialActionInfo Members

        public static string FormUniqueName
        {
            // Read by the controller when it writes Signatures and FirstSignatureOID into the form
            // model.
            get { return typeof(SignMessageActionFormInfo).FullName; }
        }
        #region IActionInfo Members

        public bool HideForGuest
        {
            get { return true; }
        }

        /// <summary>
        /// The only button info here that is hidden in easy mode as well as for guests.
        /// </summary>
        public bool HideInEasyMode
        {
            get { return true; }
        }

        #endregion

    }
}
