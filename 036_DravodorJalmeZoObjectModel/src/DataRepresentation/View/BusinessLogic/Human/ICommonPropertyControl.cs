using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using DS;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Human
{
    /// <summary>
    /// Provides base communication between the JalmeZoAddressSystem,
    /// and the control with common property control.
    /// </summary>
    public interface ICommonPropertyControl
    {
        /// <summary>
        /// Return control which represents the ICommonPropertyControl interface
        /// </summary>
        Control Control { get; }

        /// <summary>
        /// Gets the first name text box.
        /// </summary>
        /// <value>The first name.</value>
        TextBox FirstNameTextBox { get; }
        /// <summary>
        /// Gets the last name text box.
        /// </summary>
        /// <value>The last name.</value>
        TextBox LastNameTextBox { get; }
    }
}
