/*
 * Describes PhisicalPersonsRequestForm to the forms plugin host. The form runs without an open
 * document at normal priority, and each CreateInstance call returns a new form. Identity comes
 * from the form's full type name, and one resource string serves as both name and description.
 */
using System.Drawing;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;

namespace Dravodor.JalmeZo.EDMS.Reporting.PhisicalPersonsRequest
{
    public class PhisicalPersonsRequestInfo : IFormInfo
    {
        public FormContext Context { get { return FormContext.NoDocument; } }
        
        public FormPriority Priority { get { return FormPriority.Normal; } }

        public IForm CreateInstance()
        {
            return new PhisicalPersonsRequestForm();
        }

        public IFormInfo Clone()
        {
            return null;
        }

        public Image Icon
        {
            get { return null; }
        }

        public string UniqueName
        {
            get { return typeof(PhisicalPersonsRequestForm).FullName; }
        }

        public string Name
        {
            get { return Resource.PhisicalPersonsRequestForm_Text; }
        }

        public string Description
        {
            get { return Resource.PhisicalPersonsRequestForm_Text; }
        }

        public string [] CategoryNames
        {
            get 
            { 
                // The category is a literal string, not a schema constant. It must stay
                // character-for-character equal to the category name it refers to.
                return new string[] { "JalmeZo.EDMS.Reporting.Phisical persons requests" };
            }
        }

        public string[] GetCategoryAttributeNames(string categoryName)
        {
            return null;
        }
    }
}
