/*
 * Registers the execution vise form with the plugin host. It names the in-place route-point form
 * being overridden and ties the form to its category. It supplies the name, description and icon
 * from resources and creates a new ViseOfExecutionForm on each request. Its unique name is read
 * from ViseOfExecutionForm.UniqueName, so the two stay in step.
 */
using System.Drawing;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;

namespace Dravodor.JalmeZo.EDMS.Plugins.Vise
{
    /// <summary>
    /// Information about the vise of execution form.
    /// </summary>
    public class ViseOfExecutionFormInfo : IFormInfoOverride
    {
        public string[] OverridenFromsUniqueNames
        {
            // The single overridden form, given by its path-like unique name; a new array is built
            // on every read.
            get { return new string[] { "JalmeZo.System.Object.ObjectContainerInplaceForm\\JalmeZo.Business logic.Routes.Route point\\Next route points" }; }
        }

        public FormContext Context
        {
            get { return FormContext.Inplace; }
        }

        public FormPriority Priority
        {
            get { return FormPriority.Normal; }
        }

        /// <summary>
        /// Every call returns a fresh form, so no form instance is shared between requests.
        /// </summary>
        public IForm CreateInstance()
        {
            return new ViseOfExecutionForm();
        }

        public IFormInfo Clone()
        {
            return null;
        }

        #region IFormInfo Members

        public Image Icon
        {
            get { return Resource.image_ViseOfExecution; }
        }

        public string UniqueName
        {
            get
            {
                return ViseOfExecutionForm.UniqueName;
            }
        }

        public string Name
        {
            get { return Resource.ViseOfExecutionFormName; }
        }

        public string Description
        {
            get { return Resource.ViseOfExecutionFormDescription; }
        }

        /// <summary>
        /// Names of categories, that the form will be associated with.
        /// </summary>
        public string[] CategoryNames
        {
            // The form is associated with this one category only.
            get { return new string[] { "JalmeZo.EDMS.Routes.Vise of execution" }; }
        }

        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return null;
        }

        #endregion

        #region ICommandsInfo Members

        public IActionInfo[] ActionInfos
        {
            get
            {
                // The base vise actions are copied into a new array on each read, so a caller that
                // changes the returned array does not alter ViseBaseFormActions.ActionInfos.
                System.Collections.Generic.List<IActionInfo> list = new System.Collections.Generic.List<IActionInfo>();
                list.AddRange(ViseBaseFormActions.ActionInfos);
                return list.ToArray();
            }
        }

        #endregion
    }
}
