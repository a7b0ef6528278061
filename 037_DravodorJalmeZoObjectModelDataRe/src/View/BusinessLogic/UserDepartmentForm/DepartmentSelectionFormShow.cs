// No part defined this class; written from its callers (112 route, resolution, signature, control and approver
// pickers, 080 discussion recipients), which hook it to OnBeforeSelectionFormShow of a user picker, and from the
// same handler written out in DepartmentPropertyControl (department head) and 112 TasksSettingsControl.
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentForm
{
    using System;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectBrowser;

    /// <summary>
    /// Handler for the moment a user selection form is about to be shown: it narrows the employee
    /// dictionary's department form to single users.
    /// </summary>
    public static class DepartmentSelectionFormShow
    {
        /// <summary>
        /// The sender is the selection window (a window form or a browser). If it holds no
        /// user-department form, nothing is changed; otherwise departments, address books and
        /// distribution lists are switched off so that only users can be picked.
        /// </summary>
        public static void BeforeSelectionFormShowHelper(object sender, EventArgs e)
        {
            IInplaceFormCollectionContainer container = null;
            DefaultWindowForm defWindowForm = sender as DefaultWindowForm;

            if (defWindowForm != null)
            {
                container = defWindowForm.InplaceFormCollectionContainer;
            }
            else
            {
                BrowserForm browser = sender as BrowserForm;

                if (browser != null)
                {
                    container = browser.CurrentViewForm;
                }
            }

            if (container == null)
            {
                return;
            }

            IInplaceFormView formView = container.GetFormView(UserDepartmentInplaceForm.UniqueName);

            if (formView == null)
            {
                return;
            }

            IUserDepartmentInplaceForm userDepartmentForm = formView.InplaceForm as IUserDepartmentInplaceForm;

            if (userDepartmentForm == null)
            {
                return;
            }

            userDepartmentForm.DepartamentSelect = false;
            userDepartmentForm.ActorsControl.ShowRoutingAddressBooks = false;
            userDepartmentForm.ActorsControl.DistributionListsVisiblity = false;
            userDepartmentForm.ActorsControl.ShowAddressBooks = false;
            userDepartmentForm.ActorsControl.DepartamentSelect = false;
        }
    }
}
