/*
 * Describes the history tab to the container and form system: where it sits (bottom, index 80),
 * its name, description, icon and category, and which controller action renders it. ControllerName
 * and ActionName point at HistoryController.HistoryContainerControl. That action passes the
 * object's OID to the history view, which reads the history file and lists its entries. No object
 * controller is supplied, and ShowInLoad is false.
 */
using DS;
using Dravodor.JalmeZo.ExternalModules.History.Interfaces;
using Dravodor.JalmeZo.History.Plugin.Data;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Models;
using JalmeZo.Web.Modules.Containers;
using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.Modules;

namespace JalmeZo.Web.History.Models
{
	public class HistoryPartialContainerInfo : IPartialContainerInfo, IControllerFormInfo
	{
		#region properties
		/// <summary>
		/// Taken from the type's full name, so the unique name changes if the class is renamed or
		/// moved to another namespace.
		/// </summary>
		public static string FormUniqueName = typeof(HistoryPartialContainerInfo).FullName;
		public static string HistoryRows = "HistoryRows";
		public static string DisplayName = "DisplayName";
		public static string Author = "Author";
		public static string ActingAuthor = "ActingAuthor";
		public static string DocumentCreationTime = "DocumentCreationTime";
		public static string LastModificationTime = "LastModificationTime";

		public string URL
		{
			get { return "~/Plugin/JalmeZo.Web.History.dll/JalmeZo.Web.History.Views._HistoryContainerControl.cshtml"; }
		}

		public PositionEnum Position
		{
			get { return PositionEnum.Bottom; }
		}

		public int PositionIndex
		{
			// Orders this tab relative to others placed Bottom; lower or higher values move it.
			get { return 80; }
		}

		public string Name
		{
			get { return Resource.History; }
		}

		public string Description
		{
			get { return Resource.HistoryDesc; }
		}

		public string UniqueName
		{
			get { return FormUniqueName; }
		}

		public string Icon
		{
			get { return "/Content/Temp/JalmeZo.Web.History.Content.Images.history.png"; }
		}

		public string[] CategoryNames
		{
			get { return new string[1] { "JalmeZo.History.Document" }; }
		}

		#endregion

		#region methods
		public IPartialViewObjectController CreateObjectController(
			ApplicationController applicationController,
			PartialFormModel partialFormModel)
		{
			// No object controller is provided; the tab's content comes from the History
			// controller action named below.
			return null;
		}

		public string ControllerName
		{
			get { return "History"; }
		}

		public string ActionName
		{
			get { return "HistoryContainerControl"; }
		}

		public bool ShowInLoad
		{
			get { return false; }
		}

		public string ContainerTag
		{
			// The tag of the document's modifications-history attribute, in its string form;
			// ContainerAttributeName gives its readable label.
			get { return TPropertyTagExtensions.ToStringRepresentation(Dravodor.JalmeZo.ExternalModules.History.Schema.Document.Attributes.ModificationsHistory.Tag); }
		}

		public string ContainerAttributeName
		{
			get { return "Modifications history"; }
		}

		#endregion
	}
}
