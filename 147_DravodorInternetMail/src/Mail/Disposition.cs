using System;

namespace Dravodor.InternetMail.Mail
{
    /// <summary>
    /// The Disposition field of a message disposition notification (RFC 3798), e.g.
    /// "manual-action/MDN-sent-manually; displayed".
    /// </summary>
    [Serializable]
    public class Disposition
    {
        public ActionModeEnum ActionMode { get; set; }

        public ActionModeEnum SendingMode { get; set; }

        public DispositionTypeEnum DispositionType { get; set; }

        internal static Disposition Parse(string value)
        {
            var disposition = new Disposition();
            string[] parts = (value ?? string.Empty).Split(';');
            string[] modes = parts[0].Split('/');
            disposition.ActionMode = modes[0].Trim().StartsWith("manual", StringComparison.OrdinalIgnoreCase) ? ActionModeEnum.Manual : ActionModeEnum.Automatic;
            disposition.SendingMode = modes.Length > 1 && modes[1].Trim().EndsWith("manually", StringComparison.OrdinalIgnoreCase) ? ActionModeEnum.Manual : ActionModeEnum.Automatic;
            DispositionTypeEnum type;
            if (parts.Length > 1 && Enum.TryParse(parts[1].Split('/')[0].Trim(), true, out type))
            {
                disposition.DispositionType = type;
            }
            return disposition;
        }

        public override string ToString()
        {
            return (ActionMode == ActionModeEnum.Manual ? "manual-action" : "automatic-action")
                + (SendingMode == ActionModeEnum.Manual ? "/MDN-sent-manually" : "/MDN-sent-automatically")
                + "; " + DispositionType.ToString().ToLowerInvariant();
        }
    }
}
