/*
 * Plugs the attachment feature into the host module system. It registers four form info types,
 * eight images, one stylesheet and four scripts. At initialization it registers the attachment
 * notify object type. Each Register override appends its own entries before calling the base
 * implementation, so anything the base adds comes after them.
 */
using JalmeZo.Web.Attachment.Models;
using JalmeZo.Web.Attachment.Models.Attachment;
using JalmeZo.Web.Modules;
using JalmeZo.Web.Notify.Models.NotifyObject;
using System;
using System.Collections.Generic;


namespace JalmeZo.Web.Attachment
{
	public class AttachmentModule : BaseModule
	{


		public override String Title
		{
			get
			{
				return "AttachmentModule";
			}
		}



		public override Version Version
		{
			get { return new Version(1, 0, 0, 0); }
		}



		/// <summary>
		/// Types are added, not instances. Of the shown infos, only AttachmentPartialContainerInfo
		/// creates a controller; the bar and download-all infos return null from
		/// CreateObjectController.
		/// </summary>
		public override void RegisterFormInfos(IList<Type> registeredFormInfos)
		{
            registeredFormInfos.Add(typeof(AttachmentBarActionFormInfo));
            registeredFormInfos.Add(typeof(AttachmentPartialContainerInfo));
            registeredFormInfos.Add(typeof(AddAttachmentButtonActionFormInfo));
            registeredFormInfos.Add(typeof(DownloadAllAttachmentButtonActionFormInfo));


			base.RegisterFormInfos(registeredFormInfos);
		}



		/// <summary>
		/// Resource names are given relative to the module and follow the Content.Images folder
		/// layout, under which the views read them.
		/// </summary>
		public override void RegisterAdditionalContent(IList<String> contentLists)
		{
            _AddToList(contentLists, "Content.Images.AttachmentFiles.png");
            _AddToList(contentLists, "Content.Images.addAttachment.png");
            _AddToList(contentLists, "Content.Images.Attachment.png");
            _AddToList(contentLists, "Content.Images.throbber.gif");
            _AddToList(contentLists, "Content.Images.download.png");
            _AddToList(contentLists, "Content.Images.DocumentTemplateAttachment.png");
            _AddToList(contentLists, "Content.Images.convert-to-pdf.png");
            _AddToList(contentLists, "Content.Images.MainAttach16.png");


            base.RegisterAdditionalContent(contentLists);
		}



        public override void RegisterStyle(IList<String> contentLists)
		{
            _AddToList(contentLists, "Content.css.Attachment.css");

			
			base.RegisterStyle(contentLists);
		}



		/// <summary>
		/// Script names use the same module-relative dotted form as the images, under Scripts
		/// rather than Content.Images.
		/// </summary>
		public override void RegisterScript(IList<String> scriptLists)
		{
			_AddToList(scriptLists, "Scripts.Attachment.js");
            _AddToList(scriptLists, "Scripts.jquery-ui-filesUpload.js");
            _AddToList(scriptLists, "Scripts.Localization.js");
            _AddToList(scriptLists, "Scripts.notify-item-attachment.js");

            base.RegisterScript(scriptLists);
		}




		/// <summary>
		/// Registers AttachmentInfoNotifyObject under its static Name, "Attachment", so the notify
		/// builder has that key mapped to this type before the base initialization runs.
		/// </summary>
		public override void InitializeModule()
		{
			NotifyObjectBuilder.AddNotiyfObjectType(AttachmentInfoNotifyObject.Name, typeof(AttachmentInfoNotifyObject), false);
			

			base.InitializeModule();
		}



	}
}
