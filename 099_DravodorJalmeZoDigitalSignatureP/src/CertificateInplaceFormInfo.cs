/*
 * Describes the certificate form to the plugin host as an in-place form with normal priority in
 * one category. Its name and description both come from the same resource text. CreateInstance
 * builds a new CertificateInplaceForm. The unique name is the form's static UniqueName, so it
 * matches the name the form returns from FormUniqueName. The actions are the shared
 * BasePropertiesControlActions list with nothing added.
 */
namespace Dravodor.JalmeZo.DigitalSignature.Plugin
{
    using System.Collections.Generic;
    using System.Drawing;

    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;


    public class CertificateInplaceFormInfo : IFormInfo, IExtensionContextInfo, ICommandsInfo
    {
        public FormContext Context
        {
            get
            {
                return FormContext.Inplace;
            }
        }

        public FormPriority Priority
        {
            get
            {
                return FormPriority.Normal;
            }
        }

        /// <summary>
        /// Each call returns a separate form instance.
        /// </summary>
        public IForm CreateInstance()
        {
            return new CertificateInplaceForm();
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
        /// Implemented explicitly, so the name is reachable only through the IExtensionContextInfo
        /// interface.
        /// </summary>
        string IExtensionContextInfo.UniqueName
        {
            get { return CertificateInplaceForm.UniqueName; }
        }

        public string Name
        {
            get { return Resource.SigningCertificateText; }
        }

        public string Description
        {
            get { return Resource.SigningCertificateText; }
        }

        public string[] CategoryNames
        {
            get
            {
                return new[] {"JalmeZo.DigitalSignature.Certificate",};
            }
        }

        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return null;
        }

        public IActionInfo[] ActionInfos
        {
            get
            {
                // A new list is built on every read, so each caller gets its own array copy of the
                // base actions.
                var actions = new List<IActionInfo>();

                actions.AddRange(BasePropertiesControlActions.ActionInfos);

                return actions.ToArray();
            }
        }
    }
}
