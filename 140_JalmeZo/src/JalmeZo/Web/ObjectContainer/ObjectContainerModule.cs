/*
 * Supplies the object container's parts to the host module system: one form-info type, ten
 * scripts, three stylesheets and a set of images, all added to lists the caller passes in. It also
 * registers one notify object type when the module is initialized. Every Register override adds
 * its own entries first and calls the base implementation last, so anything the base adds comes
 * after this module's entries. The names are dotted resource-style paths under "Scripts." or
 * "Content.".
 */
using JalmeZo.Web.Modules;
using JalmeZo.Web.Notify.Models.NotifyObject;
using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;
using JalmeZo.Web.ObjectContainer.Models.ObjectContainer.View;
using System;
using System.Collections.Generic;

namespace JalmeZo.Web.ObjectContainer
{
	/// <summary>
	/// Модуль поддержки контейнера объектов
	/// </summary>
	public class ObjectContainerModule : BaseModule
	{
		///<inheritdoc />
		public override string Title
		{
			// A fixed string that matches the class name, so it stays the same even if the class
			// is renamed.
			get { return "ObjectContainerModule"; }
		}

		///<inheritdoc />
		public override Version Version
		{
			// A new Version instance is built on every read, so callers should compare it by
			// value, not by reference.
			get { return new Version(1, 0, 0, 0); }
		}

		///<inheritdoc />
		public override void RegisterFormInfos(IList<Type> registeredFormInfos)
		{
			// Added before the base call, so this type comes ahead of any types the base adds to
			// the same list.
			registeredFormInfos.Add(typeof(ViewPartialFormInfo));

			// The base call comes last on purpose; moving it earlier would put the base entries
			// ahead of this module's entries.
			base.RegisterFormInfos(registeredFormInfos);
		}

		///<inheritdoc />
		public override void RegisterScript(IList<string> scriptLists)
		{
			// Each script name goes through _AddToList in the order written here. To add a script,
			// insert a line above the base call so it keeps its place in this sequence.
			_AddToList(scriptLists, "Scripts.EasyContainer.js");        
            _AddToList(scriptLists, "Scripts.ObjectContainer.js");
			_AddToList(scriptLists, "Scripts.SimpleSearch.js");
            _AddToList(scriptLists, "Scripts.Localization.js");
            _AddToList(scriptLists, "Scripts.ViewEditiorManager.js");
            _AddToList(scriptLists, "Scripts.columnResizer.js");
            _AddToList(scriptLists, "Scripts.ObjectContainerAccessor.js");
            _AddToList(scriptLists, "Scripts.ViewButtonManager.js");
            _AddToList(scriptLists, "Scripts.ViewColumnsBuilder.js");
			_AddToList(scriptLists, "Scripts.notify-item-container.js");

            // Runs after all of this module's scripts have been added.
            base.RegisterScript(scriptLists);
        }

		///<inheritdoc />
		public override void RegisterStyle(IList<string> contentLists)
		{
			// Stylesheets follow the same rule: this module's three entries first, then whatever
			// the base adds.
			_AddToList(contentLists, "Content.css.ObjectContainer-Buttons.css");        
			_AddToList(contentLists, "Content.css.ObjectContainer.css");
			_AddToList(contentLists,"Content.css.SimpleSearch.css");
			base.RegisterStyle(contentLists);
		}

		///<inheritdoc />
		public override void RegisterAdditionalContent(IList<string> contentLists)
		{
			// Each image is registered by its full dotted path, with the file name and extension
			// kept exactly as written. Renaming an image file means changing its line here too.
			_AddToList(contentLists, "Content.images.addDocument.png");
			_AddToList(contentLists, "Content.images.ArrowDown.png");
			_AddToList(contentLists, "Content.images.ArrowUp.png");
			_AddToList(contentLists, "Content.images.Attachment.png");
			_AddToList(contentLists, "Content.images.delete.png");
			_AddToList(contentLists, "Content.images.empty.png");
			_AddToList(contentLists, "Content.images.find.png");
			_AddToList(contentLists, "Content.images.flag_empty.png");
			_AddToList(contentLists, "Content.images.flag_red.png");
			_AddToList(contentLists, "Content.images.ImageCategoryIcon.png");
			_AddToList(contentLists, "Content.images.importace16x16.png");
			_AddToList(contentLists, "Content.images.importaceArrowDown.png");
			_AddToList(contentLists, "Content.images.importaceRed.png");
			_AddToList(contentLists, "Content.images.newDocument.png");
			_AddToList(contentLists, "Content.images.next.png");
			_AddToList(contentLists, "Content.images.open.png");
			_AddToList(contentLists, "Content.images.prev.png");
			_AddToList(contentLists, "Content.images.Refresh.png");
			_AddToList(contentLists, "Content.images.search.png");
			_AddToList(contentLists, "Content.images.ImageDown.png");
			_AddToList(contentLists, "Content.images.ImageUp.png");
			_AddToList(contentLists, "Content.images.viewEdit.png");
			_AddToList(contentLists, "Content.images.viewEdit_16x16.png");
			_AddToList(contentLists, "Content.images.Common.png");
			_AddToList(contentLists, "Content.images.textNode_16x16.png");
			_AddToList(contentLists, "Content.images.dataTimeNode_16x16.png");
			_AddToList(contentLists, "Content.images.booleanNode_16x16.png");
			_AddToList(contentLists, "Content.images.numberNode_16x16.png");
			_AddToList(contentLists, "Content.images.moneyNode_16x16.png");
			_AddToList(contentLists, "Content.images.dictionaryNode_16x16.png");
			_AddToList(contentLists, "Content.images.multiDictionary_16x16.png");
			_AddToList(contentLists, "Content.images.createView_16x16.png");
			_AddToList(contentLists, "Content.images.button_ok.png");
			_AddToList(contentLists, "Content.images.clear.png");
			_AddToList(contentLists, "Content.images.recycle.png");
			_AddToList(contentLists, "Content.images.index_view_16x16.png");
			_AddToList(contentLists, "Content.images.link.png");
			_AddToList(contentLists, "Content.images.folder_time.png");
			_AddToList(contentLists, "Content.images.Purple.png");
			_AddToList(contentLists, "Content.images.Orange.png");
			_AddToList(contentLists, "Content.images.Green.png");
			_AddToList(contentLists, "Content.images.Yellow.png");
			_AddToList(contentLists, "Content.images.Blue.png");
			_AddToList(contentLists, "Content.images.Red.png");
			_AddToList(contentLists, "Content.images.warning_mark_red.png");
			_AddToList(contentLists, "Content.images.question_mark_blue.png");
			_AddToList(contentLists, "Content.images.MainAttach16.png");
			
			// Runs after the image list, matching the order used by the other Register overrides.
			base.RegisterAdditionalContent(contentLists);
		}

		///<inheritdoc />
		public override void InitializeModule()
		{
			// Registers the container info notify object under its own Name, passing false as the
			// third argument. This happens before base.InitializeModule runs.
			NotifyObjectBuilder.AddNotiyfObjectType(ContainerInfoNotifyObject.Name, typeof(ContainerInfoNotifyObject), false);
			base.InitializeModule();
		}
	}
}
