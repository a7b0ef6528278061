using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;

namespace JalmeZo.Web.EDMS.Models.Mailing
{
    /// <summary>
    /// Настройки работы контейнера рассылки
    /// </summary>
    public class MailingObjectContainerSettings
    {
        /// <summary>
        /// Общие настройки представляения
        /// </summary>
        public ObjectContainerSettings ObjectContainerSettings { get; set; }
    }
}
