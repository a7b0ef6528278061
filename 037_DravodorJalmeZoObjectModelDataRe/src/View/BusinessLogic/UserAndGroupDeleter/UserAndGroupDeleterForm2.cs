/*
 * Registers the backslash-separated form path ending in Employees under the user delete method,
 * then runs the base completion logic; registration comes before the base call, and UniqName holds
 * a fixed identifier string.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserAndGroupDeleter
{
using System;
using global::System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;


    class UserAndGroupDeleterForm2 : Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.UserAndGroupDeleter.UserAndGroupDeleterForm
    {
        public static string UniqName = "{CF8963B6-CBD8-4dbf-8E05-14831EDE26EC}";

        public override void InstallInContainerComplete(IInplaceFormView inplaceFormView)
        {
            RegisterForm(@"JalmeZo.System.Object.ObjectContainerInplaceForm\JalmeZo.Business logic.Employee dictionary\Employees", DeleteMethod.User);

            base.InstallInContainerComplete(inplaceFormView);
        }
    }
}
