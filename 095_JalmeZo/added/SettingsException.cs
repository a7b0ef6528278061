// Written for this build: the exception a settings form throws when its input cannot be saved stands in no part.
// PasswordSettingsFormInfo.Save throws it (with the message it also shows in the form); SettingsController.Save
// catches it to show the posted form again instead of the error form.
using System;

namespace JalmeZo.Web.Settings
{
    public class SettingsException : Exception
    {
        public SettingsException(string message)
            : base(message)
        {
        }

        public SettingsException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
