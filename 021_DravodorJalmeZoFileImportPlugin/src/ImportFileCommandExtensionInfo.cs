/*
 * Describes the import plugin to the host and creates its command extension on request. Create
 * returns a new ImportFileCommandExtension on every call. The other members return fixed metadata:
 * the icon and caption also used by the import action, a constant unique name, and one category.
 */
using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;

namespace Dravodor.JalmeZo.FileImport.Plugin
{
    public class ImportFileCommandExtensionInfo : ICommandsExtensionInfo, IExtensionContextInfo
    {
        #region ICommandsExtensionInfo Members

        public ICommandsExtension Create()
        {
            return new ImportFileCommandExtension();
        }

        #endregion

        #region ICommandsInfo Members

        /// <summary>
        /// The extension builds its own import action, so it declares none here.
        /// </summary>
        public IActionInfo[] ActionInfos
        {
            get { return null; }
        }

        #endregion

        #region IExtensionContextInfo Members

        public System.Drawing.Image Icon
        {
            get { return Resource.image_ImportFileIcon; }
        }

        public string UniqueName
        {
            get { return "ImportFileCommandExtensionInfo_00000004D93A9D0DDF094C3DBE46A76DCC1B83C5"; }
        }

        #endregion

        #region IPluginInfo Members

        public string Name
        {
            get { return Resource.ActionImportFilesCaption; }
        }

        public string Description
        {
            get { return ""; }
        }

        #endregion

        #region IPluginCategoryList Members

        public string[] CategoryNames
        {
            get 
            { 
                // Builds a new one-element list on every read, so each caller receives its own
                // array and changes to it do not affect later reads.
                List<string> names = new List<string>();

                names.Add("JalmeZo.System.Object");

                return names.ToArray(); 
            }
        }

        public string[] GetCategoryAttributeNames(string categoryName)
        {
            // Returns null for every category name passed in, so no category attribute names are
            // declared.
            return null;
        }

        #endregion

    }
}
