namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.LoginValidation
{
    using System;
    using System.Text;

    /// <summary> Validates supported rules of login name </summary>
    internal class LoginValidator : ILoginValidator
    {
        #region .  .  .  .  .  .  .  .  .  .  .  .  .  .  .  public ILoginValidator

        /// <summary> <see cref="ILoginValidator.Validate"/> </summary>
        public void Validate(string login)
        {
            string errorMessage;
            if (this.IsValid(login, out errorMessage))
                return;

            throw new ApplicationException(errorMessage);
        }


        /// <summary> <see cref="ILoginValidator.IsValid"/> </summary>
        public bool IsValid(string login, out string errorMessage)
        {
            // errorMessage stays null whenever the login is valid.
            errorMessage = null;

            // Null, empty and whitespace-only logins are all rejected with the same message.
            if (String.IsNullOrWhiteSpace(login))
            {
                errorMessage = ResourceInternal.LoginEmptyNotAllowed;
                return false;
            }

            // Any occurrence of '=' or ';' anywhere in the login makes it invalid.
            if (login.IndexOfAny(FORBIDDEN_CHARS) >= 0)
            {
                errorMessage = String.Format(ResourceInternal.LoginHasOneOfForbiddenChars, login, FORBIDDEN_CHARS_FOR_MESSAGE);
                return false;
            }

            return true;
        }


        #endregion .  .  .  .  .  .  .  .  .  .  .  .  .  .  . public ILoginValidator


        #region .  .  .  .  .  .  .  .  .  .  .  .  .  .  .  FORBITTED_CHARS

        /// <summary> Contains forbidden chars for user name or login  </summary>
        public static readonly char[] FORBIDDEN_CHARS = new char[] { '=', ';' };


        /// <summary> Contains forbidden chars for user name or login, formatted for including in error message. </summary>
        public static string FORBIDDEN_CHARS_FOR_MESSAGE;


        /// <summary> static constructor					</summary>
        static LoginValidator()
        {
            // Builds the forbidden-character list once for error messages, for example "'=',';'"
            // from the two current characters.
            StringBuilder builder = new StringBuilder();

            foreach (char c in LoginValidator.FORBIDDEN_CHARS)
            {
                if (builder.Length > 0)
                    builder.Append(',');

                builder.Append(String.Format("'{0}'", c));
            }

            LoginValidator.FORBIDDEN_CHARS_FOR_MESSAGE = builder.ToString();
        }


        #endregion .  .  .  .  .  .  .  .  .  .  .  .  .  .  .  FORBITTED_CHARS

    } // class LoginValidator
}
