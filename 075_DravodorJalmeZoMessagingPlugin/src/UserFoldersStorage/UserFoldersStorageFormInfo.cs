/*
 * Registers UserFoldersStorageForm as an in-place, normal-priority properties page for the user
 * private storage category, bound to its Folders attribute. Its static UniqueName is the form
 * type's full name, which is also what the form returns as FormUniqueName.
 */
using System.Drawing;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using System.Collections.Generic;
using FormInfo = Dravodor.JalmeZo.Messaging.Plugin.UserFoldersStorage.UserFoldersStorageForm;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
namespace Dravodor.JalmeZo.Messaging.Plugin.UserFoldersStorage
{
    /// <summary>Class to describe the <see cref="UserFoldersStorageForm"/>.</summary>
    /// <remarks>The class must have unique name.</remarks>
    class UserFoldersStorageFormInfo : IFormInfo, ICommandsInfo
    {
        #region IFormInfo Members
        public FormContext Context { get { return FormContext.Inplace; } }
        public FormPriority Priority { get { return FormPriority.Normal; } }

        public IForm CreateInstance()
        {
            // FormInfo is the alias declared above for UserFoldersStorageForm, so this creates the
            // form, not another info object.
            return new FormInfo();
        }

        public IFormInfo Clone() { return null; }
        #endregion IFormInfo Members
        #region IExtensionContextInfo Members

        /// <summary>
        /// Static so UserFoldersStorageForm can read it without an instance; the explicit interface
        /// member below returns the same value.
        /// </summary>
        public static readonly string UniqueName = typeof(FormInfo).FullName;
        public Image Icon { get { return null; } }
        string IExtensionContextInfo.UniqueName { get { return UniqueName; } }
        /// <summary>
        /// Name and UniqueName are explicit interface implementations, so they are reachable only
        /// through IExtensionContextInfo.
        /// </summary>
        string IExtensionContextInfo.Name { get { return Resources.UserFoldersStorageFormName; } }
        public string Description { get { return Resources.UserFoldersStorageFormDescription; } }

        public string[] CategoryNames { get { return new string[] { Categories.CategoryUserPrivateStorageName, }; } }
        /// <summary>
        /// Returns the same single attribute name whatever categoryName is passed.
        /// </summary>
        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return new string[]
			{
				"Folders",
			};
        }
        #endregion IExtensionContextInfo Members
        #region ICommandsInfo Members
        /// <summary>
        /// Builds a fresh array on each read that holds only the base properties-control actions.
        /// </summary>
        public IActionInfo[] ActionInfos
        {
            get
            {
                List<IActionInfo> items1 = new List<IActionInfo>();
                items1.AddRange(BasePropertiesControlActions.ActionInfos);
                return items1.ToArray();
            }
        }
        #endregion ICommandsInfo Members
    }
}
