/*
 * Describes the BCopy toggle as a top-positioned partial action for outbound-message forms and
 * supplies the controller that backs it. Callers read the fixed name, category, view path and
 * placement from these getters, then call CreateObjectController to get a
 * BCopyPartialContainerObjectController bound to this info object. FormUniqueName, the type's full
 * name, is also the key under which that controller stores its form property.
 */
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Extenders;
using JalmeZo.Web.Modules.Actions;
using JalmeZo.Web.Modules.Forms;

namespace JalmeZo.Web.MailControls.Models.Buttons
{
    public class BCopyActionFormInfo : IPartialActionInfo
    {
        #region IPartialFormInfo Members

        public string Name
        {
            get { return "BCopy button action"; }
        }

        public string Description
        {
            get { return "BCopy button action"; }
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
            get { return 16; }
        }

        public string[] CategoryNames
        {
            get { return new[] { Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.OutboundMessage.CategoryName, }; }
        }

        public string URL
        {
            get { return "~/Plugin/JalmeZo.Web.MailControls.dll/JalmeZo.Web.MailControls.Views.Buttons._BcopyButton.cshtml"; }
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

        /// <summary>
        /// The controller receives this instance as its form info, so it works with the same unique
        /// name that UniqueName reports.
        /// </summary>
        public JalmeZo.Web.Modules.Forms.IPartialViewObjectController CreateObjectController(ApplicationController applicationController, JalmeZo.Web.Models.PartialFormModel objectModel)
        {
            return new BCopyPartialContainerObjectController(this, applicationController, objectModel);
        }

        #endregion IPartialActionInfo Members

        /// <summary>
        /// Static so the controller can key its partial property without an instance; UniqueName
        /// returns the same value, so both sides agree on the key.
        /// </summary>
        public static string FormUniqueName
        {
            get { return typeof(BCopyActionFormInfo).FullName; }
        }
    }
}
