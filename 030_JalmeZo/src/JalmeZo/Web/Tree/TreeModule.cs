/*
 * Declares the tree module to the host. It supplies a fixed title and version, adds the names of
 * its scripts, images, jsTree theme files and stylesheet to lists the host passes in, and
 * registers a notify-object type on initialization. Each override appends its own entries first
 * and then calls the base method with the same list.
 */
using System;
using System.Collections.Generic;
using JalmeZo.Web.Modules;
using JalmeZo.Web.Notify.Models.NotifyObject;
using JalmeZo.Web.Tree.Models.Tree;

namespace JalmeZo.Web.Tree
{
    public class TreeModule : BaseModule
    {
        #region BaseModule methods

        public override string Title
        {
            get { return "TreeModule"; }
        }

        public override Version Version
        {
            get { return new Version(1, 0, 0, 0); }
        }

        public override void RegisterScript(IList<string> scriptLists)
        {
            // Entries are appended in this order, with the jstree library first and the tree
            // scripts after it.
            _AddToList(scriptLists, "Scripts.jquery.jstree.js");
            _AddToList(scriptLists, "Scripts.Localization.js");
            _AddToList(scriptLists, "Scripts.Tree.js");
            _AddToList(scriptLists, "Scripts.notify-item-tree.js");

            base.RegisterScript(scriptLists);
        }

        public override void RegisterAdditionalContent(IList<string> contentLists)
        {
            // Names are relative. The tree views request them as ~/Content/Temp/JalmeZo.Web.Tree.
            // followed by the name, for example Content.Images.Refresh.png for the refresh button
            // icon.
            _AddToList(contentLists, @"Content.Images.delete.png");
            _AddToList(contentLists, @"Content.Images.folder.png");
            _AddToList(contentLists, @"Content.Images.MessagesFolder.png");
            _AddToList(contentLists, @"Content.Images.newFolder.png");
            _AddToList(contentLists, @"Content.Images.pen.png");
            _AddToList(contentLists, @"Content.Images.Refresh.png");
            _AddToList(contentLists, @"Content.jstree.themes.default.d.gif");
            _AddToList(contentLists, @"Content.jstree.themes.default.d.png");
            _AddToList(contentLists, @"Content.jstree.themes.default.throbber.gif");
            _AddToList(contentLists, @"Content.jstree.themes.default32.d.gif");
            _AddToList(contentLists, @"Content.jstree.themes.default32.d.png");
            _AddToList(contentLists, @"Content.jstree.themes.default32.throbber.gif");
            _AddToList(contentLists, @"Content.jstree.themes.default.style.css");
            _AddToList(contentLists, @"Content.jstree.themes.default32.style.css");

            base.RegisterAdditionalContent(contentLists);
        }

        public override void RegisterStyle(IList<string> styleLists)
        {
            _AddToList(styleLists, @"Content.css.Tree.css");

            base.RegisterStyle(styleLists);
        }

        public override void InitializeModule()
        {
            // Maps the key Tree to TreeNotifyObject, passing true, before the base initialization
            // runs.
            NotifyObjectBuilder.AddNotiyfObjectType("Tree", typeof (TreeNotifyObject), true);

            base.InitializeModule();
        }

        #endregion
    }
}
