/*
 * Registers the department routes container form with the plugin host as an in-place container of
 * low priority. UniqueName returns the form's full type name, which a static field computes once.
 * CreateInstance builds a new form on each call. Name and Description come from resources, the
 * category and attribute lists are fixed strings, and the actions are taken from the object
 * container in-place form.
 */
using System.Drawing;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;

namespace Dravodor.JalmeZo.Request.Plugin.DepartmentRoutes
{
    #region IFormInfo Members

    #region IFormInfo Members
    public class DepartmentRoutesContainerFormInfo : IFormInfoOverride
    {

        #region IFormInfoOverride Members

        /// <summary>
        /// Null rather than an empty array, so this info names no other forms as overridden.
        /// </summary>
        public string[] OverridenFromsUniqueNames
        {
            get { return null; }
        }

        #endregion

        /// <summary>
        /// Set once when the type is initialized from the form's full type name, so renaming or
        /// moving that class changes this key.
        /// </summary>
        public static readonly string FormUniqueName = typeof(DepartmentRoutesContainerForm).FullName;


        public FormContext Context
        {
            get
            {
                return FormContext.InplaceContainer;
            }
        }

        public FormPriority Priority
        {
            get
            {
                return FormPriority.Low;
            }
        }

        /// <summary>
        /// Each call returns a separate form, so no instance is shared between callers.
        /// </summary>
        public IForm CreateInstance()
        {
            return new DepartmentRoutesContainerForm();
        }

        public IFormInfo Clone()
        {
            return null;
        }

        public Image Icon
        {
            get
            {
                return null;
            }
        }

        public string UniqueName
        {
            get
            {
                return FormUniqueName;
            }
        }

        public string Name
        {
            get
            {
                return Resource.DepartmentRoutesContainerFormName;
            }
        }

        public string Description
        {
            get
            {
                return Resource.DepartmentRoutesContainerFormDescription;
            }
        }

        public string[] CategoryNames
        {
            get { return new string[] { "Dravodor.JalmeZo.Request.Routes departments" }; }
        }

        /// <summary>
        /// The argument is not read: any category name, even one not listed in CategoryNames,
        /// yields the single attribute "Routes".
        /// </summary>
        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return new string[] { "Routes" };
        }
        /// <summary>
        /// The container form offers the actions of the object container form it extends.
        /// </summary>
        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo[] ActionInfos
        {
            get { return Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerInplaceFormActions.ActionInfos; }
        }
    }
    #endregion

    #endregion
}
