/*
 * Dialog that lets the user pick one or more employees from the employee dictionary and hands back
 * their OIDs through SelectedEmployees. The caller must set Session before the form loads, because
 * the Load handler uses it to find the dictionary category and configure the picker control.
 * Closing with OK runs validation. Validation keeps the dialog open and shows an error icon until
 * at least one name resolves, and a later successful resolve clears the error.
 */
using System;
using System.Windows.Forms;
using FolderAttributes = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.HumanResources;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl;

namespace Dravodor.JalmeZo.EDMS.Plugins.Triggers
{
    public partial class SelectEmployeeForm : Form
    {
        public SelectEmployeeForm()
        {
            this.InitializeComponent();
            FontApplier.ApplyFont(this);
        }

        /// <summary>
        /// Null when nothing has been entered. Otherwise it is the control's value cast to an OID
        /// array, which can still be empty.
        /// </summary>
        public DS.OID[] SelectedEmployees
        {
            get
            {
                if (this._EmployeesControl.Value == null)
                {
                    return null;
                }
                return ((DS.OID[])this._EmployeesControl.Value);
            }
        }

        public IJalmeZoSession Session
        {
            get;
            set;
        }

        private void SelectEmployeeForm_Load(System.Object sender, System.EventArgs e)
        {
            // Takes the first match for the employee dictionary category. The picker is bound to
            // that category's Documents attribute and browses the dictionary through its Documents
            // contents and Folders hierarchy.
            ICategoryDescriptionHolder categ = Session.CategoriesManager.FindCategories(new string[] { "JalmeZo.Business logic.Employee dictionary" })[0];
            if (categ == null)
            {
                throw new ApplicationException("Employee dictionary not exists");
            }
            IAttributeDescriptionHolder attr = categ[FolderAttributes.Documents.Tag];
            this._EmployeesControl.DictionaryOID = UserDictionary.OID;
            this._EmployeesControl.Attribute = attr;
            this._EmployeesControl.DictionaryContainerContents = FolderAttributes.Documents.Tag;
            this._EmployeesControl.DictionaryContainerHierarchy = FolderAttributes.Folders.Tag;
            this._EmployeesControl.UseObjectModelForm = true;
            this._EmployeesControl.OnResolveStateChanged += this._EmployeesControl_OnResolveStateChanged;
        }

        private void _EmployeesControl_OnResolveStateChanged(object sender, System.EventArgs e)
        {
            // Clears the error only once a value exists and is fully resolved, so a half-typed
            // entry keeps the warning.
            if (this._EmployeesControl.Value != null && this._EmployeesControl.ResolveState == ResolveState.Resolved)
            {
                this._ErrorProvider.SetError(this._EmployeesControl, null);
            }
        }

        private bool _Validate()
        {
            bool result = true;
            string _message = Resource.SelectEmployees;
            this._ErrorProvider.SetError(this._EmployeesControl, null);
            // Short-circuiting means ResolveNames runs only when a value is present. An unresolved
            // name and an empty selection both fail.
            if ((this._EmployeesControl.Value == null) || (!this._EmployeesControl.ResolveNames()))
            {
                result = false;
            }
            else if (this.SelectedEmployees.Length == 0)
            {
                result = false;
            }
            if (!result)
            {
                this._ErrorProvider.SetError(this._EmployeesControl, _message);
                this._ErrorProvider.SetIconPadding(this._EmployeesControl, -65);
            }
            return result;
        }

        private void SelectEmployeeForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancel and other ways of closing skip validation. Only an OK close can be held open
            // by setting e.Cancel.
            if (this.DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                bool cancel = !this._Validate();
                e.Cancel = cancel;
            }
        }
    }
}
