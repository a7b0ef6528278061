/*
 * Builds, on every read of ActionInfos, a new array of action descriptors for the route in-place
 * form. Base properties-control actions come first, then route actions whose trailing integer runs
 * from 2 to 9, each taking its name from ActionNames or a string literal and its text and image
 * from the Resources, Resource or ObjectContainer resource classes. The two preview placement
 * actions are added both to the top-level list and as the child array of the preview manage
 * action.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using ObjectContainerResource = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.Resource;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.InplaceForm
{
	/// <summary>
	/// Информация об действиях ВМ маршрутов документов и шаблонов.
	/// </summary>
	public static class RouteInplaceForm3Actions
	{
		/// <summary>
		/// Информация о действиях.
		/// </summary>
		public static IActionInfo[] ActionInfos
		{
			get
			{
				// A new list is made on each read, so each caller gets its own array and its own
				// ActionInfo instances; nothing is cached between reads.
				List<IActionInfo> actions = new List<IActionInfo>();

				// Base actions are added first so that they come before the route-specific ones in
				// the returned array.
				actions.AddRange(BasePropertiesControlActions.ActionInfos);

				actions.Add(
					new ActionInfo(
						ActionNames.ActionRemoveRoute,
						Resources.ActionRemoveRoute_Text,
						Resources.ActionRemoveRoute_Text,
						Resource.image_RouteDelete,
						-1,
						ToolStripItemDisplayStyle.Image,
						true,
						StandardMenuNames.MenuItemFile,
						null,
						true,
						Shortcut.None,
						2));

				// The name is a string literal rather than an ActionNames constant, so code that
				// looks this action up must use exactly "ActionStopRoute"; the same holds for
				// "ActionStopAllRoutes" below.
				actions.Add(
					new ActionInfo(
						"ActionStopRoute",
						Resources.ActionStopRoute_Text,
						Resources.ActionStopRoute_Description,
						Resource.image_RouteCancel,
						-1,
						ToolStripItemDisplayStyle.Image,
						true,
						StandardMenuNames.MenuItemFile,
						null,
						true,
						Shortcut.None,
						3));

				actions.Add(
					new ActionInfo(
						"ActionStopAllRoutes",
						Resources.ActionStopAllRoutes_Text,
						Resources.ActionStopAllRoutes_Description,
						Resources.ImageStopAllRoutes,
						-1,
						ToolStripItemDisplayStyle.Image,
						true,
						StandardMenuNames.MenuItemFile,
						null,
						true,
						Shortcut.None,
						4));

				actions.Add(
					new ActionInfo(
						ActionNames.ActionShowRoutes,
						Resources.ActionShowRoutes_Text,
						Resources.ActionShowRoutes_Text,
						Resources.ImageRoutes,
						-1,
						ToolStripItemDisplayStyle.Image,
						true,
						StandardMenuNames.MenuItemFile,
						null,
						true,
						Shortcut.None,
						5));

				actions.Add(
                    new ActionInfo(
                        ActionNames.ActionCreateTemplate,
                        Resource.ActionCreateTemplate_Text,
                        Resource.ActionCreateTemplate_Text,
                        Resource.image_RouteSave,
                        -1,
                        ToolStripItemDisplayStyle.Image,
                        true,
                        StandardMenuNames.MenuItemFile,
                        null,
                        true,
                        Shortcut.None,
                        6));
				
                // Unlike its neighbours, this entry passes ImageAndText and false as its sixth and
                // seventh arguments. It also shares the image_RouteSave bitmap with the template
                // action above.
                actions.Add(
                    new ActionInfo(
						ActionNames.ActionCreateCopyRoute,
                        Resource.ActionCreateCopyRouteText,
                        Resource.ActionCreateCopyRouteText,
                        Resource.image_RouteSave,
                        -1,
                        ToolStripItemDisplayStyle.ImageAndText,
                        false,
                        StandardMenuNames.MenuItemFile,
                        null,
                        true,
                        Shortcut.None,
                        7));

                actions.Add(
                    new ActionInfo(
                        ActionNames.ActionShowColumnCheck,
                        Resource.ShowColumns,
                        Resource.ShowColumns,
                        Resource.image_CloumnEdit,
                        -1,
                        ToolStripItemDisplayStyle.Image,
                        true,
                        StandardMenuNames.MenuItemFile,
                        null,
                        true,
                        Shortcut.None,
                        8));

				// Kept in a local because the same instance is both added to the list and passed
				// as a child of the preview manage action. Its menu argument is null and its
				// trailing value is -1, unlike the numbered entries.
				ActionInfo previewRightAction =
					new ActionInfo(
						ActionNames.ActionShowPreviewRight,
						ObjectContainerResource.ShowPreviewRightText,
						ObjectContainerResource.ShowPreviewRightText,
						ObjectContainerResource.ImageShowPreviewRight,
						-1,
						ToolStripItemDisplayStyle.ImageAndText,
						false,
						null,
						null,
						true,
						Shortcut.None,
						-1);
				actions.Add(previewRightAction);

				ActionInfo previewBottomAction =
					new ActionInfo(
						ActionNames.ActionShowPreviewBottom,
						ObjectContainerResource.ShowPreviewBottomText,
						ObjectContainerResource.ShowPreviewBottomText,
						ObjectContainerResource.ImageShowPreviewBottom,
						-1,
						ToolStripItemDisplayStyle.ImageAndText,
						false,
						null,
						null,
						true,
						Shortcut.None,
						-1);
				actions.Add(previewBottomAction);

				// The fully qualified Resource here is the same class used unqualified above. The
				// child array holds the two preview placement actions, so they appear in the
				// result twice, once at top level and once nested here.
				actions.Add(
					new ActionInfo(
						ActionNames.ActionPreviewManageButton,
						Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.InplaceForm.Resource.PreviewButtonText,
						Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.InplaceForm.Resource.PreviewButtonText,
						ObjectContainerResource.ImageHidePreview,
						-1,
						ToolStripItemDisplayStyle.ImageAndText,
						true,
						StandardMenuNames.MenuItemView,
						new ActionInfo[] { previewRightAction, previewBottomAction },
						true,
						Shortcut.None,
						9));

                
				// The array keeps the order of the Add calls, with the preview manage action last.
				return actions.ToArray();
			}
		}
	}
}
