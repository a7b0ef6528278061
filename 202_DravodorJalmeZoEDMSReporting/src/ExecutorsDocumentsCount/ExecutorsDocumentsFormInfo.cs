/*
 * Describes ExecutorsDocumentsForm to the plugin form host. The form applies in the object view
 * context at normal priority to objects of the ExecutorsDocumentsCount reporting category. It uses
 * the same resource text as name and description and identifies itself by the form type's full
 * name. CreateInstance returns a new form on every call.
 */
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.EDMS.Reporting.ExecutorsDocumentsCount;
using System.Drawing;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Reporting;


namespace Dravodor.JalmeZo.EDMS.Reporting.ExecutorsDocumentsCount
{
    public class ExecutorsDocumentsFormInfo : IFormInfo
    {

        #region Члены IFormInfo

        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.FormContext Context
        {
            get { return Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.FormContext.ObjectView; }
        }

        #endregion

        #region Члены IExtensionInfo

        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.FormPriority Priority
        {
            get { return Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.FormPriority.Normal; }
        }
        #endregion

        #region Члены IExtensionFactory

        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IForm CreateInstance()
        {
            return new ExecutorsDocumentsForm();
        }

        #endregion

        #region Члены IExtensionInfo

        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IFormInfo Clone()
        {
            return null;
        }

        #endregion

        #region Члены IExtensionContextInfo

        public Image Icon
        {
            // No icon is supplied.
            get { return null; }
        }

        public string UniqueName
        {
            // Using the full type name keeps the identifier in step with the form class if it is
            // renamed or moved.
            get { return typeof(ExecutorsDocumentsForm).FullName; }
        }


        public string Name
        {
            get { return Resources.ExecutorsDocumentsForm_Text; }
        }

        public string Description
        {
            get { return Resources.ExecutorsDocumentsForm_Text; }
        }
        #endregion

        public string[] CategoryNames
        {
            // A new one-element array is returned on each read, so callers never share or alter
            // one instance.
            get { return new string[] { Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Reporting.ExecutorsDocumentsCount.Category.Name }; }
        }

        public string[] GetCategoryAttributeNames(string categoryName)
        {
            // Returns null for every category name, giving no attribute names.
            return null;
        }
    }
}
