/*
 * Names the Portal module and its version, then registers one partial form info type and six image
 * content names, adding each before passing the list to the base module.
 */
using System;
using System.Collections.Generic;

namespace JalmeZo.Web.Portal
{
	public class HomeModule : Modules.BaseModule
	{
		public override string Title
		{
			get { return "Portal"; }
		}

		public override Version Version
		{
			get { return new Version(1, 0, 0, 0); }
		}

		public override void RegisterFormInfos(IList<Type> registeredFormInfos)
		{
			registeredFormInfos.Add(typeof(Models.ApprovalOnThePortalPartialFormInfo));
			base.RegisterFormInfos(registeredFormInfos);
		}

		public override void RegisterAdditionalContent(IList<string> contentLists)
		{
			_AddToList(contentLists, "Content.Images.approval_on_the_portal.png");
			_AddToList(contentLists, "Content.Images.information.png");

			// These three images share their file names with the icons that the send, reject and
			// digital-signature button views load.
			_AddToList(contentLists, "Content.Images.document_out.png");
			_AddToList(contentLists, "Content.Images.document_stop.png");
			_AddToList(contentLists, "Content.Images.lock_up.png");
			_AddToList(contentLists, "Content.Images.forbidden.png");

			base.RegisterAdditionalContent(contentLists);
		}
	}
}
