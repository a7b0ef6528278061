/*
 * Registers a form that replaces the standard grouped-views container form for objects of the user
 * private storage category. The form can open both in place and in its own window. It offers the
 * same actions as the grouped-views container form.
 */
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.GroupedViews.GroupedViewsContainer;
using System.Drawing;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.GroupedViews.Scheme;

namespace Dravodor.JalmeZo.Messaging.Plugin.UserFoldersStorage
{
	public class UserFolderStorageGroupedViewsContainerFormInfo : IFormInfoOverride
	{
		/// <summary>
		/// Taken from the form type's full name; the explicit IExtensionContextInfo.UniqueName
		/// returns this same value.
		/// </summary>
		public static readonly string UniqueName = typeof(
			UserFolderStorageGroupedViewsContainerForm).FullName;

		public FormContext Context
		{
			get
			{
				return FormContext.InplaceContainer | FormContext.Window;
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
			return new UserFolderStorageGroupedViewsContainerForm();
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

		string IExtensionContextInfo.UniqueName
		{
			get
			{
				return UniqueName;
			}
		}

		string IExtensionContextInfo.Name
		{
			get
			{
				return Resources.UserFoldersStorageFormName;
			}
		}

		public string Description
		{
			get
			{
				return Resources.UserFoldersStorageFormDescription;
			}
		}

		public string[] CategoryNames
		{
			get
			{
				// The form applies only to the user private storage category.
				return new string[]
                {
                    Categories.CategoryUserPrivateStorageName
                };
			}
		}

		public string[] GetCategoryAttributeNames(string categoryName)
		{
			// Returns the GroupedViews attribute whatever category name is passed in.
			return new string[]
            {
                GrouppedViewContainer.Attributes.GroupedViews.Name
            };
		}

		public string[] OverridenFromsUniqueNames
		{
			get
			{
				// Lists GroupedViewsContainerForm as the form this one replaces.
				return new string[]
                {
                    GroupedViewsContainerForm.UniqueName
                };
			}
		}

		public IActionInfo[] ActionInfos
		{
			get
			{
				// Builds a new array on each get, so a caller can change what it receives without
				// touching the shared action list.
				System.Collections.Generic.List<IActionInfo> actionsList = new System.Collections.Generic.List<
					IActionInfo>();

				actionsList.AddRange(GroupedViewsContainerFormActions.ActionInfos);
				return actionsList.ToArray();
			}
		}
	}
}
