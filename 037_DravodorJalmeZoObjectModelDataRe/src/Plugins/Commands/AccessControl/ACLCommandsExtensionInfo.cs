/*
 * Describes the access-control commands plug-in to the host: a constant unique name, a localized
 * name and description, an icon and the shared action list. Each call to Create returns a new
 * ACLCommandsExtension.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.FUIS;
using Dravodor.FUIS.Controls;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.AccessControl
{
	internal class ACLCommandsExtensionInfo : ICommandsExtensionInfo, IExtensionContextInfo
	{
		private static string _UniqueName = "Access control commands extension";

		#region ICommandsExtensionInfo Members

		public ICommandsExtension Create()
		{
			return new ACLCommandsExtension();
		}

		public IActionInfo[] ActionInfos
		{
			get { return ACLCommandsExtensionActions.ActionInfos; }
		}

		public Image Icon
		{
			get { return Properties.Resources.ImageAccept; }
		}

		public string UniqueName
		{
			get { return _UniqueName; }
		}

		public string Name
		{
			get { return Resource.ManageAccessRights; }
		}

		public string Description
		{
			get { return Resource.ManageObjectPermissions; }
		}

		/// <summary>
		/// A new array is built on each read; the extension applies to this single category.
		/// </summary>
		public string[] CategoryNames
		{
			get { return new string[] { "JalmeZo.System.Object" }; }
		}

		/// <summary>
		/// Returns null for any category name; no attribute names are given for any category.
		/// </summary>
		public string[] GetCategoryAttributeNames(string categoryName)
		{
			return null;
		}

		#endregion
	}
}
