/*
 * Describes the signature partial form to the form framework: view path, center position, name,
 * icon and signature category. Each CreateObjectController call returns a new
 * DocumentSignaturePartialObjectController. The form overrides the object-properties form named in
 * OverridenFromsUniqueNames.
 */
using System.Resources;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Models;
using JalmeZo.Web.Modules.Forms;

namespace JalmeZo.Web.EDMS.Models.DocumentSignature
{
    public class DocumentSignaturePartialFormInfo : IPartialFormInfo, JalmeZo.Web.Modules.Forms.IFormInfoOverride
    {
        /// <summary>
        /// Also returned as UniqueName, so the form key is the class's full type name.
        /// </summary>
        public static string FormUniqueName = typeof(DocumentSignaturePartialFormInfo).FullName;

        public string URL => "~/Views/DocumentSignature/_DocumentSignatureControl.cshtml";
        public PositionEnum Position => PositionEnum.Center;
        public int PositionIndex => 1;
        public string Name => Resources.DocumentSignaturePartialFormName;
        public string Description => string.Empty;
        public string UniqueName => FormUniqueName;
        public string Icon => "/Content/Temp/JalmeZo.Web.EDMS.Content.Images.DocumentSignature_16x16.png";
        public string[] CategoryNames => new[] { "JalmeZo.Business logic.Document signature.Signature" };

        public IPartialViewObjectController CreateObjectController(ApplicationController applicationController,
            PartialFormModel partialFormModel)
        {
            return new DocumentSignaturePartialObjectController(this, applicationController, partialFormModel);
        }

        public string[] OverridenFromsUniqueNames => new[]
            {"JalmeZo.Web.ObjectForm.Models.ObjectProperties.ObjectPropertiesPartialFormInfo"};
    }
}
