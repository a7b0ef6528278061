namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType
{
	#region Using Directives

	using System.Collections.Generic;
	using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
	using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
	using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
	using System.Windows.Forms;
	using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;

	#endregion

	/// <summary>
	/// Supplies the actions for the document type editor: the base properties control actions
	/// first, then the type-specific ones.
	/// </summary>
	public static class DocumentTypeFormActions
	{
		/// <summary>
		/// A new list and array are built on every get, so callers may change the result without
		/// affecting each other.
		/// </summary>
		public static IActionInfo[] ActionInfos
		{
			get
			{
				// Starting from a copy of the base actions keeps them in the list ahead of the
				// type-specific ones.
				List<IActionInfo> actionInfos = new List<IActionInfo>(BasePropertiesControlActions.ActionInfos);

				// Advanced mode is the only action here under the View menu and the only one that
				// does not begin a group. Every action passes -1 for order and has no shortcut.
				ActionInfo actionActionAdvancedMode =
				new ActionInfo(
					DocumentTypeForm.ActionAdvancedModeName, // action name
					Resources.AdvancedMode, // text
					Resources.AdvancedMode, // tool tip
					Resources.text_rich_marked,  // image
					-1, // order
					ToolStripItemDisplayStyle.ImageAndText, // display style
					false, // is begin of group
					StandardMenuNames.MenuItemView, // parent menu item name
					null, // buttons action infos				
					true, // is visible
					Shortcut.None, // shortcut
					-1 // shortcut image index
					);

				actionInfos.Add(actionActionAdvancedMode);

				ActionInfo actionActionSetupFieldsForCopy =
				new ActionInfo(
					DocumentTypeForm.ActionSetupFieldsForCopyName, // action name
					Resources.SetupFieldsForCopyText, // text
					Resources.SetupFieldsForCopyText, // tool tip
					Resources.DocumentType_edit_16,  // image
					-1, // order
					ToolStripItemDisplayStyle.ImageAndText, // display style
					true, // is begin of group
					StandardMenuNames.MenuItemFile, // parent menu item name
					null, // buttons action infos				
					true, // is visible
					Shortcut.None, // shortcut
					-1 // shortcut image index
					);

				actionInfos.Add(actionActionSetupFieldsForCopy);

				// From here on the actions show only an image, unlike the two above, which show
				// image and text.
				ActionInfo actionActionCreateFolderThisType =
				new ActionInfo(
					DocumentTypeForm.ActionCreateFolderThisTypeName, // action name
					Resources.ActionCreateFolderThisTypeText, // text
					Resources.ActionCreateFolderThisTypeText, // tool tip
					Resources.folder_new_image,  // image
					-1, // order
					ToolStripItemDisplayStyle.Image, // display style
					true, // is begin of group
					StandardMenuNames.MenuItemFile, // parent menu item name
					null, // buttons action infos				
					true, // is visible
					Shortcut.None, // shortcut
					-1 // shortcut image index
					);

				actionInfos.Add(actionActionCreateFolderThisType);

				// The name comes from StandardActionNames rather than DocumentTypeForm, and the
				// image from the Plugins.Forms resources.
				ActionInfo actionActionSettingViewsCard =
				new ActionInfo(
					StandardActionNames.ActionSettingViewsCard, // action name
					Resources.ActionSettingViewsCardText, // text
					Resources.ActionSettingViewsCardText, // tool tip
					Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.Resource.imageFormSettings,  // image
					-1, // order
					ToolStripItemDisplayStyle.Image, // display style
					true, // is begin of group
					StandardMenuNames.MenuItemFile, // parent menu item name
					null, // buttons action infos				
					true, // is visible
					Shortcut.None, // shortcut
					-1 // shortcut image index
					);

				actionInfos.Add(actionActionSettingViewsCard);

				ActionInfo actionActionSettingAdminView =
				new ActionInfo(
					StandardActionNames.ActionSettingAdminView, // action name
					Resources.ActionCreateNewAdminViewText, // text
					Resources.ActionCreateNewAdminViewText, // tool tip
					Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.Resource.ImageCreateNewView,  // image
					-1, // order
					ToolStripItemDisplayStyle.Image, // display style
					true, // is begin of group
					StandardMenuNames.MenuItemFile, // parent menu item name
					null, // buttons action infos				
					true, // is visible
					Shortcut.None, // shortcut
					-1 // shortcut image index
					);

				actionInfos.Add(actionActionSettingAdminView);

				ActionInfo actionActionEnableFolderExtendedProperties =
				new ActionInfo(
					StandardActionNames.ActionEnableFolderExtendedProperties, // action name
					Resources.ActionEnableFolderExtendedProperties, // text
					Resources.ActionEnableFolderExtendedProperties, // tool tip
					Resources.image_folder_extended_props,  // image
					-1, // order
					ToolStripItemDisplayStyle.Image, // display style
					true, // is begin of group
					StandardMenuNames.MenuItemFile, // parent menu item name
					null, // buttons action infos				
					true, // is visible
					Shortcut.None, // shortcut
					-1 // shortcut image index
					);

				actionInfos.Add(actionActionEnableFolderExtendedProperties);
				return actionInfos.ToArray();
			}
		}
	}
}
