/*
 * Describes a partial document card form placed in the bar at index 150, in the Routes document
 * category, rendered by the route preview view. It has an empty name, description and icon, and
 * supplies no object controller.
 */
using System;
using DS;
using JalmeZo.Web.Models;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Modules.Forms;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.RouteProtector;
using Dravodor.JalmeZo.ObjectModel.Data.Restriction;
using JalmeZo.Web.Extenders;
using JalmeZo.Web.Helpers;

using JalmeZo.Web.Modules.DocumentCard;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;

namespace JalmeZo.Web.Routes.Models.Route
{
	class RoutePreviewBarActionFormInfo : ILiteViewPartialDocumentCardInfo
	{
		#region поля и свойства
		public string Name
		{
			get { return String.Empty; }
		}

		public string Description
		{
			get { return String.Empty; }
		}

		public string UniqueName
		{
			// The unique name is the type's full name, so it follows renames of the class.
			get { return typeof(RoutePreviewBarActionFormInfo).FullName; }
		}

		public string Icon
		{
			get { return String.Empty; }
		}

		public string[] CategoryNames
		{
			get { return new string[] { "JalmeZo.Business logic.Routes.Document" }; }
		}
		#endregion

		#region методы

		public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel objectModel)
		{
			// Null: this form supplies no controller of its own.
			return null;
		}

		public string URL
		{
			get { return "~/Views/Route/_RoutePreviewControl.cshtml"; }
		}

		public PositionEnum Position
		{
			get { return PositionEnum.Bar; }
		}

		public int PositionIndex
		{
			get { return 150; }
		}
	
		#endregion
	}
}
