/*
 * Supplies the plugin framework with a form override: for objects in the
 * "Dravodor.Document.Kontragent" category it offers CorrespondentForm as an inplace form instead
 * of the standard document card inplace form, at normal priority. The framework reads these
 * properties to match the override, and each CreateInstance call returns a new CorrespondentForm.
 */
using System.Collections.Generic;
using System.Drawing;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard;

namespace Dravodor.JalmeZo.EDMS.Contacts.Plugin
{
    /// <summary>
    /// Registers CorrespondentForm in place of the standard document card inplace form, for objects
    /// of the "Dravodor.Document.Kontragent" category only.
    /// </summary>
    public class CorrespondentFormInfo : IFormInfoOverride
    {
        public string[] OverridenFromsUniqueNames
        {
            get { return new string[] { DocumentCardInplaceForm.UniqueName }; }
        }

        public FormContext Context
        {
            get { return FormContext.Inplace; }
        }

        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.FormPriority Priority
        {
            get { return Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.FormPriority.Normal; }
        }

        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IForm CreateInstance()
        {
            return new CorrespondentForm();
        }

		public IFormInfo Clone() {
            // IFormInfo без состояния.
            return null;
		}

        public System.Drawing.Image Icon
        {
            get { return null; }
        }

        public string UniqueName
        {
            get { return CorrespondentForm.UniqueName; }
        }

        public string Name
        {
            get { return Resource.CorrespondentFormName; }
        }

        public string Description
        {
            // Name and Description return the same resource string.
            get { return Resource.CorrespondentFormName; }
        }

        public string[] CategoryNames
        {
            get { return new string[] { "Dravodor.Document.Kontragent" }; }
        }

        public string[] GetCategoryAttributeNames(string categoryName)
        {
            // Returns null for every category name, so this override lists no attribute names.
            return null;
        }

        public IActionInfo[] ActionInfos
        {
            get
            { 
                List<IActionInfo> ls = new List<IActionInfo>();
                // The command set is exactly the standard document card inplace actions, copied
                // into a new array on every read, so this override adds no commands of its own.
                ls.AddRange(DocumentCardInplaceFormActions.ActionInfos);

                return ls.ToArray();
            }
        }
    }
}
