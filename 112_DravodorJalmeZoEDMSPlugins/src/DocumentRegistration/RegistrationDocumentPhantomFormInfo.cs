/*
 * Describes RegistrationDocumentPhantomForm to the plugin system: a hidden inplace form with high
 * priority, bound to the document registration document category. It creates a new phantom form on
 * each request and offers no actions, no icon and no category attributes.
 */
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using System.Collections.Generic;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;

namespace Dravodor.JalmeZo.EDMS.Plugins.DocumentRegistration
{
    /// <summary>
    /// Спомогательный класс, предоставляющий описание формы RegistrationDocumentPhantomForm.
    /// </summary>
    public class RegistrationDocumentPhantomFormInfo : IFormInfo, IExtensionContextInfo, ICommandsInfo
    {
        /// <summary>
        /// The form type's full name serves as both the extension unique name and the Name, and the
        /// form returns it as its FormUniqueName.
        /// </summary>
        public static readonly string UniqName = typeof(RegistrationDocumentPhantomForm).FullName;

        public FormContext Context
        {
            // Hidden is combined with Inplace, so the form sits among the inplace forms while its
            // Control is null.
            get { return FormContext.Hidden | FormContext.Inplace; }
        }

        public FormPriority Priority
        {
            get { return FormPriority.High; }
        }

        public IForm CreateInstance()
        {
            return new RegistrationDocumentPhantomForm();
        }

        public IFormInfo Clone()
        {
            return null;
        }

        public System.Drawing.Image Icon
        {
            get { return null; }
        }

        string IExtensionContextInfo.UniqueName
        {
            get { return UniqName; }
        }

        public string Name
        {
            get { return UniqName; }
        }

        public string Description
        {
            get { return string.Empty; }
        }

        public string[] CategoryNames
        {
            get { return new[] { "JalmeZo.Business logic.Document registration.Document" }; }
        }

        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return null;
        }

        public IActionInfo[] ActionInfos
        {
            get
            {
                // Returns a new empty array on each read.
                return new List<IActionInfo>().ToArray();
            }
        }
    }
}
