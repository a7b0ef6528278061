/*
 * Registers the in-place container form for signatures. It targets the user private storage
 * category and that category's signatures attribute, and creates SignaturesContainerInplaceForm
 * instances. Its command list is the shared container actions plus two actions for moving a
 * signature up or down.
 */
namespace Dravodor.JalmeZo.Messaging.Plugin.Signature
{
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;

    using Schema = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.UserFoldersStorage;

    public class SignaturesContainerInplaceFormInfo : IFormInfo, IExtensionContextInfo, ICommandsInfo
    {
        #region IFormInfo members

        public FormContext Context
        {
            get { return FormContext.InplaceContainer; }
        }

        public FormPriority Priority
        {
            get { return FormPriority.AboveNormal; }
        }

        public IForm CreateInstance()
        {
            return new SignaturesContainerInplaceForm();
        }

        /// <summary>
        /// The class holds no fields, so a new instance is an exact copy.
        /// </summary>
        public IFormInfo Clone()
        {
            return new SignaturesContainerInplaceFormInfo();
        }

        #endregion

        #region IExtensionContextInfo members

        public Image Icon
        {
            get
            {
                return Resources.ImageSignature;
            }
        }

        public string UniqueName
        {
            // The name comes from the form class itself, so the form and its descriptor always
            // report the same name.
            get { return SignaturesContainerInplaceForm.UniqueName; }
        }

        public string Name
        {
            get { return Resources.SignaturesContainerInplaceFormName; }
        }

        public string Description
        {
            get { return Resources.SignaturesContainerInplaceFormDescription; }
        }

        public string[] CategoryNames
        {
            get 
            {
                return new[] { ApplicationServer.ObjectDataManagment.Schema.Categories.CategoryUserPrivateStorageName };
            }
        }

        /// <summary>
        /// The categoryName argument is not read: every category gets the single signatures
        /// attribute.
        /// </summary>
        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return new[] { Schema.Attributes.Signatures.Name };
        }

        #endregion

        #region ICommandsInfo members

        public IActionInfo[] ActionInfos
        {
            get
            {
                List<IActionInfo> result = new List<IActionInfo>();
                // The shared container actions come first, and the two signature ordering actions
                // are appended after them.
                result.AddRange(ObjectContainerInplaceFormActions.ActionInfos);
                // This action and the one below use the same description resource for both text
                // arguments. They differ only in name, text, image and last argument (1 here, 2
                // below).
                result.Add(
                    new ActionInfo(ActionNames.SignatureIncrementPriority,
                        Resources.SignatureMoveUpDescription, Resources.SignatureMoveUpDescription,
                        Resources.Up, -1, ToolStripItemDisplayStyle.Image,
                        true, StandardMenuNames.MenuItemFile, null, true, Shortcut.None, 1));
                result.Add(
                    new ActionInfo(ActionNames.SignatureDecrementPriority,
                        Resources.SignatureMoveDownDescription, Resources.SignatureMoveDownDescription,
                        Resources.Down, -1, ToolStripItemDisplayStyle.Image,
                        true, StandardMenuNames.MenuItemFile, null, true, Shortcut.None, 2));
                // A new array is built on every read, so a caller that changes it does not affect
                // later reads.
                return result.ToArray();
            }
        }

        #endregion
    }
}
