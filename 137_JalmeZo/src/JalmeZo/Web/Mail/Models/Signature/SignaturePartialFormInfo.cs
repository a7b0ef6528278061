/*
 * Describes the signature editing control for Signature objects, placed top-left at index 2 and
 * rendered from _SignatureControl rather than the document card view. Its Name, Description and
 * Icon are empty strings. Each CreateObjectController call returns a new
 * SignaturePartialViewObjectController, whose load and save steps move the signature body and
 * default flag between the stored object and this control.
 */
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Models;
using JalmeZo.Web.Modules.DocumentCard;
using JalmeZo.Web.Modules.Forms;
using System;
namespace JalmeZo.Web.Mail.Models.Signature
{
    public class SignaturePartialFormInfo : IPartialDocumentCardInfo
    {
        #region Static Fields

        /// <summary>
        /// Shared with SignaturePartialViewObjectController, which uses it both as its UniqueName
        /// and as the key under which every partial property value is stored and read.
        /// </summary>
        public static string FormUniqueName = typeof(SignaturePartialFormInfo).FullName;

        #endregion Static Fields

        #region IPartialFormInfo Members

        public string URL
        {
            get { return "~/Views/Signature/_SignatureControl.cshtml"; }
        }

        public PositionEnum Position
        {
            get { return PositionEnum.TopLeft; }
        }
        //используется только в контроллере

        public string Name
        {
            get { return String.Empty; }
        }

        public string Description
        {
            get { return String.Empty; }
        }

        public string UniqueName
        {
            get { return FormUniqueName; }
        }

        public string Icon
        {
            get { return String.Empty; }
        }

        public int PositionIndex
        {
            get
            {
                return 2;
            }
        }

        public string[] CategoryNames
        {
            get
            {
                return new string[] { Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Signature.Category.Name };
            }
        }

        //будет создаваться в контроллере
        public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel partialFormModel)
        {
            return new SignaturePartialViewObjectController(this, applicationController, partialFormModel);
        }

        #endregion IPartialFormInfo Members
    }
}
