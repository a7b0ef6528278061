using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.PhysicalPerson.Plugin
{
    /// <summary>
    /// Creates instance of PhysicalPersonSettings, to be displayed in card
    /// </summary>    
    public class PhysicalPersonSettingsInfo : IFormInfo
    {
        /// <summary>
        /// Identifier returned through IExtensionContextInfo.UniqueName; changing it gives the form
        /// a different registration identity.
        /// </summary>
        private static string _UniqueName = "{AFAD24CD-82BC-4c3e-B390-B4B9796AA51D}";
        #region IFormInfoOverride Members

        /// <summary>
        /// Gets form context
        /// </summary>
        public FormContext Context
        {
            get { return FormContext.Inplace; }
        }

        /// <summary>
        /// Gets form priority
        /// </summary>
        public FormPriority Priority
        {
            get { return FormPriority.Normal; }
        }

        /// <summary>
        /// Creates new instance of the form
        /// </summary>
        /// <returns></returns>
        public IForm CreateInstance()
        {
            // A new settings form is created on every call.
            return new PhysicalPersonSettings();
        }

        #endregion

        #region IFormInfo Members

        public IFormInfo Clone()
        {
            // Clone returns null, so no copy of this registration is produced.
            return null;
        }

        /// <summary>
        /// Gets form icon
        /// </summary>
        public System.Drawing.Image Icon
        {
            get
            {
                // No icon is supplied; the form is shown without an image.
                return null;
            }
        }

        /// <summary>
        /// The card form offers the actions of the properties control it extends.
        /// </summary>
        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.IActionInfo[] ActionInfos
        {
            get { return Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BasePropertiesControlActions.ActionInfos; }
        }

        #endregion

        #region IExtensionContextInfo Members

        string IExtensionContextInfo.UniqueName
        {
            get { return _UniqueName; }
        }

        /// <summary>
        /// Gets for a short description
        /// </summary>
        public string Description
        {
            get { return Resources.PhysicalPersonSettingsFormDescription; }
        }

        /// <summary>
        /// Gets names of categories, which support this form
        /// </summary>
        public string[] CategoryNames
        {
            // The settings form is offered only for the subsystem's folder category, not for
            // person records; the name must match the schema exactly.
            get { return new string[] { "JalmeZo.Business logic.Physical person subsystem.Folder" }; }
        }

        /// <summary>
        /// Gets names of category attributes, which support this form
        /// </summary>
        public string[] GetCategoryAttributeNames(string categoryName)
        {
            // Null means no attribute names are supplied for any category.
            return null;
        }

        /// <summary>
        /// Gets form title
        /// </summary>
        string IExtensionContextInfo.Name
        {
            get { return Resources.FormTitleSettingsPP; }
        }

        #endregion
    }
}
