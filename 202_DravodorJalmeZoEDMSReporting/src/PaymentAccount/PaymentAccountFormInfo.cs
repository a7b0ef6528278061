/*
 * Describes PaymentAccountForm to the plugin form host. The form applies in the object view
 * context at normal priority and reuses the form's own UniqueName. It has the same resource text
 * for name and description, and CreateInstance creates a new form on each call.
 */
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.EDMS.Reporting.PaymentAccount;
using System.Drawing;


namespace Dravodor.JalmeZo.EDMS.Reporting.PaymentAccount
{
    public class PaymentAccountFormInfo : IFormInfo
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
            return new PaymentAccountForm();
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
            // Taken from PaymentAccountForm, so the identifier is defined in one place.
            get { return PaymentAccountForm.UniqueName; }
        }

        public string Name
        {
            get {
                return Resource.PaymentAccountForm_Text; }
        }

        public string Description
        {
            get
            {
                return Resource.PaymentAccountForm_Text;
            }
        }
        #endregion

        public string[] CategoryNames
        {
            // The category is matched by a literal name rather than a schema constant, so this
            // text has to match the category's registered name exactly.
            get { return new string[] { "JalmeZo.EDMS.Reporting.Payment account report" }; ; }
        }

        public string[] GetCategoryAttributeNames(string categoryName)
        {
            // Returns null whatever category name is passed.
            return null;
        }

    }
}
