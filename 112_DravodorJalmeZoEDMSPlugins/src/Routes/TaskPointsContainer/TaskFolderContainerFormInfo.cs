/*
 * Describes a form to the object platform. The form is offered as an inplace container for the
 * incoming and outgoing task folder categories at normal priority, and a new
 * TaskFolderContainerForm is created for each instance. Its action list is the inplace-container
 * action set of the object container view.
 */
namespace Dravodor.JalmeZo.EDMS.Plugins.Routes.TaskPointsContainer
{
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
    using System.Collections.Generic;
    using System.Drawing;

    public class TaskFolderContainerFormInfo : IFormInfoOverride
    {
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
                return FormPriority.Normal;
            }
        }

        public IForm CreateInstance()
        {
            return new TaskFolderContainerForm();
        }

        /// <summary>
        /// Returns null instead of a copy, so no clone is available.
        /// </summary>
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
                return TaskFolderContainerForm.UniqueName;
            }
        }

        public string Name
        {
            get
            {
                return Resources.TaskFolderContainerForm_Name;
            }
        }

        public string Description
        {
            get
            {
                return Resources.TaskFolderContainerForm_Name;
            }
        }

        /// <summary>
        /// A new array is built on each read, so changing it affects no other caller.
        /// </summary>
        public string[] CategoryNames
        {
            get
            {
                return new string[] { "JalmeZo.EDMS.Tasks incoming folder", "JalmeZo.EDMS.Tasks outgoing folder" };
            }
        }

        /// <summary>
        /// The category name is ignored; every category gets the single attribute name "Documents".
        /// </summary>
        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return new string[] { "Documents" };
        }

        public string[] OverridenFromsUniqueNames
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Copies the shared action infos into a new array each time the property is read.
        /// </summary>
        public IActionInfo[] ActionInfos
        {
            get
            {
                var result = new List<IActionInfo>();
                result.AddRange(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerInplaceFormActions.ActionInfos);
                return result.ToArray();
            }
        }
    }
}
