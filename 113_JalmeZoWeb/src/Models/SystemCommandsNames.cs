/*
 * Names the close-window system command and derives a form unique name from this type's full name.
 */
namespace JalmeZo.Web.Models
{
    public class SystemCommandsNames
    {
        public const string CloseWindow = "CloseWindow";

        public SystemCommandsNames()
        {
        }

        public static string FormUniqueName = typeof(SystemCommandsNames).FullName;
    }
}
