// Not in the first commit: DocumentControl and DocumentFormOutgoing show this warning (SetExpireDate) when the organization's
// licence ends within Expiration.EXPIRE_WARNING_DAYS; no part holds it. Written from those callers, with the plug-in's
// LicenseExpire string.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BrimeTro.Express.Plugin
{
    /// <summary>
    /// A highlighted line that tells when the organization's licence expires.
    /// </summary>
    public class LicenseExpiredControl : UserControl
    {
        private Label _LabelExpire;

        public LicenseExpiredControl()
        {
            _LabelExpire = new Label() { Dock = DockStyle.Fill, BackColor = Color.LightYellow, ForeColor = Color.DarkRed,
                TextAlign = ContentAlignment.MiddleLeft, AutoEllipsis = true, Name = "_LabelExpire" };
            Controls.Add(_LabelExpire);
            Size = new Size(400, 24);
            Name = "LicenseExpiredControl";
        }

        public DateTime ExpireDate { get; private set; }

        public void SetExpireDate(DateTime expireDate)
        {
            ExpireDate = expireDate;
            _LabelExpire.Text = string.Format(Resource.LicenseExpire, expireDate);
        }
    }
}
