/*
 * Describes the attachment container as a partial form placed top left for objects in the
 * object-with-attached-file category. Unlike the bar and button infos, it gives a controller and
 * action name instead of a view path. CreateObjectController builds an
 * AttachmentPartialContainerObjectController around this info. It also names the attached-files
 * attribute it shows, and it is hidden in easy mode.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Modules;
using JalmeZo.Web.Modules.Containers;
using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.Notify.Models.NotifyObject;
using System;
using JalmeZo.Web.Helpers;

namespace JalmeZo.Web.Attachment.Models.Attachment
{
	public class AttachmentPartialContainerInfo : IPartialContainerInfo, IEasyModeFormInfo, JalmeZo.Web.Modules.IControllerFormInfo
	{

		/// <summary>
		/// Static so the object controller can report the same unique name without holding an
		/// instance of this info.
		/// </summary>
		public static string FormUniqueName = typeof(AttachmentPartialContainerInfo).FullName;


		#region IPartialFormInfo Members

		public string URL
		{
			// Reading URL throws NotSupportedException for this form.
			get { throw new NotSupportedException(); }
		}

		public PositionEnum Position
		{
			get { return PositionEnum.TopLeft; }
		}

		public int PositionIndex
		{
			get { return 100; }
		}


		public string Name
		{
			get { return Resource.AttachmentContainerControlName; }
		}


		public string Description
		{
			get { return Resource.AttachmentContainerControlDescription; }
		}


		public string UniqueName
		{
			get { return FormUniqueName; }
		}


        public string Icon
        {
            get
            {
                // The image name matches the one AttachmentModule registers as
                // Content.Images.AttachmentFiles.png, prefixed with the module namespace under a
                // Temp content folder.
                return "/Content/Temp/JalmeZo.Web.Attachment.Content.Images.AttachmentFiles.png";
            }
        }


		public string[] CategoryNames
		{
			get { return new string[] { "JalmeZo.System.Messaging.Object with attached file" }; }
		}

		public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, JalmeZo.Web.Models.PartialFormModel partialFormModel)
		{
			return new AttachmentPartialContainerObjectController(this, applicationController, partialFormModel);
		}

		#endregion

		#region IControllerFormInfo Members

		public string ContainerTag
		{
			get 
			{
				return ObjectWithAttachedFile.Attributes.AttachedFiles.Tag.ToStringRepresentation();
			}
		}

		public string ContainerAttributeName
		{
			get 
			{
				return "Attached files";
			}
		}

		public string ControllerName
		{
			get { return "Attachment"; }
		}

		public string ActionName
		{
			get { return "AttachmentContainerControl"; }
		}

		public bool ShowInLoad
		{
			get { return false; }
		}



		#endregion



		public bool HideInEasyMode
		{
			get { return true; }
		}


	}
}
