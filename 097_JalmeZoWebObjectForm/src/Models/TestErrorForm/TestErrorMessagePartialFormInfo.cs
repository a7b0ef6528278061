/*
 * Describes a test partial form in category JalmeZo.Test.ErrorMessage whose controller throws once
 * loading finishes. CreateObjectController passes this info, the application controller and the
 * model to TestErrorMessagePartialObjectController. That controller's AfterLoad runs the base
 * method and then throws. Its UniqueName reads the same static FormUniqueName used here.
 */
namespace JalmeZo.Web.ObjectForm.Models.TestErrorForm
{
    using JalmeZo.Web.Controllers;
    using JalmeZo.Web.Models;
    using JalmeZo.Web.Modules;
    using JalmeZo.Web.Modules.Forms;

    /// <summary>Module form info.</summary>
    public class TestErrorMessagePartialFormInfo : IPartialFormInfo
    {
        #region Properties

        /// <summary>Гперсылка.</summary>
        public string URL
        {
            // The link is this fixed literal rather than a plugin view path.
            get { return "ERROR!!!!!"; }
        }

        /// <summary>Сommand window's position.</summary>
        public PositionEnum Position
        {
            get { return PositionEnum.Center; }
        }

        /// <summary>Signature of form.</summary>
        public static string FormUniqueName = typeof(TestErrorMessagePartialFormInfo).FullName;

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
            // Returns the static field, which is set once from the type's full name when the class
            // is initialized, so it matches the controller's UniqueName.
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
            get { return new string[] { "JalmeZo.Test.ErrorMessage" }; }
        }

        #endregion Properties

        #region method

        /// <summary>Creating object controller.</summary>
        /// <returns>Object controller.</returns>
        public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel partialFormModel)
        {
            // Each call builds a new controller bound to this info, and that controller throws
            // only after its base AfterLoad has run.
            return new TestErrorMessagePartialObjectController(this, applicationController, partialFormModel);
        }

        #endregion method
    }
}
