using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using DS;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Department
{
    /// <summary>
    /// Provides base communication between the JalmeZoAddressSystem,
    /// and the control with department properties.
    /// </summary>
    public interface IDepartmentPropertyControl
    {
        /// <summary>
        /// Return department display name (NameWithinContext).
        /// </summary>
        TextBox DisplayNameTextBox { get; }
    }

}
