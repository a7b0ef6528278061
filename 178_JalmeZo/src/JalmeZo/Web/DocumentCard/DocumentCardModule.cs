/*
 * Supplies a document card module's image, stylesheet and script resource names and four form info
 * types to lists its caller passes in. Each register method adds this module's entries first, then
 * calls the base implementation so it can add its own.
 */
using JalmeZo.Web.Modules;
using System;
using System.Collections.Generic;


namespace JalmeZo.Web.DocumentCard
{
	public class DocumentCardModule : BaseModule
	{
		#region Abstracts Properties

		public override string Title { get { return "DocumentCardModule"; } }

		/// <summary>
		/// A new Version instance is built on every read of this property.
		/// </summary>
		public override Version Version { get { return new Version(1, 0, 0, 0); } }

		#endregion

		#region Abstracts Methods

		public override void RegisterAdditionalContent(IList<string> contentLists)
		{
			// Each name goes through the shared _AddToList helper rather than a direct Add.
			_AddToList(contentLists, "Content.Images.Dictionary_16.png");
			_AddToList(contentLists, "Content.Images.Dictionary_Document_16.png");
			_AddToList(contentLists, "Content.Images.DocumentCard.png");
			_AddToList(contentLists, "Content.Images.folder_16.png");

			base.RegisterAdditionalContent(contentLists);
		}

		public override void RegisterStyle(IList<string> styleLists)
		{
			_AddToList(styleLists, "Content.css.DocumentCard.css");
			_AddToList(styleLists, "Content.css.DocumentCard-Buttons.css");

			base.RegisterStyle(styleLists);
		}

		public override void RegisterScript(IList<string> scriptLists)
		{
			_AddToList(scriptLists, "Scripts.DocumentCard.js");
			_AddToList(scriptLists, "Scripts.Localization.js");

			base.RegisterScript(scriptLists);
		}

		public override void RegisterFormInfos(IList<Type> registeredFormInfos)
		{
			// Types are added straight to the list, so a null list throws here and repeated calls
			// add the types again.
			registeredFormInfos.Add(typeof(Models.DocumentCard.DocumentCardPartialFormInfo));
			registeredFormInfos.Add(typeof(Models.DocumentCard.FolderDocumentCardPartialFormInfo));
			registeredFormInfos.Add(typeof(Models.DocumentCard.DictionaryDocumentCardPartialFormInfo));
			registeredFormInfos.Add(typeof(Models.DocumentCard.DictionaryRecordDocumentCardPartialFormInfo));

			base.RegisterFormInfos(registeredFormInfos);
		}

		#endregion
	}
}
