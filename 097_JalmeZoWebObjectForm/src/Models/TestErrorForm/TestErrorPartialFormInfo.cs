/*
 * Describes a test partial form in category JalmeZo.Test.Error, which ObjectFormModule registers
 * next to the error-message variant. Its properties mirror that variant: a fixed literal link,
 * centred position, index 1, and an empty name, description and icon. CreateObjectController
 * returns no controller.
 */
namespace JalmeZo.Web.ObjectForm.Models.TestErrorForm
{
    using JalmeZo.Web.Controllers;
    using JalmeZo.Web.Models;
    using JalmeZo.Web.Modules;
    using JalmeZo.Web.Modules.Forms;

    /// <summary>Module form info.</summary>
    public class TestErrorPartialFormInfo : IPartialFormInfo
    {
        #region Properties

        /// <summary>Гперсылка.</summary>
        public string URL
        {
            get { return "ERROR!!!!!"; }
        }

        /// <summary>Сommand window's position.</summary>
        public PositionEnum Position
        {
            get { return PositionEnum.Center; }
        }

        /// <summary>Signature of form.</summary>
        public static string FormUniqueName = typeof(TestErrorPartialFormInfo).FullName;

        /// <summary>Положение команды.</summary>
        public int PositionIndex
        {
            get { return 1; }
        }

        /// <summary>Name of module form.</summary>
        public string Name
        {
            get { return string.Empty; }
        }

        /// <summary>Description of module form.</summary>
        public string Description
        {
            get { return string.Empty; }
        }

        /// <summary>Signature of module form.</summary>
        public string UniqueName
        {
            // Returns the static FormUniqueName, which is computed once from this type's full
            // name, so renaming or moving the class changes the signature.
            get { return FormUniqueName; }
        }

        /// <summary>Command picture.</summary>
        public string Icon
        {
            get { return string.Empty; }
        }

        /// <summary>Category names.</summary>
        public string[] CategoryNames
        {
            // This category differs from the error-message form's JalmeZo.Test.ErrorMessage, and
            // the category and the controller are what set the two infos apart.
            get { return new string[] { "JalmeZo.Test.Error" }; }
        }

        #endregion Properties

        #region method

        /// <summary>Creating object controller.</summary>
        /// <returns>Object controller.</returns>
        public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel partialFormModel)
        {
            // Always returns null, unlike the error-message form, which builds a controller that
            // throws.
            return null;
        }

        #endregion method
    }
}
