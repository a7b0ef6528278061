/*
 * Describes the registration partial form to the form framework: its view path, center position,
 * name, icon and category, and the controller it creates. Its public static strings are the form
 * key and the property names that the control helper passes to the partial-form property getters.
 * It also declares that it takes the place of the object-properties form.
 */
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Models;
using JalmeZo.Web.Modules.Forms;

namespace JalmeZo.Web.EDMS.Models.DocumentRegistration
{
    public class DocumentRegistrationPartialFormInfo : IPartialFormInfo, JalmeZo.Web.Modules.Forms.IFormInfoOverride
    {
        /// <summary>
        /// The full type name serves both as the form key and as UniqueName.
        /// </summary>
        public static string FormUniqueName = typeof(DocumentRegistrationPartialFormInfo).FullName;

        public static string UserCanEditProperyName = "UserCanEdit";

        public static string NewNumberProperyName = "NewNumber";

        public static string RegistrationDateProperyName = "RegistrationDate";

        public static string UseNumerator = "UseNumerator";

        public string URL => "~/Views/DocumentRegistration/_DocumentRegistrationControl.cshtml";
        public PositionEnum Position => PositionEnum.Center;
        public int PositionIndex => 1;
        public string Name => Resources.DocumentRegistrationPartialFormName;
        public string Description => string.Empty;
        public string UniqueName => FormUniqueName;
        public string Icon => "/Content/Temp/JalmeZo.Web.EDMS.Content.Images.DocumentSignature_16x16.png";
        public string[] CategoryNames => new[] { "JalmeZo.Business logic.Document registration.Registration record" };

        /// <summary>
        /// Each call returns a new registration controller bound to the given form model.
        /// </summary>
        public IPartialViewObjectController CreateObjectController(ApplicationController applicationController,
            PartialFormModel partialFormModel)
        {
            return new DocumentRegistrationPartialObjectController(this, applicationController, partialFormModel);
        }

        public string[] OverridenFromsUniqueNames => new[]
            {"JalmeZo.Web.ObjectForm.Models.ObjectProperties.ObjectPropertiesPartialFormInfo"};
    }
}
