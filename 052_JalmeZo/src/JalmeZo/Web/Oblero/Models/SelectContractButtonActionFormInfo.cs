/*
 * Describes the select-contract button as an internal action partial. It returns fixed values
 * only: the view under Views/Buttons, Center position at index 50, empty name, description and
 * icon, its full type name as unique name, no object controller, and it is hidden for guests but
 * shown in easy mode.
 */
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Models;
using JalmeZo.Web.Modules;
using JalmeZo.Web.Modules.Actions;
using JalmeZo.Web.Modules.Forms;

namespace JalmeZo.Web.Oblero.Models
{
    internal class SelectContractButtonActionFormInfo : IPartialActionInfo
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
            get { return typeof(SelectContractButtonActionFormInfo).FullName; }
        }

        public string Icon
        {
            get { return string.Empty; }
        }

        public string[] CategoryNames
        {
            // A category of its own, unlike the incoming-document category shared by the reply and
            // create-project buttons.
            get { return new[] { "JalmeZo.Oblero.Select contract command" }; }
        }

        public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel objectModel)
        {
            return null;
        }

        public string URL
        {
            get { return "~/Views/Buttons/_SelectContractButton.cshtml"; }
        }

        public PositionEnum Position
        {
            get { return PositionEnum.Center; }
        }

        public int PositionIndex
        {
            get { return 50; }
        }

        public bool HideForGuest => true;

        public bool HideInEasyMode => false;
    }
}
