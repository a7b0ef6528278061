/*
 * Registers the SimpleControls module's stylesheets, scripts and images with the host by passing
 * dotted resource names to _AddToList on the lists it is given. Each Register override adds its
 * own names before calling the base implementation. The module reports a fixed title and version
 * 1.0.0.0.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

using Dravodor.JalmeZo.ObjectModel.Data;

using JalmeZo.Web.Controllers;
using JalmeZo.Web.Modules;

using DS;
using JalmeZo.Web.SimpleControls.Helpers;
using JalmeZo.Web.Helpers;
using JalmeZo.Web.SimpleControls.Views;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentsLibrary;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.TypicalTexts;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Resource = JalmeZo.Web.SimpleControls.Views.Resource;
using String = System.String;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;

namespace JalmeZo.Web.SimpleControls
{
	public class SimpleControlsModule : BaseModule
	{
		public override String Title { get { return "SimpleControlsModule"; } }

		public override Version Version { get { return new Version(1, 0, 0, 0); } }

		/// <summary>
		/// The three stylesheets cover the buttons, the general controls and the spinner widget.
		/// </summary>
		public override void RegisterStyle(IList<String> styleLists)
		{
			_AddToList(styleLists, "Content.css.SimpleControls-Buttons.css");
			_AddToList(styleLists, "Content.css.SimpleControls.css");
			_AddToList(styleLists, "Content.css.ui.spinner.css");

			base.RegisterStyle(styleLists);
		}

		/// <summary>
		/// Scripts are handed to _AddToList in this sequence, the spinner and localization support
		/// before the two editor managers.
		/// </summary>
		public override void RegisterScript(IList<String> scriptLists)
		{
			_AddToList(scriptLists, "Scripts.SimpleControls.js");
			_AddToList(scriptLists, "Scripts.ui.spinner.js");
			_AddToList(scriptLists, "Scripts.Localization.js");
			_AddToList(scriptLists, "Scripts.jquery.autosizeEx.js");
			_AddToList(scriptLists, "Scripts.SubDocumentValueEditorManager.js");
			_AddToList(scriptLists, "Scripts.ObjectReferenceEditorManager.js");

			base.RegisterScript(scriptLists);
		}

		/// <summary>
		/// Images and the wait-bar animation that the controls' markup and styles reference,
		/// registered so they are served with the module.
		/// </summary>
		public override void RegisterAdditionalContent(IList<String> contentLists)
		{
			_AddToList(contentLists, "Content.Images.openDocument.png");
			_AddToList(contentLists, "Content.Images.openDocument_gray.png");
			_AddToList(contentLists, "Content.Images.pen.png");
			_AddToList(contentLists, "Content.Images.check2.png");
			_AddToList(contentLists, "Content.Images.warning.png");
			_AddToList(contentLists, "Content.Images.dots.png");
			_AddToList(contentLists, "Content.Images.smallwaitbar.gif");
			_AddToList(contentLists, "Content.Images.createDocument.png");
			_AddToList(contentLists, "Content.Images.createDocumentDisabled.png");
			_AddToList(contentLists, "Content.Images.deleteDocument.png");

			base.RegisterAdditionalContent(contentLists);
		}
	}
}
