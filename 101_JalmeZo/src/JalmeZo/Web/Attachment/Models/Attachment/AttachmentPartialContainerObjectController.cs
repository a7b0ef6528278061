/*
 * Object controller created by AttachmentPartialContainerInfo for the attachment container form.
 * It reports that info's unique name, hides itself on load and puts the session into view data
 * before loading.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.UserSettings.WebClient;
using Dravodor.JalmeZo.ObjectModel.Data;
using JalmeZo.Web.Attachment.Helpers;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Models;
using JalmeZo.Web.Modules.Forms;
using System.Web;
using System.Web.Mvc;

namespace JalmeZo.Web.Attachment.Models.Attachment
{
	public class AttachmentPartialContainerObjectController : BaseControllerFormObjectController
	{

		public AttachmentPartialContainerObjectController(
			IFormInfo formInfo,
			Web.Controllers.ApplicationController ApplicationController,
			PartialFormModel partialFormModel)
			: base(formInfo, ApplicationController, partialFormModel)
		{ }



		public override void BeforeLoad()
		{
			// Stored before base.BeforeLoad runs, so the session is already in ViewData under this
			// key during the base load step.
			_ApplicationController.ViewData["JalmeZoSession"] = _ApplicationController.SessionJalmeZo;
			base.BeforeLoad();
		}



		public override string UniqueName
		{
			get
			{
				return AttachmentPartialContainerInfo.FormUniqueName;
			}
		}



		protected override bool HideInLoad
		{
			get
			{
				return true;
			}
		}

	}



}
