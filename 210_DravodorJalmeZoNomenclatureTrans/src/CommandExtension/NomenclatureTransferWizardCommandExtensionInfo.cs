using System;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;

using Dravodor.JalmeZo.NomenclatureTransfer.Plugin;

namespace Dravodor.JalmeZo.NomenclatureTransfer.Plugin.CommandExtension
{

	/// <summary> 
	/// Defines the extension information interface for the NomenclatureTransfer command extension,
	/// while matches the object model contract for plugin probing.
	/// </summary>
	public class NomenclatureTransferWizardCommandExtensionInfo : ICommandsExtensionInfo, IExtensionContextInfo
	{
		#region Public methods

		/// <summary>
		/// Creates the plugin object itself
		/// </summary>
		public ICommandsExtension Create()
		{
			// Each call returns an independent extension with its own action and its own set of
			// installed contexts.
			return new NomenclatureTransferWizardCommandExtension();
		}

		#endregion

        #region Public properties
        /// <summary>
		/// Gets the icon instance representing this extension.
		/// </summary>
		public System.Drawing.Image Icon
		{
			get
			{
                return Resources.image_NomenclatureTransfer;
			}
		}

		/// <summary>
		/// Gets a value which preferably identifies object definition within repository.
		/// </summary>
		public string UniqueName
		{
			get
			{
				// This string identifies the definition in the repository, so keep it unchanged
				// between builds. Changing it registers the extension as a different object.
				return "NomenclatureTransferWizardCommandExtensionInfo_00000000A72A1CD9C3634AA4BF795C0F40EEF3FF";
			}
		}

		/// <summary>
		/// Gets a value with name, which is used to display in user interface object.
		/// </summary>
		public string Name
		{
			get
			{
				// Name is a fixed, non-localized identifier, while Description comes from the
				// localized resources.
				return "NomenclatureTransferWizard";
			}
		}

		/// <summary>
		/// Gets a value with displayed in user interface comments regarding this object.
		/// </summary>
		public string Description
		{
			get
			{
                return Resources.NomenclatureTransferWizardName;
			}
		}

		/// <summary>
		/// Gets an <b>Array</b> which defines what custom categories object can be registered in.
		/// </summary>
		/// <value>
		/// Array of string identifying categories stored in repository.
		/// Default category can be referenced by pseudo name ObjectDefaultCategory.
		/// </value>
		public string[] CategoryNames
		{
			get
			{
				// The extension is registered in this single category only.
				return new string[] { "JalmeZo.System.Object" };
			}
		}

		/// <summary>
		/// Gets an <b>Array</b> of attributed definition names visible for objects registered in selected category.
		/// </summary>
		/// <param name="categoryName">Supplies name of category where object associated.</param>
		/// <returns>String array of attributed definitions names visible for current category.
		/// Null can be returned if no attributed definitions needs to be attached into object instance.</returns>
		public string[] GetCategoryAttributeNames(string categoryName)
		{
			// No attribute definitions are attached for any category.
			return null;
		}

		#endregion
		/// <summary>
		/// The extension builds its own transfer action and menu item, so it declares none here.
		/// </summary>
		public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo[] ActionInfos
		{
			get { return null; }
		}
	}
}
