using System;
using System.Xml.Serialization;

using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.SEV;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.SEV
{
    /// <remarks/>
    [System.SerializableAttribute()]
    public enum DocType
    {
        /// <remarks/>
        [XmlEnum("0")]
        Outgoing,

        /// <remarks/>
        [XmlEnum("1")]
        Incoming,

        /// <remarks/>
        [XmlEnum("2")]
        CitizenApplications,
    }
}
