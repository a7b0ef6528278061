/*
 * Registers ContactsContainerInplaceForm with the host as an in-place container form of AboveHigh
 * priority for the messages folder category and the address book category. CreateInstance returns
 * a new form each time, and ActionInfos declares the standard container actions followed by the
 * "email to user" action that the form later installs and performs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;

namespace Dravodor.JalmeZo.Messaging.Plugin.ContactsContainer
{
    public class ContactsContainerInplaceFormInfo : IFormInfo
    {
        #region IFormInfo Members

        public FormContext Context
        {
            get { return FormContext.InplaceContainer; }
        }

        public FormPriority Priority
        {
            get { return FormPriority.AboveHigh; }
        }

        public IForm CreateInstance()
        {
            return new ContactsContainerInplaceForm();
        }

        public IFormInfo Clone()
        {
            // Cloning is not supported, and callers get a NotSupportedException.
            throw new NotSupportedException();
        }

        #endregion

        #region IExtensionContextInfo Members

        public Image Icon
        {
            get { return null; }
        }

        public string UniqueName
        {
            get { return ContactsContainerInplaceForm.UniqueName; }
        }

        public string Name
        {
            get { return "1"; }
        }

        public string Description
        {
            get { return "2"; }
        }

        public string[] CategoryNames
        {
            // The form is offered for two categories, the MessagesFolder category by its schema
            // name and the address book by a literal category name.
            get { return new string[] { MessagesFolder.Category.Name, "JalmeZo.System.Messaging.Address book" }; }
        }

        public string[] GetCategoryAttributeNames(String categoryName)
        {
            // No attribute names are declared for any category.
            return null;
        }

        #endregion

        #region ICommandsInfo Members

        public IActionInfo[] ActionInfos
        {
            get
            {
                List<IActionInfo> actions = new List<IActionInfo>();
                
                // The standard container actions come first, so the email action follows them in
                // the returned array.
                actions.AddRange(ObjectContainerInplaceFormActions.ActionInfos);

                // The action key is ContactsContainerInplaceForm.ActionEmailToUserName, the same
                // constant the form compares against in ActionPerform and looks up when installing
                // the toolbar command.
                ActionInfo emailToUser = new ActionInfo(ContactsContainerInplaceForm.ActionEmailToUserName,
                    Resources.EmailToUserText,
                    Resources.EmailToUserDesc, 
                    Resources.EmailToUser, 12,
                    ToolStripItemDisplayStyle.Image,
                    true, // behavior - visible in toolbar
                    StandardMenuNames.MenuItemFile,
                    null,
                    true, // behavior - visible without selection,
                    Shortcut.None,
                    1 // merge index toolbar
                );

                actions.Add(emailToUser);

                return actions.ToArray();
            }
        }
        #endregion
    }
}
