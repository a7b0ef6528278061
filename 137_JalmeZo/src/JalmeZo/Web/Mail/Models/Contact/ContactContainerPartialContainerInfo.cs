/*
 * Describes the ContactsFolder contacts container form to the form framework with constant
 * property answers and a factory for its controller. The framework reads these to place the form
 * in the center at index 1, match it to the ContactsFolder category and route it to the Mail
 * controller's ContactContainerControl action. The container tag and attribute name both come from
 * PR_CONTAINER_CONTENTS, so they name one attribute. Through IFormInfoOverride it lists the mail
 * container form by unique name.
 */
using JalmeZo.Web.Modules;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Models;
using JalmeZo.Web.Modules.Forms;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using DS;

namespace JalmeZo.Web.Mail.Models.Contact
{
    public class ContactContainerPartialContainerInfo : JalmeZo.Web.Modules.Containers.IPartialContainerInfo, JalmeZo.Web.Modules.ToolBar.IToolBarInfo, JalmeZo.Web.Modules.IControllerFormInfo, JalmeZo.Web.Modules.Forms.IFormInfoOverride
    {
        /// <summary>
        /// Set once to the class's full name. Both UniqueName here and the controller's UniqueName
        /// read this field, which keeps the form info and its controller on the same key.
        /// </summary>
        public static string FormUniqueName = typeof(ContactContainerPartialContainerInfo).FullName;

        #region IControllerFormInfo Members

        public string URL
        {
            get { return string.Empty; }
        }

        #endregion

        #region IFormInfo Members


        public PositionEnum Position
        {
            get { return PositionEnum.Center; }
        }

        public string Name
        {
            get { return Models.Contact.Resource.ContactDescription; }
        }


        public string Description
        {
            get { return Models.Contact.Resource.ContactContainerDescription; }
        }

        #endregion

        #region IBaseFormInfo Members

        public string UniqueName
        {
            get { return FormUniqueName; }
        }

        public string Icon
        {
            get { return "/Content/Temp/JalmeZo.Web.Mail.Content.Images.mailUser.png"; }
        }

        public int PositionIndex
        {
            get { return 1; }
        }

        #endregion

        #region IObjectFormInfo Members

        public string[] CategoryNames
        {
            // Each read builds a new array holding only the ContactsFolder category name.
            get { return new string[] { Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.ContactsFolder.Category.Name }; }
        }

        #endregion

        #region IPartialContainerInfo Members

        public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel partialFormModel)
        {
            // The controller receives this instance as its form info, together with the
            // application controller and the partial form model.
            return new ContactContainerPartialViewObjectController(this, applicationController, partialFormModel);
        }

        public string ContainerTag
        {
            // Gives the tag in its string form through ToStringRepresentation, alongside the
            // attribute's name on the next property.
            get { return MessagesFolder.Attributes.PR_CONTAINER_CONTENTS.Tag.ToStringRepresentation(); }
        }

        public string ContainerAttributeName
        {
            get { return MessagesFolder.Attributes.PR_CONTAINER_CONTENTS.Name; }
        }

        #endregion

        #region IControllerFormInfo Members


        public string ControllerName
        {
            get { return "Mail"; }
        }

        public string ActionName
        {
            get { return "ContactContainerControl"; }
        }

        #endregion

        #region IFormInfo Members
        
        public bool ShowInLoad
        {
            get { return true; }
        }

        #endregion

        #region IFormInfoOverride Members

        public string[] OverridenFromsUniqueNames
        {
            get { return new string[] { JalmeZo.Web.Mail.Models.MailContainer.MailContainerPartialContainerInfo.FormUniqueName }; }
        }

        #endregion

        #region IToolBarInfo Members

        public string ToolBarUrl
        {
            get { return string.Empty; }
        }

        #endregion
    }
}
