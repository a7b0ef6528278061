/*
 * Describes the add-attachment button for objects in the "Object with attached file" category. The
 * button has no name, description or icon and renders the _AddAttachmentButton.cshtml partial
 * view. It is placed on the right at index 10 and is hidden from guests.
 */
using System;
using JalmeZo.Web.Modules.Actions;
using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Models;
using JalmeZo.Web.Modules;
using DS;
using JalmeZo.Web.ObjectContainer;

namespace JalmeZo.Web.Attachment.Models.Attachment {
    /// <summary>
    /// Action for adding attachment to an object with attached file.
    /// </summary>
    internal class AddAttachmentButtonActionFormInfo : IPartialActionInfo {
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
            // The full type name serves as the unique name, so renaming or moving the class
            // changes this identifier.
            get { return typeof(AddAttachmentButtonActionFormInfo).FullName; }
        }
        public string Icon
        {
            get { return ""; }
        }
        #region IPartialFormInfo Members
        public string[] CategoryNames
        {
            get { return new string[] { "JalmeZo.System.Messaging.Object with attached file" }; }
        }
        /// <summary>
        /// Always returns null, so this action creates no object controller of its own.
        /// </summary>
        public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, 
            PartialFormModel objectModel)
        {
            return null;
        }

        public string URL
        {
            get { return "~/Views/Attachment/Buttons/_AddAttachmentButton.cshtml"; }
        }

        public PositionEnum Position
        {
            get
            {
                return PositionEnum.Right;
            }
        }

        public int PositionIndex
        {
            get
            {
                return 10;
            }
        }
        #endregion
        #region IGuestFormInfo Members

        public bool HideForGuest
        {
            get { return true; }
        }

        #endregion
    }
}
