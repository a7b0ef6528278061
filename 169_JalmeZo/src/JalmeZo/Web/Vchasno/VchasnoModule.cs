/*
 * Registers the Vchasno module with the host by giving a fixed title and version, adding four
 * partial form info types to the form list and thirteen image resource names to the
 * additional-content list. Each of those two overrides fills the caller's list first and then
 * calls the base method with it. Script and style registration add nothing and pass their lists
 * straight to the base class.
 */
using System;
using System.Collections.Generic;
using JalmeZo.Web.Modules;
using JalmeZo.Web.Vchasno.Models;

namespace JalmeZo.Web.Vchasno
{
	public class VchasnoModule : BaseModule
	{
		public override string Title
		{
			get { return "VchasnoModule"; }
		}

		public override Version Version
		{
			// A new Version object is built on every read, always 1.0.0.0.
			get { return new Version(1, 0, 0, 0); }
		}
		#region RegistrInfo

		public override void RegisterFormInfos(IList<Type> registeredFormInfos)
		{
			registeredFormInfos.Add(typeof(DocumentIncomingPartialFormInfo));
			registeredFormInfos.Add(typeof(DocumentOutgoingPartialFormInfo));
			registeredFormInfos.Add(typeof(MultisideRecordPartialFormInfo));
			registeredFormInfos.Add(typeof(SendingRecordPartialFormInfo));

			// The base method receives the list already holding the four Vchasno form types.
			base.RegisterFormInfos(registeredFormInfos);
		}

		public override void RegisterScript(IList<string> scriptLists)
		{
			// No module scripts are added; only base entries apply.
			base.RegisterScript(scriptLists);
		}

		public override void RegisterStyle(IList<string> contentLists)
		{
			base.RegisterStyle(contentLists);
		}

		public override void RegisterAdditionalContent(IList<string> contentLists)
		{
			// Each name here is a module-relative resource; the view loads lock_add.png and
			// document_stop.png as "~/Content/Temp/JalmeZo.Web.Vchasno.Content.images.<name>", so
			// renaming or dropping an entry here breaks those button images.
			_AddToList(contentLists, "Content.Images.vchasno.png");
			_AddToList(contentLists, "Content.Images.document_check.png");
			_AddToList(contentLists, "Content.Images.document_refresh.png");
			_AddToList(contentLists, "Content.Images.document_stop.png");
			_AddToList(contentLists, "Content.Images.information.png");
			_AddToList(contentLists, "Content.Images.forbidden.png");
			_AddToList(contentLists, "Content.Images.lock_preferences.png");
			_AddToList(contentLists, "Content.Images.document_out.png");
			_AddToList(contentLists, "Content.Images.send_vchasno.png");
			_AddToList(contentLists, "Content.Images.document_exchange.png");
			_AddToList(contentLists, "Content.Images.office_building_add.png");
			_AddToList(contentLists, "Content.Images.vchasno_settings.png");
			_AddToList(contentLists, "Content.Images.lock_add.png");

			base.RegisterAdditionalContent(contentLists);
		}
		#endregion RegistrInfo
	}
}
