/*
 * Declares the Replay button action for outbound messages, inbound messages and reports. Its name,
 * description and icon are empty. The URL view draws the button, and PositionIndex 11 is the
 * lowest of the three message buttons, below ReplayAll (12) and Forward (13).
 * CreateObjectController returns the importance button controller. The button is hidden from
 * guests but, unlike ReplayAll, not in easy mode.
 */
using JalmeZo.Web.Extenders;
using JalmeZo.Web.Models;
using JalmeZo.Web.Mail.Models.OutboundMessage;
using JalmeZo.Web.Modules;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Mail.Models.OutboundMessage.Buttons;
using JalmeZo.Web.Modules.Forms;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;

namespace JalmeZo.Web.Mail.Models.InboundMessage.Buttons
{
    public class ReplayButtonActionFormInfo : JalmeZo.Web.Modules.Actions.IPartialActionInfo
    {
        public static string FormUniqueName = typeof(ReplayButtonActionFormInfo).FullName;

        #region IBaseFormInfo Members

        public string Name
        {
            get { return string.Empty; }
        }


        public string Description
        {
            get { return string.Empty; }
        }

        #endregion

        #region IBaseFormInfo Members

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
            // 11 is the lowest index among the Replay, ReplayAll and Forward buttons.
            get { return 11; }
        }

        #endregion

        #region IObjectFormInfo Members

        public string[] CategoryNames
        {
            get { return new string[] { Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.OutboundMessage.CategoryName, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.InboundMessage.CategoryName, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Report.Category.Name }; }
        }

        #endregion

        #region IPartialFormInfo Members

        public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel objectModel)
        {
            // Hands the action to the importance button controller, with this instance as its form
            // info.
            return new JalmeZo.Web.Mail.Models.OutboundMessage.Buttons.ImportanceButtonActionObjectController(this, applicationController, objectModel);
        }

        #endregion

        #region IPartialFormInfo Members

        public string URL
        {
            get { return "~/Plugin/JalmeZo.Web.Mail.dll/JalmeZo.Web.Mail.Views.InboundMessage.Buttons._ReplayButton.cshtml"; }
        }

        #endregion

        #region IFormInfo Members

        

        public PositionEnum Position
        {
            get { return PositionEnum.Center; }
        }

        #endregion

        #region IGuestFormInfo Members

        public bool HideForGuest
        {
            // True, so guest users do not see this button.
            get { return true; }
        }




        #endregion
    }
}
