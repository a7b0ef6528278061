/*
 * Registers the signature list as a partial container for documents in the signature category. The
 * container maps to the document's DocumentSignatures attribute by tag and by name. It is drawn
 * through the EDMS controller's SignatureContainerControl action rather than through a view path.
 * It creates no object controller and lists two signature-related user groups.
 */
using Dravodor.JalmeZo.ExternalModules.EDMS.DocumentSignature.Schema;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Models;
using JalmeZo.Web.Modules.Containers;
using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.Modules.ToolBar;
using System;
using DS;

namespace JalmeZo.Web.EDMS.Models.DocumentSignature
{
    public class DocumentSignatureContainerPartialContainerInfo : IPartialContainerInfo, JalmeZo.Web.Modules.IControllerFormInfo
    {
        public static String FormUniqueName = typeof(DocumentSignatureContainerPartialContainerInfo).FullName;

        public string ToolBarUrl => String.Empty;

        /// <summary>
        /// Reading URL throws NotSupportedException; rendering goes through ControllerName and
        /// ActionName.
        /// </summary>
        public string URL => throw new NotSupportedException();

        public PositionEnum Position => PositionEnum.Center;

        public string Name => Resources.SignatureContainerName;

        public string Description => Resources.SignatureContainerDescription;

        public string UniqueName => FormUniqueName;

        public string Icon => "/Content/Temp/JalmeZo.Web.EDMS.Content.Images.DocumentSignature_16x16.png";

        public int PositionIndex => 6;

        public string[] CategoryNames => new[] { "JalmeZo.Business logic.Document signature.Document" };

        public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel partialFormModel)
        {
            return null;
        }

        /// <summary>
        /// The tag is passed as its string representation, while ContainerAttributeName uses the
        /// attribute name.
        /// </summary>
        public string ContainerTag => DocumentWithSignature.Attributes.DocumentSignatures.Tag.ToStringRepresentation();

        public string ContainerAttributeName => DocumentWithSignature.Attributes.DocumentSignatures.Name;

        public string ControllerName => "EDMS";


        public string ActionName => "SignatureContainerControl";


        public bool ShowInLoad => false;

        public OID[] UserGroups => new[] { Groups.AuthorityDocumentsSign.OID , Groups.DocumentsSignatureOperators.OID};
    }
}
