/*
 * Registers the signature route point form in the card content at index 1, with the
 * _SignatureRoutePointShow view and the shared route point toolbar view. It lists the generic
 * object properties form, the execution route point form and the approval result form as
 * overridden forms. Each call to CreateObjectController builds a
 * SignatureRoutePointPartialObjectController for the given form model.
 */
using System;
using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.Models;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Extenders;
using JalmeZo.Web.Modules;
using JalmeZo.Web.Modules.ToolBar;
using JalmeZo.Web.Routes.Models.Signature;

namespace JalmeZo.Web.Routes.Models.Signature
{
    public class SignatureRoutePointPartialFormInfo : IPartialFormInfo, IFormInfoOverride, IToolBarInfo
	{
		#region поля и свойства
		/// <summary>
		/// Public, static and assignable; this is also the value UniqueName returns.
		/// </summary>
		public static string FormUniqueName = typeof(SignatureRoutePointPartialFormInfo).FullName;

		public string URL
		{
			get { return "~/Views/Signature/_SignatureRoutePointShow.cshtml"; }
		}

		public PositionEnum Position
		{
			get { return PositionEnum.Content; }
		}

		public int PositionIndex
		{
			get { return 1; }
		}

		public string Name
		{
			get { return Resources.SignatureRoutePointPartialName; }
		}

		public string Description
		{
			get { return String.Empty; }
		}

		public string UniqueName
		{
			get { return FormUniqueName; }
		}

		public string Icon
		{
			get { return "/Content/Temp/JalmeZo.Web.DocumentCard.Content.Images.Dictionary_Document_16.png"; }
		}

		public string[] CategoryNames
		{
			get { return new string[] { "JalmeZo.EDMS.Approval.Signature" }; }
		}
		#endregion

		#region методы
		public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel partialFormModel)
		{
			return new SignatureRoutePointPartialObjectController(this, applicationController, partialFormModel);
		}

		public string[] OverridenFromsUniqueNames
		{
			get
			{
				return new string[]
				{
				    "JalmeZo.Web.ObjectForm.Models.ObjectProperties.ObjectPropertiesPartialFormInfo",
					Execution.ExecutionRoutePointPartialFormInfo.FormUniqueName,
					Approval.ResultOfApprovalPartialFormInfo.FormUniqueName,
				};
			}
		}

		public string ToolBarUrl
		{
			get
			{
				return "~/Views/RoutePoint/_RoutePointToolBar.cshtml";
			}
		}
		#endregion
	}
}
