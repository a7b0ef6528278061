using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using DS;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Employee
{
    /// <summary>
    /// Provides base communication between the JalmeZoAddressSystem,
    /// and the control with employee properties.
    /// </summary>
    public interface IEmployeePropertiesControl
    {
        /// <summary>
        /// Gets the department text box.
        /// </summary>
        TextBox DepartmentTextBox { get; }
        /// <summary>
        /// Gets the job position combo box.
        /// </summary>
        ComboBox JobPositionComboBox { get; }
        /// <summary>
        /// Gets the organization text box.
        /// </summary>
        TextBox OrganizationTextBox { get; }
        /// <summary>
        /// Gets the room text box.
        /// </summary>
        TextBox RoomTextBox { get; }
        /// <summary>
        /// Gets or sets the department OID.
        /// </summary>
        /// <value>The department OID.</value>
        OID DepartmentOID { get; set; }
    }
}
