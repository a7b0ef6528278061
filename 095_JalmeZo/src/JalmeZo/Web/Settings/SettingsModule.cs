/*
 * Describes the settings module to the host through a fixed title and version, and the images,
 * stylesheet, script and form info types it contributes. Each Register method adds this module's
 * entries to the list passed in and then calls the base implementation. As a result, these entries
 * come before any the base adds.
 */
using System;
using System.Collections.Generic;
using JalmeZo.Web.Modules;

namespace JalmeZo.Web.Settings
{
	public class SettingsModule : BaseModule
	{
		public override string Title
		{
			get { return @"SettingsModule"; }
		}

		public override Version Version
		{
			// A new Version object is built on every read, so two reads are different references
			// and should be compared by value.
			get { return new Version(1, 0, 0, 0); }
		}

		public override void RegisterAdditionalContent(IList<string> contentLists)
		{
			this._AddToList(contentLists, "Content.Images.window_settings.png");
			this._AddToList(contentLists, "Content.Images.otheroptions.png");
			this._AddToList(contentLists, "Content.Images.changedelegatedusers.png");
			this._AddToList(contentLists, "Content.Images.changepassword.png");
			this._AddToList(contentLists, "Content.Images.disabledForCreationCategories.png");
			this._AddToList(contentLists, "Content.Images.localization.png");
			base.RegisterAdditionalContent(contentLists);
		}

		public override void RegisterStyle(IList<string> styleLists)
		{
			this._AddToList(styleLists, "Content.css.WebSettings.css");
			base.RegisterStyle(styleLists);
		}

		public override void RegisterFormInfos(IList<Type> registeredFormInfos)
		{
			// These types are added straight to the caller's list, not through _AddToList, so this
			// call appends six types before the base adds its own.
			registeredFormInfos.Add(typeof(Models.WebSettings.WebSettingsFormInfo));
			registeredFormInfos.Add(typeof(Models.PasswordSettings.PasswordSettingsFormInfo));
			registeredFormInfos.Add(typeof(Models.DisabledForCreationCategories.DisabledForCreationCategoriesInfo));
			registeredFormInfos.Add(typeof(Models.Delegation.DelegationFormInfo));
			registeredFormInfos.Add(typeof(Models.Localization.LocalizationSettingsFormInfo));
			registeredFormInfos.Add(typeof(Models.MenuBookmark.SettingsInfo));
			base.RegisterFormInfos(registeredFormInfos);
		}

		public override void RegisterScript(IList<string> scriptLists)
		{
			this._AddToList(scriptLists, "Scripts.Settings.js");
			base.RegisterScript(scriptLists);
		}
	}
}
