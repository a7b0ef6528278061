/*
 * Describes the reply button as an action partial for the incoming-document category: the
 * _ReplyButton view in the Center position, empty name, description and icon, its full type name
 * as unique name, no object controller, hidden for guests but shown in easy mode.
 */
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Models;
using JalmeZo.Web.Modules;
using JalmeZo.Web.Modules.Actions;
using JalmeZo.Web.Modules.Forms;

namespace JalmeZo.Web.Oblero.Models
{
    class ReplyButtonActionFormInfo : IPartialActionInfo
    {
        public string Name
        {
            get { return string.Empty; }
        }

        public string Description
        {
            get { return string.Empty; }
        }

        public string UniqueName
        {
            get { return typeof(ReplyButtonActionFormInfo).FullName; }
        }

        public string Icon
        {
            get { return string.Empty; }
        }

        public string[] CategoryNames
        {
            get { return new[] { "JalmeZo.Oblero.Incoming.Document" }; }
        }

        public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel objectModel)
        {
            return null;
        }

        public string URL
        {
            get { return "~/Views/_ReplyButton.cshtml"; }
        }

        public PositionEnum Position
        {
            get { return PositionEnum.Center; }
        }

        /// <summary>
        /// Index 26 is one above the create-project button's 25, which shares this category and the
        /// Center position.
        /// </summary>
        public int PositionIndex
        {
            get { return 26; }
        }

        public bool HideForGuest => true;

        public bool HideInEasyMode => false;
    }
}
