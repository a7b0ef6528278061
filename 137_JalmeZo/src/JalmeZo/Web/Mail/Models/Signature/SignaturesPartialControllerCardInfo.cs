/*
 * Describes a container card for the user folders storage category that points to the Mail
 * controller's ShowSignatures action. Its container tag and attribute name both come from the
 * UserFoldersStorage Signatures attribute, so the two stay consistent with each other. It creates
 * no object controller and is not marked to show at load.
 * UserPrivateStorageDocumentCardPartialFormInfo lists this form's unique name among the forms it
 * overrides.
 */
using DS;
using static Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.UserFoldersStorage;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Models;
using JalmeZo.Web.Modules.Containers;
using JalmeZo.Web.Modules.Forms;
namespace JalmeZo.Web.Mail.Models.Signature
{
    public class SignaturesPartialControllerCardInfo : IPartialContainerInfo, JalmeZo.Web.Modules.IControllerFormInfo
    {
        #region Static Fields

        /// <summary>
        /// Referenced by UserPrivateStorageDocumentCardPartialFormInfo's override list, so renaming
        /// or moving this class changes the name that list carries.
        /// </summary>
        public static string FormUniqueName = typeof(SignaturesPartialControllerCardInfo).FullName;

        #endregion Static Fields

        #region IPartialFormInfo Members

        public string URL
        {
            get { throw new System.NotImplementedException(); }
        }

        public PositionEnum Position
        {
            get { return PositionEnum.Top; }
        }

        public string Name
        {
            get { return Resource.Signatures; }
        }

        public string Description
        {
            get { return Resource.Signatures; }
        }

        public string UniqueName
        {
            get { return FormUniqueName; }
        }

        public string Icon
        {
            get { return "/Content/Temp/JalmeZo.Web.Mail.Content.Images.signature.png"; }
        }

        public int PositionIndex
        {
            get
            {
                return 5;
            }
        }

        public string[] CategoryNames
        {
            get
            {

                // A literal rather than a schema constant, so it does not follow changes to the
                // category's defined name.
                return new string[] { "JalmeZo.System.Data.User folders storage" };
            }
        }

        public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel partialFormModel)
        {
            // Returns null, so callers get no object controller for this card.
            return null;
        }

        #endregion IPartialFormInfo Members

        #region IControllerFormInfo Members

        public string ContainerTag
        {
            // The tag comes from the statically imported UserFoldersStorage attributes and is
            // returned in string form, next to that attribute's name below.
            get { return Attributes.Signatures.Tag.ToStringRepresentation(); }
        }

        public string ContainerAttributeName
        {
            get { return Attributes.Signatures.Name; }
        }

        public string ControllerName
        {
            get { return "Mail"; }
        }

        public string ActionName
        {
            get { return "ShowSignatures"; }
        }

        public bool ShowInLoad
        {
            get { return false; }
        }

        #endregion IControllerFormInfo Members
    }
}
