/*
 * Describes the download-all button as a partial action placed top left, given by the view path in
 * URL, for objects in the same attached-file category as the other attachment infos.
 * CreateObjectController returns null, so it creates no controller. Through IGuestFormInfo it asks
 * to be hidden from guest users.
 */
using DS;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Modules;
using JalmeZo.Web.Modules.Actions;
using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.Models;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using System;
using JalmeZo.Web.Attachment.Helpers;

namespace JalmeZo.Web.Attachment.Models.Attachment
{
	class DownloadAllAttachmentButtonActionFormInfo : IPartialActionInfo, IGuestFormInfo
	{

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
			get { return typeof(DownloadAllAttachmentButtonActionFormInfo).FullName; }
		}


		public string Icon
		{
			get { return ""; }
		}


		public String[] CategoryNames
		{
			get { return new String[] { "JalmeZo.System.Messaging.Object with attached file" }; }
		}



		public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel objectModel)
		{
			return null;
		}



		public string URL
		{
			get
			{
				return $@"~/Views/Attachment/Buttons/_DownloadAllAttachmentButton.cshtml";
			}
		}



		public PositionEnum Position
		{
			get { return PositionEnum.TopLeft; }
		}



		public int PositionIndex
		{
			// Index 14 orders the button among the other top-left items.
			get { return 14; }
		}



		public bool HideForGuest
		{
			get
			{
				return true;

			}
		}
	}
}
