/*
 * Login name checks in two forms: Validate returns nothing, while IsValid returns a bool and an
 * error message through an out parameter.
 */
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.Resources;
using Dravodor.FUIS.Localization;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.LoginValidation
{
    internal interface ILoginValidator
    {
        void Validate( string login );
        bool IsValid( string login, out string errorMessage );
    }
}
