/*
 * Registers the history feature with the module host. It adds the history tab's form-info type,
 * its icon image and its stylesheet to the lists passed in, then calls the base method for each
 * list.
 */
using System;
using System.Collections.Generic;
using JalmeZo.Web.Modules;

namespace JalmeZo.Web.History
{
	public class HistoryModule : BaseModule
	{
		#region properties
		public override string Title
		{
			get { return "HistoryModule"; }
		}

		public override Version Version
		{
			get { return new Version(1, 0, 0, 0); }
		}

		#endregion

		#region methods
		public override void RegisterFormInfos(IList<Type> registeredFormInfos)
		{
			registeredFormInfos.Add(typeof(Models.HistoryPartialContainerInfo));
			base.RegisterFormInfos(registeredFormInfos);
		}

		public override void RegisterAdditionalContent(IList<string> contentLists)
		{
			// This resource name matches the end of the Icon path in HistoryPartialContainerInfo,
			// which points at this image.
			_AddToList(contentLists, "Content.Images.history.png");
			base.RegisterAdditionalContent(contentLists);
		}

		public override void RegisterStyle(IList<string> styleLists)
		{
			_AddToList(styleLists, "Content.css.History.css");

			base.RegisterStyle(styleLists);
		}

		#endregion

	}
}
