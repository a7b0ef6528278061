/*
 * Registers the image manager as a module with a fixed title and version 1.0.0.0.
 */
using System;
using Dravodor.JalmeZo.ObjectModel.Data;
using JalmeZo.Web.Modules;

namespace JalmeZo.Web.ImageManager
{
    public class ImageManagerModule : BaseModule
    {
        public override string Title
        {
            get { return "ImageManagerModule"; }
        }
        
        public override Version Version
        {
            get { return new Version(1, 0, 0, 0); }
        }
    }
}
