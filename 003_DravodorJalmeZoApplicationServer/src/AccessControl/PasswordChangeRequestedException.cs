/*
 * Exception that hands the catcher an IPasswordChanger along with the message. Only the
 * two-argument constructor sets it, and the internal setter limits later changes to this assembly.
 */
using System;
using System.Runtime.Serialization;

namespace Dravodor.JalmeZo.ApplicationServer.AccessControl
{
    [Serializable]
    public class PasswordChangeRequestedException : JalmeZoException
    {
        public PasswordChangeRequestedException(string message, IPasswordChanger passwordChanger) : base(message)
        {
            PasswordChanger = passwordChanger;
        }

        public IPasswordChanger PasswordChanger { get; internal set; }

        /// <summary>
        /// Restores only what the base reads, so PasswordChanger is left null.
        /// </summary>
        public PasswordChangeRequestedException(SerializationInfo info, StreamingContext context) : base(info, context) { }
        public PasswordChangeRequestedException(string message) : base(message) { }
        public PasswordChangeRequestedException(string format, params object[] values) : base(string.Format(format, values)) { }
    }
}
