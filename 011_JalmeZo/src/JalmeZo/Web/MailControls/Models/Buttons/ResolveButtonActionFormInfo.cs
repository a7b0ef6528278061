/*
 * Declares the Resolve button as a top-positioned partial action for outbound-message forms that
 * has no controller of its own. It is hidden for guests but still shown in easy mode.
 */
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Modules;
using JalmeZo.Web.Modules.Actions;
using JalmeZo.Web.Modules.Forms;

namespace JalmeZo.Web.MailControls.Models.Buttons
{
    public class ResolveButtonActionFormInfo : IPartialActionInfo, IGuestFormInfo, IEasyModeFormInfo
    {
        #region IFormInfo Members

        public string Name
        {
            get { return "Resolve button"; }
        }

        public string Description
        {
            get { return "Resolve button"; }
        }

        public string UniqueName
        {
            // Unlike the other button infos here, this one has no static FormUniqueName; the
            // type's full name is computed inline.
            get { return typeof(ResolveButtonActionFormInfo).FullName; }
        }

        public string Icon
        {
            get { return string.Empty; }
        }

        public string[] CategoryNames
        {
            get { return new[] { Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.OutboundMessage.CategoryName, }; }
        }

        public string URL
        {
            get { return "~/Plugin/JalmeZo.Web.MailControls.dll/JalmeZo.Web.MailControls.Views.Buttons._ResolveButton.cshtml"; }
        }

        #endregion IFormInfo Members

        #region IPartialActionInfo Members

        public JalmeZo.Web.Modules.Forms.PositionEnum Position
        {
            get { return Modules.Forms.PositionEnum.Top; }
        }

        public string PropertyAttributeName
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Always returns null, so no object controller is created for this button, unlike the
        /// BCopy, ShowFrom and SignMessage infos.
        /// </summary>
        public JalmeZo.Web.Modules.Forms.IPartialViewObjectController CreateObjectController(ApplicationController applicationController, JalmeZo.Web.Models.PartialFormModel objectModel)
        {
            return null;
        }

        #endregion IPartialActionInfo Members

        #region IActionInfo Members

        public int PositionIndex
        {
            // Shares index 15 with ShowFromActionFormInfo; BCopy uses 16 and SignMessage uses 20.
            get { return 15; }
        }

        public bool HideForGuest
        {
            // Returned through IGuestFormInfo; IEasyModeFormInfo supplies the easy-mode flag
            // below.
            get { return true; }
        }

        public bool HideInEasyMode
        {
            get { return false; }
        }

        #endregion
    }
}
