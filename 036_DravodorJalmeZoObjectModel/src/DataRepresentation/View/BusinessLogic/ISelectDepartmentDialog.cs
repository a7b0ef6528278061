using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.HierarchicalObjectChooser;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic
{
    /// <summary>
    /// Provides site for Application logic plugin, which want
    /// present resolved IUserContext to the user.
    /// </summary>
    public interface ISelectDepartmentDialog : IChooseObjectDialog
    {
        /// <summary>
        /// Gets or sets the selected department.
        /// </summary>
        /// <value>The selected department.</value>
        IObjectHolder SelectedDepartment { get; set; }
        /// <summary>
        /// Enables or disables the button.
        /// </summary>
        /// <value><c>true</c> if [enable button]; otherwise, <c>false</c>.</value>
        bool EnableButton { get; set; }
    }
}
