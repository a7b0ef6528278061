/*
 * Defines the object browser plug-in module with a fixed title and version 1.0.0.0. Each Register
 * method appends this module's script, style, image resource names or form-info types to the
 * caller's list. It then calls the base method, so the module's own entries come before whatever
 * the base adds.
 */
using System;
using System.Collections.Generic;
using JalmeZo.Web.Modules;

namespace JalmeZo.Web.ObjectBrowser
{
    public class ObjectBrowserModule : BaseModule
    {
        public override String Title
        {
            get { return "ObjectBrowserModule"; }
        }

        public override Version Version
        {
            get { return new Version(1, 0, 0, 0); }
        }

        /// <summary>
        /// The layout script is listed first; the Show view calls $splitter.layout(...), which
        /// needs that plugin.
        /// </summary>
        public override void RegisterScript(IList<String> scriptLists)
        {
            _AddToList(scriptLists, "Scripts.jquery.layout.js");
            _AddToList(scriptLists, "Scripts.JalmeZo.Web.ObjectBrowser.js");

            base.RegisterScript(scriptLists);
        }

        public override void RegisterStyle(IList<String> scriptLists)
        {
            _AddToList(scriptLists, "Content.css.ObjectBrowser.css");

            base.RegisterStyle(scriptLists);
        }

        /// <summary>
        /// Both images are used by this module's code: presentation.png by MyPageInfo.Icon and
        /// folder_32.png by the Show view's mobile navigation link.
        /// </summary>
        public override void RegisterAdditionalContent(IList<String> contentLists)
        {
            _AddToList(contentLists, "Content.Images.presentation.png");
            _AddToList(contentLists, "Content.Images.folder_32.png");

            base.RegisterAdditionalContent(contentLists);
        }

        /// <summary>
        /// The LogoInfo and MyPageInfo types are registered here.
        /// </summary>
        public override void RegisterFormInfos(IList<Type> registeredFormInfos)
        {
            registeredFormInfos.Add(typeof (Models.Logo.LogoInfo));
            registeredFormInfos.Add(typeof (Models.MenuBookmarks.MyPageInfo));
            base.RegisterFormInfos(registeredFormInfos);
        }
    }
}
