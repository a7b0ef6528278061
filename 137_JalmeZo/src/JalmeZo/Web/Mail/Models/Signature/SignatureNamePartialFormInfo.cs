/*
 * Adds a top-positioned card for Signature objects that replaces the generic object properties
 * form and uses the plain document card controller. Through PropertyTagsToHide it takes
 * StringBody, Priority, Body and Default out of this card. Body and Default are handled instead by
 * SignaturePartialFormInfo's controller, which reads Default on load and writes the body on save.
 */
using static Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Signature;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.DocumentCard.Models.DocumentCard;
using JalmeZo.Web.Models;
using JalmeZo.Web.Modules.DocumentCard;
using JalmeZo.Web.Modules.Forms;
using DS;
namespace JalmeZo.Web.Mail.Models.Signature
{
    public class SignatureNamePartialFormInfo : IPartialFormInfo, IFormInfoOverride, IDocumentCardFormInfoTagsOverride
    {
        #region Static Fields

        /// <summary>
        /// Resolves to the type's full name, so it changes whenever the class is renamed or moved
        /// to another namespace.
        /// </summary>
        public static string FormUniqueName = typeof(SignatureNamePartialFormInfo).FullName;

        #endregion Static Fields

        #region IPartialFormInfo Members

        public string URL
        {
            get { return "~/Views/DocumentCard/_Show.cshtml"; }
        }

        public PositionEnum Position
        {
            get { return PositionEnum.Top; }
        }

        public string Name
        {
            get { return Resource.Signature; }
        }

        public string Description
        {
            get { return Resource.Signature; }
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
                return 1;
            }
        }

        public string[] CategoryNames
        {
            get
            {
                return new string[] { Category.Name };
            }
        }

        public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel partialFormModel)
        {
            // Uses the base DocumentCardPartialViewObjectController directly, so this card adds no
            // load or save logic of its own; its only customisation is the hidden tag list below.
            return new DocumentCardPartialViewObjectController(this, applicationController, partialFormModel);
        }

        public string[] OverridenFromsUniqueNames
        {
            get
            {
                return new string[]
                {
                    "JalmeZo.Web.ObjectForm.Models.ObjectProperties.ObjectPropertiesPartialFormInfo"
                };
            }
        }

        /// <summary>
        /// Each tag is converted with ToStringRepresentation, and a new array is built on every
        /// read, so a caller that modifies the result does not affect later reads.
        /// </summary>
        public string[] PropertyTagsToHide
        {
            get
            {
                //учесть что в ObjectPropertiesPartialFormInfo поля также убираются и для всей формы целиком нужные аттрибуты делать скрытыми
                return new string[] 
                {
                    Attributes.StringBody.Tag.ToStringRepresentation(),
                    Attributes.Priority.Tag.ToStringRepresentation(),
                    Attributes.Body.Tag.ToStringRepresentation(),
                    Attributes.Default.Tag.ToStringRepresentation()
                };
            }
        }

        #endregion IPartialFormInfo Members
    }
}
