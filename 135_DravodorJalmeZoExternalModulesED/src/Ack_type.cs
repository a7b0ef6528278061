using System;
using System.Xml.Serialization;

using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.SEV;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.SEV
{
    /// <summary>
    /// Тип подтверждения.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public enum Ack_type
    {
        /// <summary>
        /// Доставлен.
        /// </summary>
        [XmlEnum("1")]
        Delivered = 1,

        /// <summary>
        /// Принят.
        /// </summary>
        [XmlEnum("2")]
        Accepted,

        /// <summary>
        /// Регистрационный.
        /// </summary>
        [XmlEnum("3")]
        Registered,

        /// <summary>
        /// Отказ.
        /// </summary>
        [XmlEnum("4")]
        Rejected,

        /// <summary>
        /// Закрыт.
        /// </summary>
        [XmlEnum("5")]
        Closed,

        /// <summary>
        /// Портал НБУ - принят.
        /// </summary>
        [XmlEnum("7")]
        OBTELIXPortalAccepted = 7,

        /// <summary>
        /// Портал НБУ - отправлен.
        /// </summary>
        [XmlEnum("8")]
        OBTELIXPortalSended = 8,
    }
}
