/*
 * Describes the PublicContactsFolder contacts container form to the form framework through
 * constant property answers and one factory method. The framework reads these to place the form in
 * the center at index 1, match it to that folder's category and route it to the Mail controller's
 * CommonContactContainerControl action. CreateObjectController builds the controller that runs the
 * form's load and save hooks. ContainerTag and ContainerAttributeName both read the same
 * PR_CONTAINER_CONTENTS attribute, so they always describe one attribute.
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
    public class CommonContactContainerPartialContainerInfo : JalmeZo.Web.Modules.Containers.IPartialContainerInfo, JalmeZo.Web.Modules.ToolBar.IToolBarInfo, JalmeZo.Web.Modules.IControllerFormInfo, JalmeZo.Web.Modules.Forms.IFormInfoOverride
    {
        /// <summary>
        /// This is the form's key, set once at type initialization to the class's full name.
        /// UniqueName returns it, so renaming or moving the class changes the key.
        /// </summary>
        public static string FormUniqueName = typeof(CommonContactContainerPartialContainerInfo).FullName;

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
            // Each read builds a new one-element array, so a caller that changes the result does
            // not affect later reads.
            get { return new string[] { Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.PublicContactsFolder.Category.Name }; }
        }

        #endregion

        #region IPartialContainerInfo Members

        public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel partialFormModel)
        {
            // The same controller type also serves ContactContainerPartialContainerInfo, and this
            // instance is passed to it as its form info.
            return new ContactContainerPartialViewObjectController(this, applicationController, partialFormModel);
        }

        public string ContainerTag
        {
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
            get { return "CommonContactContainerControl"; }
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
            // Lists, by unique name, the mail container form that this form is declared to
            // override through IFormInfoOverride.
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
