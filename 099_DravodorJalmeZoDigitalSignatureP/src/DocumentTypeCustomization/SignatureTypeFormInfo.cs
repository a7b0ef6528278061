/*
 * Registers SignatureTypeForm as an in-place form with normal priority for the DS type category.
 * The host creates the form through CreateInstance and identifies it by the form class's full type
 * name. OverridenFromsUniqueNames names the generic object container in-place forms for the
 * associated categories and subobjects signature attributes that this form takes the place of.
 */
using System;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using System.Drawing;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

namespace Dravodor.JalmeZo.DigitalSignature.Plugin.DocumentTypeCustomization
{
    public class SignatureTypeFormInfo : IFormInfoOverride
    {
        #region IFormInfo Members

        public FormContext Context
        {
            get { return FormContext.Inplace; }
        }

        public FormPriority Priority
        {
            get { return FormPriority.Normal; }
        }

        #endregion

        #region IExtensionContextInfo Members

        public IForm CreateInstance()
        {
            return new SignatureTypeForm();
        }

        public string Description
        {
            get { return Resource.FormDescriptionSignatureType; }
        }

        public IFormInfo Clone()
        {
            return null;
        }
        public Image Icon
        {
            get { return null; }
        }

        /// <summary>
        /// Explicit interface member that returns the static UniqueName declared at the end of the
        /// class.
        /// </summary>
        string IExtensionContextInfo.UniqueName
        {
            get { return UniqueName; }
        }

        string IExtensionContextInfo.Name
        {
            get { return Resource.FormNameSignatureType; }
        }

        #endregion
        #region ICommandsPlugin Members

        public string[] CategoryNames
        {
            get
            {
                return new string[] { "JalmeZo.Business logic.DigitalSignature.DSType" };
            }
        }

        /// <summary>
        /// Each name joins the container form's name, the category name and an attribute name with
        /// backslashes, so these strings must match the category given in CategoryNames.
        /// </summary>
        public string[] OverridenFromsUniqueNames
        {
            get
            {
                return new string[] { "JalmeZo.System.Object.ObjectContainerInplaceForm\\JalmeZo.Business logic.DigitalSignature.DSType\\Associated categories",
                    "JalmeZo.System.Object.ObjectContainerInplaceForm\\JalmeZo.Business logic.DigitalSignature.DSType\\Subobjects signature"
                };
            }
        }

        /// <summary>
        /// Returns null for any category name, so no attribute names are supplied per category.
        /// </summary>
        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return null;
        }

        public IActionInfo[] ActionInfos
        {
            get { return BasePropertiesControlActions.ActionInfos; }
        }
        #endregion
        /// <summary>
        /// Derived from the form class's full name, so renaming SignatureTypeForm or moving it to
        /// another namespace changes this identifier.
        /// </summary>
        public static readonly string UniqueName = typeof(SignatureTypeForm).FullName;
    }
}
