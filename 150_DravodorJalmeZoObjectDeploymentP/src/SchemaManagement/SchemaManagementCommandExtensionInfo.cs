/*
 * Describes the schema reload extension to the host and creates it, matching the four schema
 * management categories listed in CategoryNames.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;

namespace Dravodor.JalmeZo.ObjectDeployment.Plugin.SchemaManagement
{

    /// <summary>
    /// Класс, описывающий расширение управления схемой данных.
    /// </summary>
    internal class SchemaManagementCommandExtensionInfo : ICommandsExtensionInfo
    {
        #region ICommandsExtensionInfo Members

        /// <summary>
        /// Plain text identifier returned by UniqueName.
        /// </summary>
        private const string _UniqueName = "SchemaManagement commands";

        /// <summary>
        /// Each call returns a new extension with its own selection and progress state.
        /// </summary>
        public ICommandsExtension Create()
        {
            return new SchemaManagementCommandExtension();
        }

        public Image Icon
        {
            get
            {
                return Resources.load;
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
                return Resources.Name;
            }
        }

        public string Description
        {
            get
            {
                return Resources.Description;
            }
        }

        /// <summary>
        /// A new four-element array on each call; these categories decide which selected objects
        /// get the reload command.
        /// </summary>
        public string[] CategoryNames
        {
            get
            {
                List<string> names = new List<string>();
                names.Add("JalmeZo.System.Data.Schema management.Schema group");
                names.Add("JalmeZo.System.Data.Schema management.Schema dictionary");
                names.Add("JalmeZo.System.Data.Schema management.Category schema");
                names.Add("JalmeZo.System.Data.Schema management.Object schema");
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
