using System;
using System.Xml.Serialization;

using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.SEV;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.SEV
{
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public enum ConfidentFlag
    {
        /// <remarks/>
        [XmlEnum("0")]
        /// <summary>
        /// Не ограниченный доступ.
        /// </summary>
        NonRestrictedAccess,

        /// <remarks/>
        [XmlEnum("1")]
        /// <summary>
        /// Ограниченный доступ
        /// </summary>
        RestrictedAccess,
    }

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public enum TypeHeader_BaseMsg_acknow
    {
        /// <remarks/>
        [XmlEnum("0")]
        DontSendNotifications,

        /// <remarks/>
        [XmlEnum("1")]
        NotifyOnErrors,

        /// <remarks/>
        [XmlEnum("2")]
        AlwaysSendNotifications,
    }
}
