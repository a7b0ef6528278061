/*
 * Registers the mail body viewer partial for inbound messages and reports. It supplies the Razor
 * view path, bottom placement with index 1, and both category names, and creates a
 * MailBodyViewerPartialContainerObjectController for each form model.
 */
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Modules.DocumentCard;
using JalmeZo.Web.Modules.Forms;

using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;

using JalmeZo.Web.Models;

namespace JalmeZo.Web.MailControls.Models
{
    public class MailBodyViewerPartialDocumentCardInfo : IPartialDocumentCardInfo
    {
        #region IPartialFormInfo Members

        /// <summary>
        /// The full type name serves as the key that both the viewer and editor controllers use for
        /// partial property values.
        /// </summary>
        public static string FormUniqueName = typeof (MailBodyViewerPartialDocumentCardInfo).FullName;
        public const string Content = "Content";

        public string URL
        {
            get { return "~/Plugin/JalmeZo.Web.MailControls.dll/JalmeZo.Web.MailControls.Views._MailBodyViewerControl.cshtml"; }
        }

        public PositionEnum Position
        {
            get { return PositionEnum.Bottom; }
        }

        public string[] CategoryNames
        {
            get { return new string[] { InboundMessage.CategoryName, Report.Category.Name };}
        }

        /// <summary>
        /// Each call returns a new viewer controller for the given application controller and form
        /// model.
        /// </summary>
        public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel objectModel)
        {
            return new MailBodyViewerPartialContainerObjectController(this, applicationController, objectModel);
        }

        public string Name
        {
            get { return "Address Editors"; }
        }

        public string Description
        {
            get { return "Address Editors"; }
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
            get { return 1; }
        }
        #endregion
    }
}
