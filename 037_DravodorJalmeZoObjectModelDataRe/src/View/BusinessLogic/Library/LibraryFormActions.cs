/*
 * Builds the action lists for the create-library phantom form and for the library form. Each list
 * holds the base properties-control actions followed by one extra action, create-library in one
 * case and export-library in the other. The list is built anew and returned as a new array on
 * every read of ActionInfos.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Library
{
    /// <summary>
    /// Класс набора действий для формы <see cref="CreateLibraryPhantomForm"/>
    /// </summary>
    public static class CreateLibraryPhantomFormActions
    {
        /// <summary>
        /// Описания действий
        /// </summary>
        public static IActionInfo[] ActionInfos
        {
            get
            {
                var result = new List<IActionInfo>();

                // Base actions come first, so the extra action always ends up last in the array.
                result.AddRange( BasePropertiesControlActions.ActionInfos );


                // The first argument must equal the name that CreateLibraryPhantomForm passes to
                // the action manager and compares in ActionPerform; otherwise the command is not
                // installed or not handled. StandardMenuNames.MenuItemFile names the menu the item
                // is meant to go under.
                var createLibraryActionInfo = new ActionInfo(
                    CreateLibraryPhantomForm.ActionCreateLibraryName,
                    Resources.CreateLibraryText,
                    Resources.CreateLibraryText,
                    Resources.data_new,
                    20,
                    ToolStripItemDisplayStyle.ImageAndText,
                    true,
                    StandardMenuNames.MenuItemFile,
                    null,
                    true,
                    Shortcut.None,
                    3);


                result.Add( createLibraryActionInfo );

                return result.ToArray();
            }
        }
    }

    /// <summary>
    /// Класс набора действий для формы <see cref="LibraryForm"/>
    /// </summary>
    public static class LibraryFormActions
    {
        #region Properties

        #region Public
        /// <summary>Описания действий</summary>
        public static IActionInfo[] ActionInfos
        {
            get
            {
                var result = new List<IActionInfo>();

                result.AddRange( BasePropertiesControlActions.ActionInfos );


                // Same shape as the create-library action, with the export name, texts and image,
                // and 2 instead of 3 as the last argument.
                var exportLibraryActionInfo = new ActionInfo(
                    LibraryForm.ActionExportLibraryName,
                    Resources.ExportLibraryText,
                    Resources.ExportLibraryDesc,
                    Resources.data_export,
                    20,
                    ToolStripItemDisplayStyle.ImageAndText,
                    true,
                    StandardMenuNames.MenuItemFile,
                    null,
                    true,
                    Shortcut.None,
                    2 );


                result.Add( exportLibraryActionInfo );

                return result.ToArray();
            }
        }
        #endregion

        #endregion
    }
}
