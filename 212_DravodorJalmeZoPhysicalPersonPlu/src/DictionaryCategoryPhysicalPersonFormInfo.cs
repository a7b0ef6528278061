using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

namespace Dravodor.JalmeZo.PhysicalPerson.Plugin
{
    /// <summary>
    /// Creates instance of PhysicalPerson, to be displayed in card
    /// </summary>    
    public class DictionaryCategoryPhysicalPersonFormInfo : IFormInfoOverride
    {
        /// <summary>
        /// Identifier returned through IExtensionContextInfo.UniqueName; changing it gives the form
        /// a different registration identity.
        /// </summary>
        private static string _UniqueName = "{89907E77-6C09-429f-A584-7EFBB39D045B}";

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
            // A new form object is created on every call; instances are not reused.
            return new DictionaryCategoryPhysicalPerson();
        }

        #endregion

        #region IFormInfo Members

        public IFormInfo Clone()
        {
            // Clone returns null rather than a copy, so callers must not expect a duplicate
            // registration.
            return null;
        }

        /// <summary>
        /// Gets form icon
        /// </summary>
        public System.Drawing.Image Icon
        {
            get
            {
                return Resources.note.ToBitmap();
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
            get { return Resources.DictionaryCategoryPhysicalPersonFormDescription; }
        }

        /// <summary>
        /// Gets names of categories, which support this form
        /// </summary>
        public string[] CategoryNames
        {
            get {
                // The form is offered only for records of this exact category name; the string
                // must match the schema category name exactly.
                string[] catName = { "JalmeZo.Business logic.Physical person subsystem.Category physical person" };
                return catName;
            }
        }

        /// <summary>
        /// Gets names of category attributes, which support this form
        /// </summary>
        public string[] GetCategoryAttributeNames(string categoryName)
        {
            // Null means no attribute list is supplied for any category.
            return null;
        }

        /// <summary>
        /// Gets form title
        /// </summary>
        string IExtensionContextInfo.Name
        {
            get { return Resources.RecordDictionaryCategoryPhisicalPerson; }
        }

        /// <summary>
        /// Gets names of inplace forms, which this one is overriding
        /// </summary>
        public string[] OverridenFromsUniqueNames
        {
            // Registers this form as the override of the standard in-place document card form.
            get { return new string[] { DocumentCardInplaceForm.UniqueName }; }
        }

        #endregion
    }
}
