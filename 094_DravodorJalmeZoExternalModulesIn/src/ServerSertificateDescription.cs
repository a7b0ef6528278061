namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport
{
    using System;

    /// <summary>
    /// Определяет необходимую для идентификации информацию
    /// о сертификате для шифрование при работе с входящими и исходящими каналами переписки
    /// </summary>
    [Serializable]
    public class ServerSertificateDescription
    {
        /// <summary>
        /// Имя хранилища сертификата
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Описание, определяющее системы, способные при защищенном взаимодействии
        /// использовать указанный сертификат
        /// Соответствует свойствам системы FriendlyName для сертификата
        /// </summary>
        public string Description { get; set; }
    }
}
