/*
 * Declares the Forward button action for outbound messages, inbound messages and reports. Its
 * name, description and icon are empty. The view at URL draws the button, and PositionIndex 13
 * places it after the Replay (11) and ReplayAll (12) buttons in the same index order.
 * CreateObjectController supplies the importance button's controller type from the outbound
 * buttons namespace. The button is hidden from guests.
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
    public class ForwardButtonActionFormInfo : JalmeZo.Web.Modules.Actions.IPartialActionInfo
    {
        public static string FormUniqueName = typeof(ForwardButtonActionFormInfo).FullName;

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
            // 13 here, against 11 for Replay and 12 for ReplayAll, fixes this button's order among
            // them.
            get { return 13; }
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
            // Returns the importance button controller from the outbound buttons namespace, with
            // this instance as its form info.
            return new JalmeZo.Web.Mail.Models.OutboundMessage.Buttons.ImportanceButtonActionObjectController(this, applicationController, objectModel);
        }

        #endregion

        #region IPartialFormInfo Members

        public string URL
        {
            // A path that names the mail plugin assembly and the dotted name of the Forward button
            // view.
            get { return "~/Plugin/JalmeZo.Web.Mail.dll/JalmeZo.Web.Mail.Views.InboundMessage.Buttons._ForwardButton.cshtml"; }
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
            // True, so the framework hides this action from guest users.
            get { return true; }
        }

        #endregion
    }
}
