/*
 * Supplies the action descriptors of the route templates form: the object container in-place form
 * actions, followed by export and import of route templates. Each read of ActionInfos builds a new
 * list and new ActionInfo objects.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.Designer.Form
{
    using System.Collections.Generic;
    using System.Windows.Forms;

    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;

    public static class RoutesTemplatesFormActions
    {
        public static IActionInfo[] ActionInfos
        {
            get
            {
                var result = new List<IActionInfo>();

                // The inherited in-place actions come first, so export and import are always the
                // last two entries.
                result.AddRange(ObjectContainerInplaceFormActions.ActionInfos);

                // Uses the full positional constructor. Export and import differ only in name,
                // description, image, the 12 or 13 argument and the trailing 1 or 2, and both pass
                // StandardMenuNames.MenuItemFile with Shortcut.None.
                var actionsExportRoutesTemplates = new ActionInfo(
                    RoutesTemplatesForm.ActionExportRoutesTemplatesName,
                    Resources.ActionExportRoutesTemplatesDescription,
                    Resources.ActionExportRoutesTemplatesDescription,
                    Resources.ImageActionRouteExport,
                    12,
                    ToolStripItemDisplayStyle.Image,
                    true,
                    StandardMenuNames.MenuItemFile,
                    null,
                    true,
                    Shortcut.None,
                    1);
                result.Add(actionsExportRoutesTemplates);

                var actionsImportRoutesTemplates = new ActionInfo(
                    RoutesTemplatesForm.ActionImportRoutesTemplatesName,
                    Resources.ActionImportRoutesTemplatesDescription,
                    Resources.ActionImportRoutesTemplatesDescription,
                    Resources.ImageActionRouteImport,
                    13,
                    ToolStripItemDisplayStyle.Image,
                    true,
                    StandardMenuNames.MenuItemFile,
                    null,
                    true,
                    Shortcut.None,
                    2);
                result.Add(actionsImportRoutesTemplates);

                return result.ToArray();

            }
        }
    }
}
