using Dravodor.JalmeZo.ApplicationServer;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RecurrentTasks
{
    /// <summary>
    /// Reminders feature licensing check; callers gate reminder functionality on CheckLicense.
    /// </summary>
    public static class Licensing
    {
        public const string LICENSE_KEY = "EDMS_Reminders";

        /// <summary>
        /// Проверяет наличие лицензии на модуль Напоминания.
        /// </summary>
        /// <param name="session">Используемая сессия.</param>
        /// <returns>Возвращает значение True, если лицензия есть. Значение False - в противном случае.</returns>
        public static bool CheckLicense(ISession session)
        {
            // The license value is read as text; a missing or empty value means not licensed.
            string value = session.LicensingManager.GetLicenseUserValue(LICENSE_KEY);
            bool result = false;
            if (!string.IsNullOrEmpty(value))
            {
                // Only text that bool.TryParse accepts as true grants the license; anything
                // unparsable leaves result false.
                bool.TryParse(value, out result);
            }
            return result;
        }
    }
}
