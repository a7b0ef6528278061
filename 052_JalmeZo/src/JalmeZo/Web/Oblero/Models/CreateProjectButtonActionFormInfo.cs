/*
 * Describes the create-project button as an action partial for forms in the incoming-document
 * category. Each member returns a fixed value: empty name, description and icon, its own full type
 * name as unique name, the _CreateProjectButton view, a Center position, no object controller,
 * hidden for guests but shown in easy mode.
 */
using Dravodor.JalmeZo.ObjectModel.Data;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Models;
using JalmeZo.Web.Modules;
using JalmeZo.Web.Modules.Actions;
using JalmeZo.Web.Modules.Forms;

namespace JalmeZo.Web.Oblero.Models
{
    class CreateProjectButtonActionFormInfo : IPartialActionInfo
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
            get { return typeof(CreateProjectButtonActionFormInfo).FullName; }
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
            get { return "~/Views/_CreateProjectButton.cshtml"; }
        }

        public PositionEnum Position
        {
            get { return PositionEnum.Center; }
        }

        /// <summary>
        /// Index 25 sits one below the reply button's 26, which shares this category and the Center
        /// position.
        /// </summary>
        public int PositionIndex
        {
            get { return 25; }
        }

        public bool HideForGuest => true;

        public bool HideInEasyMode => false;
    }
}
