/*
 * Password check returning success, with an error message on failure.
 */
namespace Dravodor.JalmeZo.Client.LockUI
{
    interface IPasswordValidator
    {
        bool Validate(string password, out string errorMessage);
    }
}
