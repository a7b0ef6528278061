/*
 * Shows a dialog for choosing an employee other than the acting user. The caller must set Session
 * before showing it, because the Load handler reads the session to set up the employee picker.
 * Closing with OK runs the validation and cancels the close while it fails. After an OK close the
 * caller reads SelectedEmployee.
 */
using System;

using System.Windows.Forms;
using DS;

namespace Dravodor.JalmeZo.EDMS.Plugins.Documents
{
  /// <summary>
  /// Form with select employee control.
  /// </summary>
  public partial class ChangeOwnerForm : Form
  {
    public ChangeOwnerForm()
    {
      this.InitializeComponent();
      Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.FontApplier.ApplyFont(this);
    }

    /// <summary>
    /// OID of selected employee.
    /// </summary>
    public OID SelectedEmployee
    {
      // Read this only after an OK close. Validation then guarantees the value is resolved and is
      // not the acting user.
      get { return (OID)_EmployeeControl.Value; }
    }

    public Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession Session
    { 
      set; 
      get; 
    }

    private void SelectEmployeeForm_Load(object sender, EventArgs e)
    {
      // A negative padding draws the error icon over the picker's own area instead of outside its
      // right edge.
      _ErrorProvider.SetIconPadding(_EmployeeControl, -65);
      
      // Only the first match for the category name is used. A null entry there stops loading with
      // an exception.
      Dravodor.JalmeZo.ObjectModel.Data.ICategoryDescriptionHolder employeeCategory = this.Session.CategoriesManager.FindCategories(new string[] { "JalmeZo.Business logic.Employee dictionary" })[0];
      if (employeeCategory == null)
        throw new ApplicationException("Employee dictionary not exists");

      Dravodor.JalmeZo.ObjectModel.Data.IAttributeDescriptionHolder attributeDescrHolder = employeeCategory[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Documents.Tag];

      _EmployeeControl.DictionaryOID = Dravodor.JalmeZo.ExternalModules.BusinessLogic.HumanResources.UserDictionary.OID;
      _EmployeeControl.Attribute = attributeDescrHolder;
      _EmployeeControl.DictionaryContainerContents = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Documents.Tag;
      _EmployeeControl.DictionaryContainerHierarchy = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Folders.Tag;
      _EmployeeControl.UseObjectModelForm = true;

      // Hides the acting user from the picker's list. _Validate still rejects that user in case
      // the value is entered another way.
      this._EmployeeControl.HiddenContentsItemOIDs = new OID[] { this.Session.ActAsUserOID };
    }

    private bool _Validate()
    {
      // Clears the old error first, so a corrected value does not keep showing a stale icon.
      _ErrorProvider.SetError(_EmployeeControl, null);
      // Empty input fails here, and so does input the picker cannot resolve to a dictionary
      // object.
      if ((_EmployeeControl.Value == null) || (!_EmployeeControl.ResolveValue()))
      {
        _ErrorProvider.SetError(_EmployeeControl, Resource.SelectEmployee);
        return false;
      }

      if (OIDExtensions.IsEquals(this.Session.ActAsUserOID, (OID)_EmployeeControl.Value))
      {
        _ErrorProvider.SetError(this._EmployeeControl, Resources.TransferError);
        return false;
      }

      return true;
    }

    private void SelectEmployeeForm_FormClosing(object sender, FormClosingEventArgs e)
    {
      // Only OK closings are checked; Cancel and the close box always close. Setting e.Cancel
      // keeps the dialog open with the error shown.
      if (DialogResult == DialogResult.OK)
      {
        e.Cancel = !this._Validate();
      }
    }
  }
}
