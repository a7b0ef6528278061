/*
 * Registers the in-place container form for document objects that carry signatures. The host reads
 * Context, Priority, CategoryNames, the category attribute and UserGroups to decide where the form
 * applies, then calls CreateInstance to get a new DocumentSignatureInplaceContainerForm.
 * ActionInfos gives that form the standard container actions plus a signing command.
 */
using System.ComponentModel;
using DS;
using Dravodor.JalmeZo.EDMS.Plugins.DocumentSignature;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using System.Drawing;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using System.Windows.Forms;
using Dravodor.JalmeZo.ExternalModules.EDMS.DocumentSignature.Schema;

namespace Dravodor.JalmeZo.EDMS.Plugins.DocumentSignature
{
    public class DocumentSignatureInplaceContainerFormInfo : IFormInfo, IFormInfoUserGroup
    {
        /// <summary>
        /// Identity reported through IExtensionContextInfo.UniqueName; it is the full type name of
        /// the container form, not of this info class.
        /// </summary>
        public static readonly string UniqueName = typeof(DocumentSignatureInplaceContainerForm).FullName;

        #region IFormInfo Members

        public FormContext Context
        {
            get { return FormContext.InplaceContainer; }
        }

        public IForm CreateInstance()
        {
            return new DocumentSignatureInplaceContainerForm();
        }

        public IFormInfo Clone()
        {
            return null;
        }

        public Image Icon
        {
            get { return null; }
        }

        public FormPriority Priority
        {
            // High priority, against Low for the plain in-place signature form that
            // DocumentSignatureInplaceFormInfo registers.
            get { return FormPriority.High; }
        }

        #endregion

        #region IExtensionContextInfo Members

        string IExtensionContextInfo.UniqueName
        {
            get { return UniqueName; }
        }

        string IExtensionContextInfo.Name
        {
            get { return Resource.DocumentSignatureInplaceContainerFormName; }
        }

        public string Description
        {
            get { return Resource.DocumentSignatureInplaceContainerFormDescription; }
        }

        public string[] CategoryNames
        {
            get { return new [] {"JalmeZo.Business logic.Document signature.Document"}; }
        }

        /// <summary>
        /// Ignores categoryName and returns the same single attribute name, the document's
        /// signatures attribute, on every call.
        /// </summary>
        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return new [] {DocumentWithSignature.Attributes.DocumentSignatures.Name};
        }

        /// <summary>
        /// Groups reported through IFormInfoUserGroup: the signing-authority group and the
        /// signature-operators group.
        /// </summary>
        public OID[] UserGroups
        {
            get { return new[] { Groups.AuthorityDocumentsSign.OID, Groups.DocumentsSignatureOperators.OID }; }
        }
        #endregion

        #region ICommandsInfo Members

        public IActionInfo[] ActionInfos
        {
            get
            {
                var actions = new System.Collections.Generic.List<IActionInfo>();
                // A new list is built on every read, so each caller gets a fresh array and the
                // shared ObjectContainerInplaceFormActions array is only copied from, never
                // changed.
                actions.AddRange(ObjectContainerInplaceFormActions.ActionInfos);

                // Signing command under ActionNames.ActionSign, with its text, description and
                // image taken from resources and placed in the File menu.
                ActionInfo actionSign = new ActionInfo(ActionNames.ActionSign, Resource.ActionSignText, Resource.ActionSignDescription, Resource.ImageSign, 3,
                                       ToolStripItemDisplayStyle.ImageAndText, true, StandardMenuNames.MenuItemFile, null, true, Shortcut.None, 3);
             
                actions.Add(actionSign);

                return actions.ToArray();
            }
        }
        #endregion
    }
}
