/*
 * Describes a placeholder partial form that takes its identity from FormManager.FormNotFound, so a
 * lookup by that unique name finds this type once ObjectFormModule registers it. Its link, name,
 * description and icon are all empty strings, and it never supplies a controller.
 */
namespace JalmeZo.Web.ObjectForm.Models.FormNotFound
{
    using JalmeZo.Web.Controllers;
    using JalmeZo.Web.Models;
    using JalmeZo.Web.Modules;
    using JalmeZo.Web.Modules.Forms;


    /// <summary>Module form info.</summary>
    public class FormNotFoundPartialFormInfo : IPartialFormInfo
    {
        #region Properties

        /// <summary>Link.</summary>
        public string URL
        {
            get { return string.Empty; }
        }

        /// <summary>Сommand window's position.</summary>
        public PositionEnum Position
        {
            get { return PositionEnum.TopRight; }
        }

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

        /// <summary>Signature of form.</summary>
        public string UniqueName
        {
            // The unique name comes from FormManager.FormNotFound, not from this type's own name,
            // so the two share one signature.
            get { return FormManager.FormNotFound.UniqueName; }
        }

        /// <summary>Command picture.</summary>
        public string Icon
        {
            get { return string.Empty; }
        }

        /// <summary> Category names. </summary>
        public string[] CategoryNames
        {
            // A new array is built on each read, so a caller can change the returned array without
            // affecting later reads.
            get { return new string[] { "JalmeZo.Business logic.Task Subsystem.Task Type" }; }
        }

        #endregion Properties

        #region method

        /// <summary> Create object controller. </summary>
        /// <returns> Object controller. </returns>
        public IPartialViewObjectController CreateObjectController(JalmeZo.Web.Controllers.ApplicationController applicationController, PartialFormModel partialFormModel)
        {
            // No controller is created for this form, and every call returns null whatever the
            // arguments.
            return null;
        }

        #endregion method
    }
}
