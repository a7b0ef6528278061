/*
 * Describes one menu entry that links to /ObjectBrowser/ at position 1. It has a localized name, a
 * fixed unique key and an icon path. Its type is added to the form-info list by
 * ObjectBrowserModule.RegisterFormInfos.
 */
using System;
using JalmeZo.Web.Modules;
using JalmeZo.Web.Modules.Menu;

namespace JalmeZo.Web.ObjectBrowser.Models.MenuBookmarks
{
    internal class MyPageInfo : IMenuInfo, IBaseFormInfo
    {
        public String Name
        {
            get
            {
                return Resource.MyPageInfoName;
            }
        }
        /// <summary>
        /// Returns the same resource string as Name, so the entry's description repeats its title.
        /// </summary>
        public String Description
        {
            get
            {
                return Resource.MyPageInfoName;
            }
        }
        public String UniqueName
        {
            get
            {
                return "MyPageInfo";
            }
        }

        /// <summary>
        /// The image file name matches Content.Images.presentation.png, which ObjectBrowserModule
        /// registers as additional content.
        /// </summary>
        public String Icon
        {
            get { return "/Content/Temp/JalmeZo.Web.ObjectBrowser.Content.Images.presentation.png"; }
        }

        public Int32 PositionIndex
        {
            get { return 1; }
        }

        public String Url
        {
            get { return "/ObjectBrowser/"; }
        }
    }
}
