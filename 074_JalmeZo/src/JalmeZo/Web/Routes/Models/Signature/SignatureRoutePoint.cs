/*
 * Adapts the base route point for signing. It offers no task type field, labels the agree button
 * with the Sign resource and its own image, and limits the executor picker to users and groups of
 * the document-signing authority group.
 */
using System.Web;
using System.Web.Mvc;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.Models;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Extenders;
using Dravodor.JalmeZo.ObjectModel.Data;
using JalmeZo.Web.Helpers;
using JalmeZo.Web.SimpleControls.Model;
using Dravodor.JalmeZo.ExternalModules.EDMS.DocumentSignature.Schema;
using JalmeZo.Web.Routes.Models.RoutePoint;

namespace JalmeZo.Web.Routes.Models.Signature
{
	public class SignatureRoutePoint : BaseRoutePoint
	{
		public override SimpleControlSettings TaskTypeFieldSettings
		{
			// Null: this point type offers no task type field settings.
			get { return null; }
		}

		public override string AgreeButtonCustomText
		{
			get
			{
				return Resources.Sign;
			}
		}

		public override string AgreeButtonCustomImage
		{
			get
			{
				return "SignatureDocument_16x16.png";
			}
		}

		public override SimpleControlSettings ExecutorFieldSettings
		{
			get
			{
				var res = base.ExecutorFieldSettings;
				// Only an object reference edit control gets the restriction; any other settings
				// object is returned unchanged.
				if (res is ObjectReferenceEditControlSettings)
				{
					var settings = res as ObjectReferenceEditControlSettings;
					settings.Restriction = Dravodor.JalmeZo.ObjectModel.Data.Restriction.UsersAndGroups.GetUserGroupRestriction(Dravodor.JalmeZo.ExternalModules.EDMS.DocumentSignature.Schema.Groups.AuthorityDocumentsSign.OID, Model.JalmeZoSession).ToJSString();
				}
				return res;
			}
		}
	}
}
