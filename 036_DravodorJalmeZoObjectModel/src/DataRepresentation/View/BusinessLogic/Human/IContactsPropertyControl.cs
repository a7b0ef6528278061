using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using DS;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Human
{
    /// <summary>
    /// Provides base communication between the JalmeZoAddressSystem,
    /// and the control with contacts properties.
    /// </summary>
    public interface IContactsPropertyControl
    {
        /// <summary>
        /// Gets the work phone text box.
        /// </summary>
        /// <value>The work phone.</value>
        TextBox WorkPhoneTextBox { get; }
    }
}
