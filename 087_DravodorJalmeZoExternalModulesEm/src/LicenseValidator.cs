/*
 * Blocks session creation by throwing an ApplicationException with the localized license-violation
 * text when the license has no user value for "NotificationsRouting".
 */
using System;
using Dravodor.JalmeZo.ApplicationServer;

namespace Dravodor.JalmeZo.ExternalModules.EmailNotifications
{
    internal class LicenseValidator
    {
        /// <summary>
        /// Проверяет наличие лицензии
        /// </summary>
        internal static void Validate(ISession session)
        {
            if (session.LicensingManager.GetLicenseUserValue("NotificationsRouting") == null)
            {
                throw new ApplicationException(Resources.LicenseViolation);
            }
        }
    }
}
