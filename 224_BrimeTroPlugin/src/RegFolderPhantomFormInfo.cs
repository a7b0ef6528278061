/*
 * Describes how RegFolderPhantomForm is attached: to the "Documents" attribute of the
 * "JalmeZo.EDMS.For registration.Folder" category, as a hidden inplace form with low priority. It
 * creates a new form per request and shares the form's unique name. It declares the base
 * properties control actions plus two own actions. Their names are the constants the form uses to
 * look up, place and dispatch those actions, so the two sides must stay in step.
 */
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;

using FUIS = Dravodor.FUIS;
using FOM = Dravodor.JalmeZo.ObjectModel;
using FOM_COMMANDS = Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using FOM_PLUGINFORMS = Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using FOM_PLUGINS = Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using FDVOC = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;


namespace BrimeTro.Plugin
{
    /// <summary>
    /// Маркер формы списка документов
    /// </summary>
    public class RegFolderPhantomFormInfo : FOM_PLUGINFORMS.IFormInfo, FOM_PLUGINS.IExtensionContextInfo, FOM_COMMANDS.ICommandsInfo
    {
        /// <summary>
        /// The form returns this same value as its FormUniqueName, which ties the two classes
        /// together.
        /// </summary>
        public static readonly string UniqueName = typeof(RegFolderPhantomForm).FullName;

        #region IFormInfo Members
        public string[] CategoryNames => new string[] { "JalmeZo.EDMS.For registration.Folder" };

        public string[] GetCategoryAttributeNames(string categoryName)
        {
            // Returns the single "Documents" attribute whatever category name is passed.
            return new string[] { "Documents" };
        } // GetCategoryAttributeNames(..)

        /// <summary>
        /// Both flags are set, so the form is hidden and also inplace.
        /// </summary>
        public FOM_PLUGINFORMS.FormContext Context => FOM_PLUGINFORMS.FormContext.Hidden | FOM_PLUGINFORMS.FormContext.Inplace;

        public FOM_PLUGINFORMS.FormPriority Priority => FOM_PLUGINFORMS.FormPriority.Low;

        public FOM_PLUGINFORMS.IForm CreateInstance()
        {
            return new RegFolderPhantomForm();
        } // CreateInstance(..)

        /// <summary>
        /// NOT SUPPORTED
        /// </summary>
        /// <returns></returns>
        public FOM_PLUGINFORMS.IFormInfo Clone()
        {
            return null;
        } // Clone(..)

        public Image Icon => null;
        #endregion

        #region IExtensionContextInfo Members
        string FOM_PLUGINS.IExtensionContextInfo.UniqueName => UniqueName;

        /// <summary>
        /// Name and Description use the same resource text.
        /// </summary>
        public string Name => Resource.BrimeTroToRegFolderPhantomFormName;

        public string Description => Resource.BrimeTroToRegFolderPhantomFormName;
        #endregion

        #region ICommandsInfo Members
        public FOM_COMMANDS.IActionInfo[] ActionInfos
        {
            get
            {
                var actions = new List<FOM_COMMANDS.IActionInfo>();

                // The standard actions come first; the form's two own actions are appended after
                // them.
                actions.AddRange(FOM.DataRepresentation.View.BasePropertiesControlActions.ActionInfos);

                // The name must equal RegFolderPhantomForm.ActionLoadDocumentsName, because the
                // form finds the action and its tool strip item by that name.
                FOM_COMMANDS.ActionInfo actionForceLoadDocuments =
                    new FOM_COMMANDS.ActionInfo(
                        RegFolderPhantomForm.ActionLoadDocumentsName,
                        Resource.ForceLoadOBTELIXPortalDocuments,
                        Resource.ForceLoadOBTELIXPortalDocumentsDescription,
                        Resource.ImagePortal,
                        1,
                        ToolStripItemDisplayStyle.ImageAndText,
                        true,
                        FOM_PLUGINS.StandardMenuNames.MenuItemFile,
                        null,
                        true,
                        Shortcut.None,
                        1);

                actions.Add(actionForceLoadDocuments);

                // Built like the load action except for its name, texts, image and the two numeric
                // arguments, which are 2 here instead of 1.
                FOM_COMMANDS.ActionInfo actionImportDocFromXML =
                    new FOM_COMMANDS.ActionInfo(
                        RegFolderPhantomForm.ActionImportDocumentFromXMLName,
                        Resource.ImportFromXML,
                        Resource.ImportFromXMLDescription,
                        Resource.ImageXMLImport,
                        2,
                        ToolStripItemDisplayStyle.ImageAndText,
                        true,
                        FOM_PLUGINS.StandardMenuNames.MenuItemFile,
                        null,
                        true,
                        Shortcut.None,
                        2);

                actions.Add(actionImportDocFromXML);

                return actions.ToArray();
            } // get
        } // ActionInfos

        #endregion
    } // RegFolderPhantomFormInfo
}
