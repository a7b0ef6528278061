/*
 * Describes a partial form that shows the attachment list view at the bottom of forms in the
 * object-with-attached-file category. Its Name, Description and Icon are empty. It has no
 * controller of its own: CreateObjectController returns null, and the form is given only by the
 * view path in URL.
 */
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Modules;
using JalmeZo.Web.Modules.Actions;
using JalmeZo.Web.Modules.Forms;
using System;
using JalmeZo.Web.Helpers;
using JalmeZo.Web.Models;

namespace JalmeZo.Web.Attachment.Models.Attachment
{
	class AttachmentBarActionFormInfo : IPartialActionInfo
	{
		#region IFormInfo Members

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
			get { return typeof(AttachmentBarActionFormInfo).FullName; }
		}


        public string Icon
        {
            get { return ""; }
        }

		public String[] CategoryNames
		{
			get { return new String[] { "JalmeZo.System.Messaging.Object with attached file" }; }
		}

		public IPartialViewObjectController CreateObjectController(JalmeZo.Web.Controllers.ApplicationController applicationController, JalmeZo.Web.Models.PartialFormModel objectModel)
		{
			return null;
		}

		#endregion

		#region IPartialFormInfo Members

		public string URL
		{
			get { return "~/Views/Attachment/_AttachmentListControl.cshtml"; }
		}

		public PositionEnum Position
		{
			get { return PositionEnum.Bottom; }
		}

		public int PositionIndex
		{
			// Index 100 orders this form among the other bottom-position forms.
			get { return 100; }
		}

		#endregion
	}
}
