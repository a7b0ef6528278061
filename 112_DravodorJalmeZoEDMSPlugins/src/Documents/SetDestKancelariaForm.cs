/*
 * Shows a dialog for picking one department from an array supplied by the caller. An extra
 * "unspecified" entry is always listed first. Init must run before the form is shown, because the
 * Load handler fills the combo box from the stored array and preselected OID. Init rejects a null
 * session and a null or empty array. After closing, the caller reads SelectedDepartmentID, which
 * comes from the combo box rather than from the stored fields. In read-only mode the list and OK
 * are disabled, so the dialog only shows the current choice.
 */
using System;
using System.Windows.Forms;
using DS;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using OIDConverter = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

namespace Dravodor.JalmeZo.EDMS.Plugins.Documents
{
  /// <summary>
  /// Action helper form for move object acton.
  /// </summary>
  internal partial class SetDestKancelariaForm : Form
  {
    #region Fields

    /// <summary>
    /// Session object.
    /// </summary>
    private IJalmeZoSession _Session;

    /// <summary>
    /// Array departments.
    /// </summary>
    private DepartmentHolder[] _Departments;

    /// <summary>
    /// Selected department object oid.
    /// </summary>
    private OID _SelectedDepartmentID;

    /// <summary>
    /// Only read mode.
    /// </summary>
    private bool _ReadOnly;

    #endregion

    #region Constructor

    /// <summary>
    /// Constructor.
    /// </summary>
    public SetDestKancelariaForm()
      : base()
    {
      InitializeComponent();
    }

    #endregion

    #region Properties

    /// <summary>
    /// Selected department OID.
    /// </summary>
    public OID SelectedDepartmentID
    {
      // Returns Unspecified both when nothing is selected and when the placeholder entry is
      // chosen, because the placeholder's ID is Unspecified.
      get { DepartmentHolder selected = this._ComboBoxDepartments.SelectedItem as DepartmentHolder; return selected != null ? selected.ID : OIDConverter.Unspecified; }
    }
    
    #endregion
    
    #region Methods

    /// <summary>
    /// Initialize form.
    /// </summary>
    /// <param name="session">Session.</param>
    /// <param name="kancDepartments">Departments array.</param>
    /// <param name="selectedDepartmentID">Selected department OID.</param>
    /// <param name="readOnly">Only read mode.</param>
    public void Init(IJalmeZoSession session, DepartmentHolder[] kancDepartments, OID selectedDepartmentID, bool readOnly)
    {
      if (session == null)
        throw new ArgumentNullException("session");
      _Session = session;

      if (kancDepartments == null || kancDepartments.Length == 0)
        throw new ArgumentException("kancDepartments empty", "kancDepartments");
      _Departments = kancDepartments;

      _SelectedDepartmentID = selectedDepartmentID;

      _ReadOnly = readOnly;
    }

    #endregion

    #region Event Handling

    private void SetDestKancelariaForm_Load(object sender, System.EventArgs e)
    {
      // The placeholder gives the user a way to clear the department and stands in for an empty
      // preselection.
      DepartmentHolder unknownDep = new DepartmentHolder(OIDConverter.Unspecified, Resources.Unspecified);
      this._ComboBoxDepartments.Items.Add(unknownDep);

      DepartmentHolder selectedValue = null;
      foreach (DepartmentHolder dep in _Departments)
      {
        this._ComboBoxDepartments.Items.Add(dep);
        // If several departments share the preselected ID, the last one in the array becomes the
        // selection.
        if (_SelectedDepartmentID.IsEquals(dep.ID))
          selectedValue = dep;
      }

      // An empty or unspecified preselection picks the placeholder. A preselected ID found in no
      // department leaves selectedValue null, so nothing is selected and SelectedDepartmentID
      // returns Unspecified.
      if (_SelectedDepartmentID.IsEmptyOrUnspecified())
        _ComboBoxDepartments.SelectedItem = unknownDep;
      else
        _ComboBoxDepartments.SelectedItem = selectedValue;

      if (_ReadOnly)
      {
        _ComboBoxDepartments.Enabled = false;
        _ButtonOK.Enabled = false;
      }
    }

    #endregion
  }
}
