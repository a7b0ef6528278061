/*
 * Describes the EDI module to its host: the three partial form infos it offers, two scripts, one
 * stylesheet, and images plus a JavaScript library. The host passes in shared lists, and each
 * override adds this module's entries before calling the base implementation, so the module's
 * entries come before anything the base adds.
 */
using JalmeZo.Web.EDI.Models;
using JalmeZo.Web.EDI.Views;
using JalmeZo.Web.Modules;
using System;
using System.Collections.Generic;

namespace JalmeZo.Web.EDI
{
	public class EDIModule : BaseModule
	{

		public override string Title
		{
			get
			{
				return "EDIModule";
			}
		}

		public override Version Version => new Version(1, 0, 0, 0);

		public override void RegisterFormInfos(IList<Type> registeredFormInfos)
		{
			// These form types are added as types, not instances.
			registeredFormInfos.Add(typeof(DocumentOutgoingPartialFormInfo));
			registeredFormInfos.Add(typeof(SendingRecordPartialFormInfo));
			registeredFormInfos.Add(typeof(DocumentIncomingPartialFormInfo));
			base.RegisterFormInfos(registeredFormInfos);
		}

		public override void RegisterScript(IList<string> scriptLists)
		{
			_AddToList(scriptLists, "Scripts.EDIDigitalSignButton.js");
			_AddToList(scriptLists, "Scripts.Localization.js");
			base.RegisterScript(scriptLists);
		}

		public override void RegisterStyle(IList<string> contentLists)
		{
			_AddToList(contentLists, "Content.css.EDI.css");
			base.RegisterStyle(contentLists);
		}

		public override void RegisterAdditionalContent(IList<string> contentLists)
		{
			_AddToList(contentLists, "Content.Images.Sending_EDI_image.png");
			_AddToList(contentLists, "Content.Images.Document_out_image.png");
			_AddToList(contentLists, "Content.Images.ptah1.png");
			_AddToList(contentLists, "Content.Images.ptah-document.png");
			_AddToList(contentLists, "Content.Images.document_check.png");
			_AddToList(contentLists, "Content.Images.document_stop.png");
			_AddToList(contentLists, "Content.Images.forbidden.png");
			// This script file is listed as additional content, not through RegisterScript.
			_AddToList(contentLists, "Content.lib.eu.euscp.js");
			base.RegisterAdditionalContent(contentLists);
		}
	}
}
