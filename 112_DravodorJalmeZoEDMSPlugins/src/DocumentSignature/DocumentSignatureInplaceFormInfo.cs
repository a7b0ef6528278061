/*
 * Registers the plain in-place form for signature objects. The host reads its context, Low
 * priority and the signature category, then calls CreateInstance to get a new
 * DocumentSignatureInplaceForm, which receives only the standard properties-control actions.
 */
using System.ComponentModel;
using Dravodor.JalmeZo.EDMS.Plugins.DocumentSignature;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using System.Drawing;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using System.Collections.Generic;

namespace Dravodor.JalmeZo.EDMS.Plugins.DocumentSignature
{
    public class DocumentSignatureInplaceFormInfo : IFormInfo
    {
        #region [.Fields.]
        /// <summary>
        /// Full type name of DocumentSignatureInplaceForm, exposed as
        /// IExtensionContextInfo.UniqueName.
        /// </summary>
        public static readonly string UniqueName = typeof(DocumentSignatureInplaceForm).FullName;
        #endregion


        #region IFormInfo Members

        public FormContext Context
        {
            // Plain in-place context, unlike the InplaceContainer context of the document-level
            // form.
            get { return FormContext.Inplace; }
        }

        public IForm CreateInstance()
        {
            return new DocumentSignatureInplaceForm();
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
            // Low, while the container form for documents registers with High.
            get { return FormPriority.Low; }
        }

        #endregion

        #region IExtensionContextInfo Members

        string IExtensionContextInfo.UniqueName
        {
            get { return UniqueName; }
        }

        string IExtensionContextInfo.Name
        {
            get { return Resource.DocumentSignatureInplaceFormName; }
        }

        public string Description
        {
            get { return Resource.DocumentSignatureInplaceFormDescription; }
        }

        public string[] CategoryNames
        {
            get { return new[] { "JalmeZo.Business logic.Document signature.Signature" }; }
        }

        public string[] GetCategoryAttributeNames(string categoryName)
        {
            // Returns null for every category, so no attribute names are reported.
            return null;
        }

        #endregion

        #region ICommandsInfo Members

        public IActionInfo[] ActionInfos
        {
            get
            {
                var actions = new System.Collections.Generic.List<IActionInfo>();
                // Copies the standard properties-control actions into a new array on every read
                // and adds nothing of its own.
                actions.AddRange(BasePropertiesControlActions.ActionInfos);
                return actions.ToArray();
            }
        }
        #endregion
    }
}
