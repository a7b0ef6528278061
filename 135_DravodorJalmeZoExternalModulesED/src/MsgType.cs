using System;
using System.Xml.Serialization;

using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.SEV;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.SEV
{
    /// <remarks/>
    [System.SerializableAttribute()]
    public enum MsgType
    {
        /// <remarks/>
        [XmlEnum("0")]
        Acknowledgement,

        /// <remarks/>
        [XmlEnum("1")]
        Document,

        /// <remarks/>
        [XmlEnum("2")]
        AdditionalToDocument,

        /// <remarks/>
        [XmlEnum("3")]
        DocumentAnswer,

        /// <remarks/>
        [XmlEnum("4")]
        AdditionalToDocumentAnswer,
    }
}
