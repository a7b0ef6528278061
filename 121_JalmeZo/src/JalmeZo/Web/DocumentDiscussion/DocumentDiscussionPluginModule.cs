/*
 * Registers the discussion plugin's embedded assets and form with the host. Each Register override
 * appends its own resource names or form type to the list it is given, then calls the base
 * implementation. The image registered here has the same file name as the one in the card info's
 * Icon path.
 */
using System;
using System.Collections.Generic;
using JalmeZo.Web.DocumentDiscussion.Models.DocumentDiscussion;
using JalmeZo.Web.Modules;

namespace JalmeZo.Web.DocumentDiscussion {
	/// <summary>
	/// Плагин для отправки сообщений по документу
	/// </summary>
	public class DocumentDiscussionPluginModule : BaseModule
	{
		/// <inheritdoc />
		public override string Title { get { return nameof(DocumentDiscussionPluginModule); } }
		/// <inheritdoc />
		public override Version Version { get { return new Version(1, 0, 0, 0); } }

		/// <inheritdoc />
		public override void RegisterAdditionalContent(IList<string> contentLists)
		{
			_AddToList(contentLists, "Content.Images.DocumentDiscussion_16x16.png");
			base.RegisterAdditionalContent(contentLists);
		}

		/// <inheritdoc />
		public override void RegisterStyle(IList<string> styleLists)
		{
			_AddToList(styleLists, "Content.css.DocumentDiscussion.css");
			base.RegisterStyle(styleLists);
		}

		/// <inheritdoc />
		public override void RegisterScript(IList<string> scriptLists)
		{
			// Both scripts are appended in this order, localization first, before the base
			// entries.
			_AddToList(scriptLists, "Scripts.Localization.js");
			_AddToList(scriptLists, "Scripts.DocumentDiscussionChatManager.js");
			base.RegisterScript(scriptLists);
		}

		/// <inheritdoc />
		public override void RegisterFormInfos(IList<Type> registeredFormInfos)
		{
			// Adding this type is what lets the host offer the discussion card for the categories
			// it names.
			registeredFormInfos.Add(typeof(DocumentDiscussionPartialControllerCardInfo));
			base.RegisterFormInfos(registeredFormInfos);
		}
	}
}
