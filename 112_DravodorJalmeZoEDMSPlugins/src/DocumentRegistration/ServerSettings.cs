/*
 * Reads two registration settings once, when constructed, by fetching both properties of the
 * settings object in a single GetProperties call through the session's object data manager. Each
 * value lands in a backing field that the public properties read and write. Setting a property
 * changes only this instance's copy, and nothing here writes it back to the server.
 */
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Settings;

namespace Dravodor.JalmeZo.EDMS.Plugins.DocumentRegistration
{
    /// <summary>
    /// Настройки сервера приложений на основные операции в модуле
    /// "Регистрация"
    /// </summary>
    public class ServerSettings
    {
        /// <summary>
        /// Загружает настройки сервера
        /// </summary>
        /// <param name="session">Сессия клиентского приложения</param>
        public ServerSettings(IJalmeZoSession session)
        {
            IObjectDataManager objectDataManager =
                session.ObjectDataManager;

            // The results are read by position, so index 0 and index 1 follow the order of the
            // tags in this array; reordering the tags means changing both checks below.
            DS.ObjectProperty[] properties =
                objectDataManager.GetProperties(
                Settings.Objects.OID,
                new DS.TPropertyTag[] {
                Registration.Attributes.AllowRegistrationWithSameNumber,
                Registration.Attributes.DontCheckRegistrationNumber });

            // Any value type other than VT_BOOL is ignored, leaving the field at its default of
            // false.
            if (properties[0].Value.Discriminator == (uint)DS.TPropertyType.VT_BOOL)
                _AllowRegistrationWithSameNumber = properties[0].Value.GetbVal();

            if (properties[1].Value.Discriminator == (uint)DS.TPropertyType.VT_BOOL)
                _DontCheckRegistrationNumber = properties[1].Value.GetbVal();
        }

        /// <summary>
        /// Разрешить регистрации с одинаковыми номерами
        /// </summary>
        public bool AllowRegistrationWithSameNumber
        {
            get { return _AllowRegistrationWithSameNumber; }
            set { _AllowRegistrationWithSameNumber = value; }
        }
        bool _AllowRegistrationWithSameNumber;

        /// <summary>
        /// Отключить контроль уникальности номеров документов
        /// </summary>
        public bool DontCheckRegistrationNumber
        {
            get { return _DontCheckRegistrationNumber; }
            set { _DontCheckRegistrationNumber = value; }
        }
        /// <summary>
        /// Stays false unless the constructor read a boolean for it.
        /// </summary>
        bool _DontCheckRegistrationNumber;
    }
}
