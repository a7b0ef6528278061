using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentForm
{
    /// <summary>
    /// In-place form that wraps a department control for picking users and departments.
    /// </summary>
    public interface IUserDepartmentInplaceForm
    {
        bool DepartamentSelect
        {
            get; set;
        }

        /// <summary>
        /// Gives direct access to the inner control for finer settings.
        /// </summary>
        IDepartmentControl ActorsControl
        {
            get;
        }

        bool ShowAddressBooks
        {
            // Write-only: the setting passes through to the inner control.
            set;
        }

        /// <summary>
        /// Нужно ли пользователю дополнительно выбирать что-то кроме реальных пользователей в адресной книге
        /// </summary>
        bool AllowExtendedExecutorSelection
        {
            get; set;
        }

        /// <summary>
        /// Нужно ли пользователю дополнительно выбирать начальников в адресной книге
        /// </summary>
        bool AllowDepartmentHeadSelection
        {
            get; set;
        }
    }
}
