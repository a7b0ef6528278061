/*
 * Describes the wizard command extension to the host and creates it, matching objects of the
 * "JalmeZo.System.Object" category.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;

namespace Dravodor.JalmeZo.ObjectDeployment.Plugin.SchemaManagement
{
    /// <summary>
    /// Класс, определяющий метаданные для расширения управления схемой.
    /// </summary>
    internal class SchemaDeployerCommandExtensionInfo : ICommandsExtensionInfo
    {

        #region ICommandsExtensionInfo Members

        /// <summary>
        /// Fixed identifier returned by UniqueName, distinct from the other extension's name.
        /// </summary>
        private const string _UniqueName = "{DCD31BF9-6A37-4aae-BD3A-8DC70E8330C5}";

        /// <summary>
        /// Each call returns a new extension with its own action and menu state.
        /// </summary>
        public ICommandsExtension Create()
        {
            return new SchemaDeployerCommandExtension();
        }

        public Image Icon
        {
            get
            {
                return Resources.master;
            }
        }

        public string UniqueName
        {
            get
            {
                return _UniqueName;
            }
        }

        public string Name
        {
            get
            {
                return Resources.DeployerName;
            }
        }

        public string Description
        {
            get
            {
                return Resources.DeployerDescription;
            }
        }

        /// <summary>
        /// A new one-element array on each call.
        /// </summary>
        public string[] CategoryNames
        {
            get
            {
                List<string> names = new List<string>();
                names.Add("JalmeZo.System.Object");
                return names.ToArray();
            }
        }

        /// <summary>
        /// Returns null for every category.
        /// </summary>
        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return null;
        }

        #endregion
    }
}
