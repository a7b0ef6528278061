/*
 * Registers the form for processing legal persons under the category
 * "JalmeZo.EDMS.Reporting.Tratement legal persons". It opens in a non-modal window with normal
 * priority, and CreateInstance returns a new TratmentLegalPersonsForm each time. UniqueName reuses
 * the form's own static UniqueName, so the registration and the form share one value. Name and
 * Description come from resources.
 */
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.EDMS.Reporting.TratmentLegalPersons
{
	public class TratmentLegalPersonsFormInfo : IFormInfo
    {
        #region IFormInfo Members

        public FormContext Context
        {
            get { return FormContext.NonModalWindow; }
        }

        public FormPriority Priority
        {
            get { return FormPriority.Normal; }
        }

        public IForm CreateInstance()
        {
            return new TratmentLegalPersonsForm();
        }

        public IFormInfo Clone()
        {
            // Clone returns null rather than a copy.
            return null;
        }

        public  System.Drawing.Image Icon
        {
            // Unlike the other form descriptors here, no icon image is supplied; the getter
            // returns null.
            get { return null; }
        }

        #endregion

        #region IExtensionContextInfo Members

        public string UniqueName
        {
            // Taken from the form class, so changing that field also changes this registration's
            // identity.
            get { return TratmentLegalPersonsForm.UniqueName; }
        }

        public string Name
        {
            get { return Resource.TratmentLegalPersonsFormOptions_Name; }
		}

        public string Description
        {
            get { return Resource.TratmentLegalPersonsForm_Description; }
        }

        public string[] CategoryNames
        {
            get
            {
                return new string[] { 
                                      "JalmeZo.EDMS.Reporting.Tratement legal persons",
                                    };
            }
        }

        public string[] GetCategoryAttributeNames(string categoryName)
        {
            // Returns null for any category name, so no category attributes are declared.
            return null;
        }

        #endregion


    }
}
